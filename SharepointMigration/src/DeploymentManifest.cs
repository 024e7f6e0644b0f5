using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace SharepointMigration
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "urn:deployment-manifest-schema")]
    [DesignerCategory("code")]
    public class DeploymentRole
    {
        private string roleIdField;
        private string titleField;
        private string descriptionField;
        private string permMaskField;
        private bool hiddenField;
        private string roleOrderField;
        private string typeField;

        [XmlAttribute]
        public string RoleId
        {
            get { return roleIdField; }
            set { roleIdField = value; }
        }

        [XmlAttribute]
        public string Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        [XmlAttribute]
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [XmlAttribute]
        public string PermMask
        {
            get { return permMaskField; }
            set { permMaskField = value; }
        }

        [XmlAttribute]
        public bool Hidden
        {
            get { return hiddenField; }
            set { hiddenField = value; }
        }

        [XmlAttribute]
        public string RoleOrder
        {
            get { return roleOrderField; }
            set { roleOrderField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    [XmlType(Namespace = "urn:deployment-manifest-schema")]
    [DebuggerStepThrough]
    public class DeploymentRoleX
    {
        private SecurityModificationType operationField;
        private string operationCodeField;
        private string webIdField;
        private string webUrlField;
        private string roleIdField;
        private string titleField;
        private string descriptionField;
        private string permMaskField;
        private bool? hiddenField;
        private string roleOrderField;
        private string typeField;
        private string userIdField;
        private string userLoginField;

        [XmlAttribute]
        public SecurityModificationType Operation
        {
            get { return operationField; }
            set { operationField = value; }
        }

        [XmlAttribute]
        public string OperationCode
        {
            get { return operationCodeField; }
            set { operationCodeField = value; }
        }

        [XmlAttribute]
        public string WebId
        {
            get { return webIdField; }
            set { webIdField = value; }
        }

        [XmlAttribute]
        public string WebUrl
        {
            get { return webUrlField; }
            set { webUrlField = value; }
        }

        [XmlAttribute]
        public string RoleId
        {
            get { return roleIdField; }
            set { roleIdField = value; }
        }

        [XmlAttribute]
        public string Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        [XmlAttribute]
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [XmlAttribute]
        public string PermMask
        {
            get { return permMaskField; }
            set { permMaskField = value; }
        }

        [XmlAttribute]
        public bool Hidden
        {
            get { return hiddenField.HasValue && hiddenField.Value; }
            set { hiddenField = value; }
        }

        [XmlIgnore]
        public bool HiddenSpecified
        {
            get { return hiddenField.HasValue; }
            set
            {
                if (!value)
                {
                    hiddenField = null;
                }
            }
        }

        [XmlAttribute]
        public string RoleOrder
        {
            get { return roleOrderField; }
            set { roleOrderField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string UserId
        {
            get { return userIdField; }
            set { userIdField = value; }
        }

        [XmlAttribute]
        public string UserLogin
        {
            get { return userLoginField; }
            set { userLoginField = value; }
        }
    }

    [Serializable]
    [XmlType(Namespace = "urn:deployment-manifest-schema")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class DeploymentGroupX
    {
        private SecurityModificationType operationField;
        private string idField;
        private string nameField;
        private string ownerLoginField;
        private bool? ownerIsUserField;
        private string descriptionField;
        private string userIdField;
        private string userLoginField;
        private bool? onlyAllowMembersViewMembershipField;
        private bool? allowMembersEditMembershipField;
        private bool? allowRequestToJoinLeaveField;
        private bool? autoAcceptRequestToJoinLeaveField;
        private string requestToJoinLeaveEmailSettingField;

        [XmlAttribute]
        public SecurityModificationType Operation
        {
            get { return operationField; }
            set { operationField = value; }
        }

        [XmlAttribute]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlAttribute]
        public string OwnerLogin
        {
            get { return ownerLoginField; }
            set { ownerLoginField = value; }
        }

        [XmlAttribute]
        public bool OwnerIsUser
        {
            get { return ownerIsUserField.HasValue && ownerIsUserField.Value; }
            set { ownerIsUserField = value; }
        }

        [XmlIgnore]
        public bool OwnerIsUserSpecified
        {
            get { return ownerIsUserField.HasValue; }
            set
            {
                if (!value)
                {
                    ownerIsUserField = null;
                }
            }
        }

        [XmlAttribute]
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [XmlAttribute]
        public string UserId
        {
            get { return userIdField; }
            set { userIdField = value; }
        }

        [XmlAttribute]
        public string UserLogin
        {
            get { return userLoginField; }
            set { userLoginField = value; }
        }

        [XmlAttribute]
        public bool OnlyAllowMembersViewMembership
        {
            get { return onlyAllowMembersViewMembershipField.HasValue && onlyAllowMembersViewMembershipField.Value; }
            set { onlyAllowMembersViewMembershipField = value; }
        }

        [XmlIgnore]
        public bool OnlyAllowMembersViewMembershipSpecified
        {
            get { return onlyAllowMembersViewMembershipField.HasValue; }
            set
            {
                if (!value)
                {
                    onlyAllowMembersViewMembershipField = null;
                }
            }
        }

        [XmlAttribute]
        public bool AllowMembersEditMembership
        {
            get { return allowMembersEditMembershipField.HasValue && allowMembersEditMembershipField.Value; }
            set { allowMembersEditMembershipField = value; }
        }

        [XmlIgnore]
        public bool AllowMembersEditMembershipSpecified
        {
            get { return allowMembersEditMembershipField.HasValue; }
            set
            {
                if (!value)
                {
                    allowMembersEditMembershipField = null;
                }
            }
        }

        [XmlAttribute]
        public bool AllowRequestToJoinLeave
        {
            get { return allowRequestToJoinLeaveField.HasValue && allowRequestToJoinLeaveField.Value; }
            set { allowRequestToJoinLeaveField = value; }
        }

        [XmlIgnore]
        public bool AllowRequestToJoinLeaveSpecified
        {
            get { return allowRequestToJoinLeaveField.HasValue; }
            set
            {
                if (!value)
                {
                    allowRequestToJoinLeaveField = null;
                }
            }
        }

        [XmlAttribute]
        public bool AutoAcceptRequestToJoinLeave
        {
            get { return autoAcceptRequestToJoinLeaveField.HasValue && autoAcceptRequestToJoinLeaveField.Value; }
            set { autoAcceptRequestToJoinLeaveField = value; }
        }

        [XmlIgnore]
        public bool AutoAcceptRequestToJoinLeaveSpecified
        {
            get { return autoAcceptRequestToJoinLeaveField.HasValue; }
            set
            {
                if (!value)
                {
                    autoAcceptRequestToJoinLeaveField = null;
                }
            }
        }

        [XmlAttribute]
        public string RequestToJoinLeaveEmailSetting
        {
            get { return requestToJoinLeaveEmailSettingField; }
            set { requestToJoinLeaveEmailSettingField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:deployment-manifest-schema")]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class DeploymentUserX
    {
        private SecurityModificationType operationField;
        private string idField;
        private string nameField;
        private string loginField;
        private string emailField;
        private string systemIdField;
        private bool? isDomainGroupField;
        private bool? isSiteAdminField;
        private bool? isDeletedField;
        private string mobilePhoneField;
        private string flagsField;

        [XmlAttribute]
        public SecurityModificationType Operation
        {
            get { return operationField; }
            set { operationField = value; }
        }

        [XmlAttribute]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlAttribute]
        public string Login
        {
            get { return loginField; }
            set { loginField = value; }
        }

        [XmlAttribute]
        public string Email
        {
            get { return emailField; }
            set { emailField = value; }
        }

        [XmlAttribute]
        public string SystemId
        {
            get { return systemIdField; }
            set { systemIdField = value; }
        }

        [XmlAttribute]
        public bool IsDomainGroup
        {
            get { return isDomainGroupField.HasValue && isDomainGroupField.Value; }
            set { isDomainGroupField = value; }
        }

        [XmlIgnore]
        public bool IsDomainGroupSpecified
        {
            get { return isDomainGroupField.HasValue; }
            set
            {
                if (!value)
                {
                    isDomainGroupField = null;
                }
            }
        }

        [XmlAttribute]
        public bool IsSiteAdmin
        {
            get { return isSiteAdminField.HasValue && isSiteAdminField.Value; }
            set { isSiteAdminField = value; }
        }

        [XmlIgnore]
        public bool IsSiteAdminSpecified
        {
            get { return isSiteAdminField.HasValue; }
            set
            {
                if (!value)
                {
                    isSiteAdminField = null;
                }
            }
        }

        [XmlAttribute]
        public bool IsDeleted
        {
            get { return isDeletedField.HasValue && isDeletedField.Value; }
            set { isDeletedField = value; }
        }

        [XmlIgnore]
        public bool IsDeletedSpecified
        {
            get { return isDeletedField.HasValue; }
            set
            {
                if (!value)
                {
                    isDeletedField = null;
                }
            }
        }

        [XmlAttribute]
        public string MobilePhone
        {
            get { return mobilePhoneField; }
            set { mobilePhoneField = value; }
        }

        [XmlAttribute]
        public string Flags
        {
            get { return flagsField; }
            set { flagsField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:deployment-manifest-schema")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class SPContentTypeCollection
    {
        private List<XmlElement> anyField;

        public SPContentTypeCollection()
        {
            anyField = new List<XmlElement>();
        }

        [XmlAnyElement]
        public List<XmlElement> Any
        {
            get { return anyField; }
            set { anyField = value; }
        }
    }
}

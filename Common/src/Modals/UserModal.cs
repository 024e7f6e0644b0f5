/*
 * Data shapes for an organization listing laid out like JSON. OrganizationResult wraps an array
 * under value, and each Organization carries contact details, timestamps, notification lists, and
 * arrays of assigned plans, provisioned plans and verified domains. Property names are in lower
 * camel case to match the JSON field names, so a name-based deserializer can fill them.
 * VerifiedDomain also derives two SharePoint site URLs from the domain name on each read.
 */
using System;

namespace Common.Modals
{
    public class OrganizationResult
    {
        /// <summary>
        /// value is null on a new instance, so readers must check it before indexing.
        /// </summary>
        private Organization[] _value;
        public Organization[] value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// Each Organization property wraps a private field with no checks; the array properties are
    /// null until set.
    /// </summary>
    public class Organization
    {
        private string _id;
        /// <summary>
        /// These DateTime fields are not nullable, so an instance where they were never assigned
        /// holds DateTime.MinValue rather than null, and callers cannot tell a missing date from
        /// that value.
        /// </summary>
        private DateTime _deletedDateTime;
        private string[] _businessPhones;
        private string _city;
        private string _country;
        private string _countryLetterCode;
        private DateTime _createdDateTime;
        private string _displayName;
        private string[] _marketingNotificationEmails;
        private DateTime _onPremisesLastSyncDateTime;
        /// <summary>
        /// onPremisesSyncEnabled is a string rather than a bool, so any test of it compares text.
        /// </summary>
        private string _onPremisesSyncEnabled;
        private string _postalCode;
        private string _preferredLanguage;
        private string _privacyProfile;
        private string[] _securityComplianceNotificationMails;
        private string[] _securityComplianceNotificationPhones;
        private string _state;
        private string _street;
        private string[] _technicalNotificationMails;
        private AssignedPlans[] _assignedPlans;
        private ProvisionedPlans[] _provisionedPlans;
        private VerifiedDomain[] _verifiedDomains;

        public string id { get => _id; set => _id = value; }

        public DateTime deletedDateTime { get => _deletedDateTime; set => _deletedDateTime = value; }

        public string[] businessPhones { get => _businessPhones; set => _businessPhones = value; }

        public string city { get => _city; set => _city = value; }

        public string country { get => _country; set => _country = value; }

        public string countryLetterCode { get => _countryLetterCode; set => _countryLetterCode = value; }

        public DateTime createdDateTime { get => _createdDateTime; set => _createdDateTime = value; }

        public string displayName { get => _displayName; set => _displayName = value; }

        public string[] marketingNotificationEmails { get => _marketingNotificationEmails; set => _marketingNotificationEmails = value; }

        public DateTime onPremisesLastSyncDateTime { get => _onPremisesLastSyncDateTime; set => _onPremisesLastSyncDateTime = value; }

        public string onPremisesSyncEnabled { get => _onPremisesSyncEnabled; set => _onPremisesSyncEnabled = value; }

        public string postalCode { get => _postalCode; set => _postalCode = value; }

        public string preferredLanguage { get => _preferredLanguage; set => _preferredLanguage = value; }

        /// <summary>
        /// 隐私级别
        /// </summary>
        public string privacyProfile { get => _privacyProfile; set => _privacyProfile = value; }

        public string[] securityComplianceNotificationMails { get => _securityComplianceNotificationMails; set => _securityComplianceNotificationMails = value; }

        public string[] securityComplianceNotificationPhones { get => _securityComplianceNotificationPhones; set => _securityComplianceNotificationPhones = value; }

        public string state { get => _state; set => _state = value; }

        public string street { get => _street; set => _street = value; }

        public string[] technicalNotificationMails { get => _technicalNotificationMails; set => _technicalNotificationMails = value; }

        public AssignedPlans[] assignedPlans { get => _assignedPlans; set => _assignedPlans = value; }

        public ProvisionedPlans[] provisionedPlans { get => _provisionedPlans; set => _provisionedPlans = value; }

        public VerifiedDomain[] verifiedDomains { get => _verifiedDomains; set => _verifiedDomains = value; }
    }

    /// <summary>
    /// The two URL properties on VerifiedDomain have no setter and are computed on every read, so
    /// nothing is stored for them in the object.
    /// </summary>
    public class VerifiedDomain
    {
        private string _capabilities;
        private bool _isDefault;
        private bool _isInitial;
        private string _name;
        private string _type;

        public string capabilities { get => _capabilities; set => _capabilities = value; }

        public bool isDefault { get => _isDefault; set => _isDefault = value; }

        public bool isInitial { get => _isInitial; set => _isInitial = value; }

        public string name { get => _name; set => _name = value; }

        public string type { get => _type; set => _type = value; }

        public string rootSite { get { return "https://" + this.name.ToLower().Split('.')[0] + ".sharepoint.com"; } }

        public string myPersonalSite { get { return "https://" + this.name.ToLower().Split('.')[0] + "-my.sharepoint.com"; } }
    }

    public class ProvisionedPlans
    {
        /// <summary>
        /// The plan statuses are free strings with no enum, so matching them is a case-sensitive
        /// text comparison.
        /// </summary>
        private string _capabilityStatus;
        private string _provisioningStatus;
        private string _service;

        /// <summary>
        /// 启用
        /// enabled
        /// </summary>
        public string capabilityStatus { get => _capabilityStatus; set => _capabilityStatus = value; }

        /// <summary>
        ///Success
        /// </summary>
        public string provisioningStatus { get => _provisioningStatus; set => _provisioningStatus = value; }

        /// <summary>
        /// 订阅服务类型
        /// Exchange,SharePoint
        /// </summary>
        public string service { get => _service; set => _service = value; }
    }

    public class AssignedPlans
    {
        /// <summary>
        /// assignedDateTime is a non-nullable DateTime and holds DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _assignedDateTime;
        private string _capabilityStatus;
        private string _service;
        private string _servicePlanId;

        /// <summary>
        /// 订阅时间
        /// </summary>
        public DateTime assignedDateTime { get => _assignedDateTime; set => _assignedDateTime = value; }

        /// <summary>
        /// 启用
        /// Enabled
        /// </summary>
        public string capabilityStatus { get => _capabilityStatus; set => _capabilityStatus = value; }

        /// <summary>
        /// 订阅服务类型
        /// </summary>
        public string service { get => _service; set => _service = value; }

        /// <summary>
        /// 订阅服务的唯一ID
        /// </summary>
        public string servicePlanId { get => _servicePlanId; set => _servicePlanId = value; }
    }
}

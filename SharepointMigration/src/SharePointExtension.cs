using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SharepointMigration
{
    [GeneratedCode("System.Xml", "4.0.30319.34230"), Serializable, XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum AnonymousState
    {
        Disabled,
        Enabled,
        On
    }

    
    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum DefaultItemOpen
    {
        Browser,
        PreferClient
    }


    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum DraftVisibilityType
    {
        Reader,
        Author,
        Approver
    }


    [XmlType(Namespace = "urn:deployment-manifest-schema", IncludeInSchema = false), Serializable, GeneratedCode("System.Xml", "4.0.30319.34230")]
    public enum ItemsChoiceType
    {
        Aggregations,
        CalendarSettings,
        CalendarViewStyles,
        Formats,
        GroupByFooter,
        GroupByHeader,
        InlineEdit,
        JS,
        JSLink,
        Joins,
        List,
        ListFormBody,
        MetaData,
        Method,
        Mobile,
        MobileItemLimit,
        OpenApplicationExtension,
        PagedClientCallbackRowset,
        PagedRecurrenceRowset,
        PagedRowset,
        ParameterBindings,
        ProjectedFields,
        Query,
        RowLimit,
        RowLimitExceeded,
        Script,
        Toolbar,
        View,
        ViewBidiHeader,
        ViewBody,
        ViewData,
        ViewEmpty,
        ViewFields,
        ViewFooter,
        ViewHeader,
        ViewStyle,
        WebParts,
        Xsl,
        XslLink
    }
    [XmlType(Namespace = "urn:deployment-manifest-schema", IncludeInSchema = false), Serializable, GeneratedCode("System.Xml", "4.0.30319.34230")]
    public enum ItemsChoiceType1
    {
        Aggregations,
        CalendarSettings,
        CalendarViewStyles,
        Formats,
        GroupByFooter,
        GroupByHeader,
        InlineEdit,
        JS,
        JSLink,
        Joins,
        List,
        ListFormBody,
        MetaData,
        Method,
        Mobile,
        MobileItemLimit,
        OpenApplicationExtension,
        PagedClientCallbackRowset,
        PagedRecurrenceRowset,
        PagedRowset,
        ParameterBindings,
        ProjectedFields,
        Query,
        RowLimit,
        RowLimitExceeded,
        Script,
        Toolbar,
        View,
        ViewBidiHeader,
        ViewBody,
        ViewData,
        ViewEmpty,
        ViewFields,
        ViewFooter,
        ViewHeader,
        ViewStyle,
        WebParts,
        Xsl,
        XslLink
    }


    [XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable, GeneratedCode("System.Xml", "4.0.30319.34230")]
    public enum ListItemDocType
    {
        File,
        Folder,
        Unknown
    }

    [XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable, GeneratedCode("System.Xml", "4.0.30319.34230")]
    public enum SPBaseType
    {
        UnspecifiedBaseType,
        GenericList,
        DocumentLibrary,
        Unused,
        DiscussionBoard,
        Survey,
        Issue
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum SPBrowserFileHandling
    {
        Permissive,
        Strict
    }


    [Serializable, GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum SPDictionaryEntryAccess
    {
        ReadOnly,
        ReadWrite
    }


    [Serializable, GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum SPDictionaryEntryValueType
    {
        String,
        Integer,
        Time,
        StringVector,
        Boolean,
        FileSystemTime,
        IntVector,
        Double,
        LongText,
        Empty
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), Serializable, XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum SPEventHostType
    {
        Site,
        Web,
        List,
        ListItem,
        ContentType,
        Feature
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), Serializable, XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum SPEventReceiverSynchronization
    {
        Default,
        Synchronous,
        Asynchronous
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum SPEventReceiverType
    {
        ItemAdding,
        ItemUpdating,
        ItemDeleting,
        ItemCheckingIn,
        ItemCheckingOut,
        ItemUncheckingOut,
        ItemAttachmentAdding,
        ItemAttachmentDeleting,
        ItemFileMoving,
        ItemVersionDeleting,
        FieldAdding,
        FieldUpdating,
        FieldDeleting,
        ListAdding,
        ListDeleting,
        SiteDeleting,
        WebDeleting,
        WebMoving,
        WebAdding,
        GroupAdding,
        GroupUpdating,
        GroupDeleting,
        GroupUserAdding,
        GroupUserDeleting,
        RoleDefinitionAdding,
        RoleDefinitionUpdating,
        RoleDefinitionDeleting,
        RoleAssignmentAdding,
        RoleAssignmentDeleting,
        InheritanceBreaking,
        InheritanceResetting,
        ItemAdded,
        ItemUpdated,
        ItemDeleted,
        ItemCheckedIn,
        ItemCheckedOut,
        ItemUncheckedOut,
        ItemAttachmentAdded,
        ItemAttachmentDeleted,
        ItemFileMoved,
        ItemFileConverted,
        ItemFileTransformed,
        ItemVersionDeleted,
        FieldAdded,
        FieldUpdated,
        FieldDeleted,
        ListAdded,
        ListDeleted,
        SiteDeleted,
        WebDeleted,
        WebMoved,
        WebProvisioned,
        GroupAdded,
        GroupUpdated,
        GroupDeleted,
        GroupUserAdded,
        GroupUserDeleted,
        RoleDefinitionAdded,
        RoleDefinitionUpdated,
        RoleDefinitionDeleted,
        RoleAssignmentAdded,
        RoleAssignmentDeleted,
        InheritanceBroken,
        InheritanceReset,
        EmailReceived,
        ContextEvent,
        InvalidReceiver,
        WorkflowCompleted
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum SPModerationStatusType
    {
        Approved,
        Denied,
        Pending,
        Draft,
        Scheduled
    }

    [XmlType(Namespace = "urn:deployment-manifest-schema"), GeneratedCode("System.Xml", "4.0.30319.34230"), Serializable]
    public enum SPObjectType
    {
        SPSite,
        SPWeb,
        SPList,
        SPDocumentLibrary,
        SPPictureLibrary,
        SPListItem,
        SPFolder,
        SPFile,
        SPContentType,
        SPWebTemplate,
        SPModule,
        SPDocumentTemplate,
        SPListTemplate,
        DeploymentWebStructure,
        DeploymentUserX,
        DeploymentGroupX,
        DeploymentRoles,
        DeploymentRoleX,
        DeploymentRoleAssignments,
        DeploymentRoleAssignmentX,
        DeploymentFieldTemplate,
        SPFeature
    }

    [XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable, GeneratedCode("System.Xml", "4.0.30319.34230")]
    public enum SPViewScope
    {
        Default,
        Recursive,
        RecursiveAll,
        FilesOnly
    }


    [Serializable, GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum SecurityModificationType
    {
        Add,
        Delete,
        Update,
        MemberAdd,
        MemberDelete,
        RoleAdd,
        RoleDelete,
        RoleUpdate,
        RoleAssignmentAdd,
        RoleAssignmentDelete,
        ScopeAdd,
        ScopeDelete
    }


    [GeneratedCode("System.Xml", "4.0.30319.34230"), Serializable, XmlType(Namespace = "urn:deployment-manifest-schema")]
    public enum TRUEFALSE
    {
        TRUE,
        FALSE,
        @true,
        @false
    }

    [GeneratedCode("System.Xml", "4.0.30319.34230"), XmlType(Namespace = "urn:deployment-manifest-schema"), Serializable]
    public enum WebASPXPageIndexMode
    {
        Automatic,
        Always,
        Never
    }
}

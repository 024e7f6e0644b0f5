/*
 * Property-only records for matching users. UserMapping and ApplicationUserMapping pair a source
 * user's mail, id and name with the target user's. NotMappedUser records a user who has no such
 * pairing, tagged with a job id.
 */
namespace SharepointMigration.common
{
    /// <summary>
    /// Keeps both int user ids and string tenant user ids; an unset int id reads as 0.
    /// </summary>
    public class UserMapping
    {
        public string SourceUserMail { get; set; }

        public string TargetUserMail { get; set; }

        public string SourceUserLoginName { get; set; }

        public string TargetUserLoginName { get; set; }

        public int SourceUserId { get; set; }

        public int TargetUserId { get; set; }

        public string SourceUserName { get; set; }

        public string TargetUserName { get; set; }

        public string SourceTenantUserId { get; set; }

        public string TargetTenantUserId { get; set; }
    }

    public class NotMappedUser
    {
        public string JobId { get; set; }
        public string UserPrincipleName { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string LoginName { get; set; }
        public string Details { get; set; }
    }

    /// <summary>
    /// Holds its user ids as strings, unlike the int ids of UserMapping, so copying ids between the
    /// two types needs a conversion.
    /// </summary>
    public class ApplicationUserMapping
    {
        public string SourceUserMail { get; set; }

        public string TargetUserMail { get; set; }

        public string SourceUserId { get; set; }

        public string TargetUserId { get; set; }

        public string SourceUserName { get; set; }

        public string TargetUserName { get; set; }
    }
}

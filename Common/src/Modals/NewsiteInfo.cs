/*
 * Groups credential and site settings as plain settable properties, with no validation or
 * behavior; every string stays null until assigned.
 */
using System;

namespace Common.Modals
{
    public class NewsiteInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string TenantUrl { get; set; }
        public string SiteTitle { get; set; }
        public string SiteAlias { get; set; }
        public string GroupMail { get; set; }
        public string SiteType { get; set; }
        public string SiteTemplate { get; set; }
        public string SiteUrl { get; set; }
        public string SiteDesign { get; set; }
        public string SiteDescription { get; set; }
        /// <summary>
        /// TimeZone is the only numeric setting and reads zero when never set.
        /// </summary>
        public int TimeZone { get; set; }
        public string Privacy { get; set; }

    }
}

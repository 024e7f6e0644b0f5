/*
 * Shared string constants: the settings file name, queue names, schedule status and type labels,
 * the names and cron timings of the preset schedules, settings-screen node titles, report names
 * and the proxy settings file name. Only appsettingsJson is a compile-time const. Every other
 * member is a mutable static field, so any code can reassign it at runtime and every later reader
 * sees the new value.
 */
namespace Common.Modals
{
    public static class Constant
    {
        public const string appsettingsJson= "appsettings.json";

        /// <summary>
        /// Queue names are all lower case, while the preset schedule names below use mixed case, so
        /// "checkout" and "checkOut" are different strings under C#'s default ordinal equality.
        /// </summary>
        public static string CheckOutQueue = "checkout";
        public static string CheckInQueue = "checkin";
        public static string RenewalQueue = "renewal";
        public static string CheckoutJob = "CheckoutJob";
        public static string User = "User";
        //设置日程状态
        public static string RunStatus = "Running";
        public static string CompleteStatus = "Completed";
        public static string ErrorStatus = "Error";
        public static string UnknownStatus = "Unknown";
        //设置日程类型
        public static string ScheduleCommonType = "Common";
        public static string SchedulePowershellType = "powerShell";
        public static string ScheduleNodeScriptType = "NodeScript";
        // 预设的几个日程, 不可修改
        public static string CheckOut = "checkOut";
        public static string CheckIn = "checkIn";
        public static string Renewal = "renewal";

        public static string CheckOutCron = "*/10 * * * *";
        public static string CheckInCron = "*/10 * * * *";
        public static string RenewalCron = "*/15 * * * *";

        public static string syncLib="synclib";
        public static string backup = "backupToOneDrive";
        public static string BackupCron = "*/10 * * * *";

        public static string powerbiSyncLib = "PowerBiSyncLib";

        public static string plannerSyncLib = "PlannerSync";

        public static string yammerSyncLib = "YammerMigration";

        #region 设置界面
        //设置界面节点Title值
        public static string saveSettings = "saveSettings";

        public static string getSettings = "getSettings";
        #endregion

        #region 报告
        public static string AdAuditorReports="AdAuditorReports";

        public static string FileServerAuditorReports = "FileServerAuditorReports";

        public static string LogonAuditorReports = "LogonAuditorReports";
        #endregion

        #region Proxy
        public static string ProxySettingsJson = "ProxySettings.Json";
        #endregion
    }
}

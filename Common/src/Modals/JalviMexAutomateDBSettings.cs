/*
 * Holds table names as strings: one for schedule information, one for history, and one account
 * table for each connected service.
 */
namespace Common.Modals
{
    public class JalviMexAutomateDBSettings
    {
        /// <summary>
        /// Every property defaults to null until it is set.
        /// </summary>
        public string ScheduleInfoTableName { get; set; }
        public string VelsatoAccountTableName { get; set; }
        public string OneDriveAccountTableName { get; set; }
        public string PowerBiAccountTableName { get; set; }
        public string PlannerAccountTableName { get; set; }
        public string ToDoAccountTableName { get; set; }
        public string YammerAccountTableName { get; set; }
        public string HistoryTableName { get; set; }
    }
}

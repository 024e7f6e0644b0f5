/*
 * Groups flags and strings with no logic; the bools read false and the strings null until set.
 */
namespace Common.Modals
{
    public class Input
    {
        public bool IncludeMailBox { get; set; }
        public string instanceKey { get; set; }
        public bool isRunParallel { get; set; }
        public string action { get; set; }
        public bool isCreateInstance { get; set; }
    }
}

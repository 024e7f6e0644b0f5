/*
 * Holds one filter as three strings; nothing here checks Operator or Value.
 */
namespace Common.Modals
{
    public class FilterObj
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
    }
}

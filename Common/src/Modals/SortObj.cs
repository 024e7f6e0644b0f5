/*
 * Pairs Field with the string dir; neither is checked here, and both default to null.
 */
namespace Common.Modals
{
    public class SortObj
    {
        public string Field { get; set; }
        public string dir { get; set; }
    }
}

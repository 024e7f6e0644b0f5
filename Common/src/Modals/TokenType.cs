/*
 * Distinguishes two token kinds, Planner and Desk; as plain enum values, Planner is zero and Desk
 * is one.
 */
namespace Common.Modals
{
    public enum TokenType
    {
        Planner,
        Desk
    }
}

/*
 * Groups the database settings with the Node configuration so both travel together as shared
 * properties.
 */
namespace Common.Modals
{
    public class CommonProps
    {
        public CommonDBSettings DBSettings { get; set; }
        public NodeConfig NodeConfig { get; set; }
    }
}

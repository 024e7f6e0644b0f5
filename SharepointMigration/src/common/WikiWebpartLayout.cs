/*
 * Places a web part at a row and column and records its content id and definition id.
 */
namespace SharepointMigration.common
{
    public class WikiWebpartLayout
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public string WebpartContentId { get; set; }
        public string WebpartDefinitionId { get; set; }
    }
}

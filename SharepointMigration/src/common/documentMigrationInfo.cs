namespace SharepointMigration.common
{
    public class documentMigrationInfo
    {

        /// <summary>
        /// Key reads and writes the _sourcefile field directly, with no checks, so it may be null.
        /// </summary>
        public string Key
        {
            get { return _sourcefile; }
            set { _sourcefile = value; }
        }
        private string _sourcefile;


        /// <summary>
        /// Status is unchecked free text and stays null until something assigns it.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _status;

    }
}

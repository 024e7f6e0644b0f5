/*
 * Holds the name, path, folder and three timestamps of one file as strings, each through a get/set
 * property that stores and returns the value unchanged. Because the times are text rather than
 * DateTime, any parsing or comparison happens in the code that reads them, and every field is null
 * until set.
 */
using System;

namespace SharepointMigration.common
{
    public class fileInfo
    {
        private String fileName;

        private String filePath;

        private String creationTime;

        private String lastWriteTime;

        private String lastAccessTime;

        /// <summary>
        /// Folder is neither derived from FilePath nor checked against it, so the two can disagree
        /// unless the writer fills both from one source.
        /// </summary>
        private String folder;


        public String FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }


        public String FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }


        public String CreationTime
        {
            get
            {
                return this.creationTime;
            }
            set
            {
                this.creationTime = value;
            }
        }


        public String LastWriteTime
        {
            get
            {
                return this.lastWriteTime;
            }
            set
            {
                this.lastWriteTime = value;
            }
        }


        public String LastAccessTime
        {
            get
            {
                return this.lastAccessTime;
            }
            set
            {
                this.lastAccessTime = value;
            }
        }

        public String Folder
        {
            get
            {
                return this.folder;
            }
            set
            {
                this.folder = value;
            }
        }
    }
}

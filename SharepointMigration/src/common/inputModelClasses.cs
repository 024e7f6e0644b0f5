/*
 * Describes the run input: an input object holds a list of Site entries, and each Site gives a
 * source URL, a target URL, a Guid and a list of fileInformation entries. All members are
 * pass-through properties with no checks, so unset lists stay null.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class input
    {
        //spsite 
        private List<Site> siteList;

        public List<Site> sites
        {
            get
            {
                return this.siteList;
            }
            set
            {
                this.siteList = value;
            }
        }
    }

    /// <summary>
    /// The public names use Siteurl and lower-case files while the fields use Url and fileList;
    /// only the property names are visible outside the class.
    /// </summary>
    public class Site
    {
        private String sourceSiteUrl;

        private String targetSiteUrl;

        private Guid id;

        private List<fileInformation> fileList;


        public string SourceSiteurl
        {
            get
            {
                return this.sourceSiteUrl;
            }
            set
            {
                this.sourceSiteUrl = value;
            }
        }


        public string TargetSiteurl
        {
            get
            {
                return this.targetSiteUrl;
            }
            set
            {
                this.targetSiteUrl = value;
            }
        }


        public Guid ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }


        public List<fileInformation> files
        {
            get
            {
                return this.fileList;
            }
            set
            {
                this.fileList = value;
            }
        }
    }
}

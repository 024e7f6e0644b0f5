using System.Net.Http;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using Microsoft.SharePoint.Client;
using System.Security;
using log4net;
using Newtonsoft.Json;
using System.Management.Automation;
using Microsoft.SharePoint.Client.Taxonomy;
using Microsoft.WindowsAzure.Storage;

namespace SharepointMigration.common
{
    /// <summary>
    /// Model class for the common purpose
    /// </summary>
    public class Model
    {
    }
}

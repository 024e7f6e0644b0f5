/*
 * Keeps migration progress in JSON files under the SharePoint working folder. One group of methods
 * manages a main status file of source/target site pairs, seeded from a template shipped beside
 * the assembly, plus per-migration status files that merge the requested handlers. The other group
 * manages a site index file in the file folder, plus one "<site ID>.json" file per site that
 * collects file status records. Every update reads the whole file through GetFileDataAsDynamic,
 * changes the typed object and rewrites the whole file. For file tracking, callers run
 * CreateFileJsonIfNotExists, then GetSiteInfoFromFileJson to get the site ID, then
 * CreateStatusFileJsonIfNotExists before AddFileStatus.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharepointMigration.common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SharepointMigration
{
    public static class MigrationHistory
    {
        /// <summary>
        /// These paths are computed once, when the class is first used. Assigning SharepointPath
        /// later leaves StatusFolderPath and StatusFilePath unchanged, and the file-folder methods
        /// below read Constant.SharepointPath directly instead of this field.
        /// </summary>
        public static string SharepointPath = Constant.SharepointPath;
        public static string StatusFolderPath = Path.Combine(SharepointPath, Constant.StatusFolderName);
        public static string StatusFilePath = Path.Combine(StatusFolderPath, Constant.StatusFileName);

        /// <summary>
        /// Makes sure the main status file exists before it is read. An existing file is left
        /// untouched; a new one is a copy of Resources/migrationStatus.json, resolved against the
        /// executing assembly's folder rather than the current directory.
        /// </summary>
        private static void CreateMigrationStatusJsonIfNotExists()
        {
            if (!Directory.Exists(StatusFolderPath))
            {
                Directory.CreateDirectory(StatusFolderPath);
            }
            if (!File.Exists(StatusFilePath))
            {
                var StatusTemplateContent = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources/migrationStatus.json"));
                File.WriteAllText(StatusFilePath, StatusTemplateContent);
            }
        }

        /// <summary>
        /// Looks up the site pair by an exact, case-sensitive match on both URLs. An unknown pair
        /// gets a fresh GUID and is appended and saved, so repeated calls with the same URLs return
        /// the same ID.
        /// </summary>
        public static Site GetOrCreateSiteStatusFile(MigrateInfo MigrateInfo)
        {
            CreateMigrationStatusJsonIfNotExists();
            dynamic mainObject = GetFileDataAsDynamic(StatusFilePath);
            input inputData = mainObject.ToObject<input>();
            var siteIndex = inputData.sites.FindIndex(a => a.TargetSiteurl == MigrateInfo.TargetSiteUrl && a.SourceSiteurl == MigrateInfo.SourceSiteUrl);
            var item = new Site();
            if (siteIndex == -1)
            {
                item.SourceSiteurl = MigrateInfo.SourceSiteUrl;
                item.TargetSiteurl = MigrateInfo.TargetSiteUrl;
                item.ID = Guid.NewGuid();
                inputData.sites.Add(item);
                // StatusFolderPath plus StatusFileName is StatusFilePath, so this rewrites the
                // same file read above, now with the new site appended.
                WriteDataToStatus(Constant.StatusFileName, inputData);
            }
            else
            {
                item = inputData.sites[siteIndex];
            }
            return item;
        }

        /// <summary>
        /// Creates or updates a per-migration status file, named by the caller, inside the status
        /// folder. A new file records the handlers and URLs with an empty list. An existing file
        /// keeps its stored URLs and list and only gains the handlers it lacks.
        /// </summary>
        public static StatusInfo CreateStatusFile(string jsonFileName, MigrateInfo MigrateInfo)
        {
            var statusFile = Path.Combine(StatusFolderPath, jsonFileName);
            var migrationInfo = new StatusInfo();
            if (!File.Exists(statusFile))
            {
                migrationInfo.Handlers = MigrateInfo.Handlers;
                migrationInfo.SourceSiteUrl = MigrateInfo.SourceSiteUrl;
                migrationInfo.TargetSiteUrl = MigrateInfo.TargetSiteUrl;
                migrationInfo.List = new List<common.ListDetails>();
                var statusJsonObject = JsonConvert.SerializeObject(migrationInfo);
                File.WriteAllText(statusFile, statusJsonObject);
            }
            else
            {
                migrationInfo = GetMigrationInfo(jsonFileName);
                // Except yields the requested handlers that are not already stored, without
                // duplicates. For example, stored [A, B] and requested [B, C, C] add only C,
                // giving [A, B, C].
                var handlerdifference = MigrateInfo.Handlers.Except(migrationInfo.Handlers);
                if (handlerdifference != null)
                {
                    foreach (var item in handlerdifference)
                    {
                        migrationInfo.Handlers.Add(item);
                    }
                    var statusJsonObject = JsonConvert.SerializeObject(migrationInfo);
                    File.WriteAllText(statusFile, statusJsonObject);
                }
            }
            return migrationInfo;
        }

        public static StatusInfo GetMigrationInfo(string fileName)
        {
            // Assumes the file exists; a missing, empty or non-object file makes
            // GetFileDataAsDynamic throw.
            dynamic documentStatusMainObject = GetFileDataAsDynamic(Path.Combine(StatusFolderPath, fileName));
            return documentStatusMainObject.ToObject<StatusInfo>();
        }

        /// <summary>
        /// Shared reader for every JSON file here. An empty file raises InvalidOperationException,
        /// and content that is not a JSON object makes JObject.Parse throw. The JObject is returned
        /// as object, so callers assign it to dynamic in order to call ToObject&lt;T&gt;.
        /// </summary>
        public static object GetFileDataAsDynamic(string path)
        {
            var documentDataObject = File.ReadAllText(path);
            if (string.IsNullOrEmpty(documentDataObject))
            {
                throw new InvalidOperationException("Error");
            }
            return JObject.Parse(documentDataObject);
        }

        /// <summary>
        /// fileName is relative to StatusFolderPath. The whole object is serialized and replaces
        /// any previous content, and the returned message is always the same.
        /// </summary>
        public static object WriteDataToStatus(string fileName, dynamic data)
        {
            dynamic documentDataObject = JsonConvert.SerializeObject(data);
            var path = Path.Combine(StatusFolderPath, fileName);
            File.WriteAllText(path, documentDataObject);
            return "Status file updated";
        }
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MigrationHistory));
        /// <summary>
        /// Prepares the site index file that GetSiteInfoFromFileJson reads. It must run first,
        /// because that method returns null when the file is missing. Errors here are only logged,
        /// so a failure surfaces later as that null.
        /// </summary>
        public static void CreateFileJsonIfNotExists()
        {
            try
            {
                var fileFolderPath = Path.Combine(Constant.SharepointPath, Constant.fileFolder);
                if (!Directory.Exists(fileFolderPath))
                {
                    Directory.CreateDirectory(fileFolderPath);
                }
                var filePath = Path.Combine(fileFolderPath, Constant.fileJson);
                if (!File.Exists(filePath))
                {
                    WriteDataToFileJson(new fileJson {sites = new List<Site>()}, filePath);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }           
        }

        /// <summary>
        /// Overwrites the whole file at path with the serialized data. Errors are logged and
        /// rethrown, so callers that also log will record them twice.
        /// </summary>
        public static void WriteDataToFileJson(dynamic data, string path)
        {
            try
            {
                dynamic documentDataObject = JsonConvert.SerializeObject(data);
                File.WriteAllText(path, documentDataObject);                
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the site entry that matches both URLs exactly. When there is none, it adds and
        /// saves a new entry with a fresh GUID and an empty file list. Any failure, including a
        /// missing index file, is logged and turned into null, so callers must check the result.
        /// </summary>
        public static Site GetSiteInfoFromFileJson(string sourceSiteUrl, string targetSiteUrl)
        {
            try
            {
                var filePath = Path.Combine(Constant.SharepointPath, Constant.fileFolder, Constant.fileJson);
                dynamic mainObject = GetFileDataAsDynamic(filePath);
                fileJson fileData = mainObject.ToObject<fileJson>();
                var siteIndex = fileData.sites.FindIndex(a => a.TargetSiteurl == targetSiteUrl && a.SourceSiteurl == sourceSiteUrl);
                if (siteIndex == -1)
                {
                    var newSite = new Site { SourceSiteurl = sourceSiteUrl, TargetSiteurl = targetSiteUrl, ID = Guid.NewGuid(), files = new List<fileInformation>() };
                    fileData.sites.Add(newSite);
                    WriteDataToFileJson(fileData, filePath);
                    return newSite;
                }
                else
                {
                    return fileData.sites[siteIndex];
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The site ID from GetSiteInfoFromFileJson names a per-site "&lt;ID&gt;.json" file in the
        /// file folder. The file is created with an empty Files list only if it is absent, and the
        /// path is returned either way.
        /// </summary>
        public static string CreateStatusFileJsonIfNotExists(Guid Id)
        {
            try
            {
                var fileName = Id.ToString() + ".json";
                var filePath = Path.Combine(Constant.SharepointPath, Constant.fileFolder, fileName);
                if (!File.Exists(filePath))
                {
                    WriteDataToFileJson(new statusFileJson { Files = new List<StatusFile>() }, filePath);                    
                }
                return filePath;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends one record to the per-site file. CreateStatusFileJsonIfNotExists must already
        /// have run for this ID, since a missing file makes the read throw. Duplicates are not
        /// checked, so the same record can appear more than once.
        /// </summary>
        public static void AddFileStatus(Guid Id, StatusFile statusFileDetails)
        {
            try
            {
                var fileName = Id.ToString() + ".json";
                var filePath = Path.Combine(Constant.SharepointPath, Constant.fileFolder, fileName);
                dynamic mainObject = GetFileDataAsDynamic(filePath);
                statusFileJson inputData = mainObject.ToObject<statusFileJson>();
                inputData.Files.Add(statusFileDetails);
                WriteDataToFileJson(inputData, filePath);               
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }
    }
}

/*
 * Forwards authenticated requests to Node.js library functions through NodeService, sending the
 * request data as JSON together with the caller's bearer token. ExecuteLibFunction runs a
 * caller-named action in a chosen or default library, and that path must lie inside the library
 * folder. GetTasksFromDBForMatrix and UpdateTaskChanges use the fixed PlannerSync nodeSync.js
 * library; the former first turns grid query keys into filter and sort lists with the two helper
 * methods. GetW365Tokens exchanges the bearer token in two steps for app tokens. Each action logs
 * its exception and rethrows it.
 */
using Common;
using Common.Modals;
using Jering.Javascript.NodeJS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Threading.Tasks;

namespace PowerBiCoreSvc.Controllers
{
    /// <summary>
    /// Every action requires a caller authenticated by this named scheme.
    /// </summary>
    [Authorize(AuthenticationSchemes = "MatrixAuthenticationScheme")]
    public class MatrixController : ControllerBase
    {
        NodeConfig _nodeConfig;
        INodeJSService _nodeServices;
        public readonly IConfiguration _configuration;

        ILog log;
        public MatrixController(NodeConfig nodeConfig, ILog _log, INodeJSService nodeServices, IConfiguration configuration)
        {
            _nodeConfig = nodeConfig;
            log = _log;
            _nodeServices = nodeServices;
            _configuration = configuration;
        }

        [HttpPost]
        public async Task<object> ExecuteLibFunction([FromBody] dynamic data)
        {
            // The body must carry actionName and input, where input is a JSON object in string
            // form; libKey and indexFileName fall back to the NodeConfig defaults when absent.
            try
            {
                log.Info(JsonConvert.SerializeObject(data));
                string actionName = data.actionName.ToString();
                string input = data.input.ToString();
                string libKey = _nodeConfig.DefaultLibKey;
                string indexFileName = _nodeConfig.DefaultIndexFileName;
                if (data.libKey != null)
                {
                    libKey = data.libKey.ToString();
                }
                if (data.indexFileName != null)
                {
                    indexFileName = data.indexFileName.ToString();
                }
                JObject parseInput = JsonConvert.DeserializeObject<JObject>(input);
                // Taking element 0 assumes an Authorization header is present; without one the
                // indexing throws and the catch rethrows.
                string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
                string origBearerAccessToken = GetAccessToken(authorizationHeader);
                // serviceHost always comes from configuration and replaces any caller value, while
                // token is filled from the header only when input did not supply one.
                parseInput["serviceHost"] = _configuration["Matrix:serviceHost"];
                if (parseInput["token"] == null)
                {
                    parseInput["token"] = origBearerAccessToken;
                }
                // A path that resolves outside the library folder raises
                // UnauthorizedAccessException before any Node code runs.
                string libPath = GetLibraryPathWithinRoot(libKey, indexFileName);

                return await new NodeService(actionName, _nodeServices, libPath, JsonConvert.SerializeObject(parseInput), null, null).DoExecute(true);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        [HttpGet]
        public async Task<Object> GetTasksFromDBForMatrix()
        {
            try
            {
                // Filters and sorts are parsed from the same query string as the paging keys
                // below; unrelated keys are ignored by both helpers.
                List<Object> filterList = await MatrixReportFilterLogic(Request.Query);

                List<Object> sortList = await MatrixSortLogic(Request.Query);

                // Both values default to 0, and $top takes precedence over take. For example,
                // ?skip=20&$top=10&take=50 gives skip 20 and take 10. A non-numeric value makes
                // Int32.Parse throw FormatException.
                var take = 0;
                var skip = 0;

                if (Request.Query.ContainsKey("skip"))
                {
                    skip = Int32.Parse((string)Request.Query["skip"]);
                }
                if (Request.Query.ContainsKey("$top"))
                {
                    take = Int32.Parse((string)Request.Query["$top"]);
                }
                else
                {
                    if (Request.Query.ContainsKey("take"))
                    {
                        take = Int32.Parse((string)Request.Query["take"]);
                    }
                }
                //actionName is "GetTasksFromDBWithLimit" by default.
                string actionName = "GetTasksFromDBWithLimit";
                // The query may replace the default action with any action name, which is passed
                // unchecked to the fixed library.
                if (Request.Query.ContainsKey("action"))
                {
                    actionName = (string)Request.Query["action"];
                }


                string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
                string accessToken = GetAccessToken(authorizationHeader);
                // The anonymous object is serialized with exactly these property names, which form
                // the JSON input the Node action receives.
                dynamic data = new { take, skip, filterList, accessToken, sortList };

                var libKey = "PlannerSync";
                var indexFileName = "nodeSync.js";
                // This path is built from fixed names and is not passed through
                // GetLibraryPathWithinRoot.
                string libPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, libKey, indexFileName));

                return await new NodeService(actionName, _nodeServices, libPath, JsonConvert.SerializeObject(data)).DoExecute(true);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /*

        {
            "filter[logic]":"or",
            "filter[filters][0][filters][0][field]":"taskId",
            "filter[filters][0][filters][0][operator]":"eq",
            "filter[filters][0][filters][0][value]":"sample-task-id",
            "filter[filters][0][filters][1][field]":"taskName",
            "filter[filters][0][filters][1][operator]":"eq",
            "filter[filters][0][filters][1][value]":"sample task"
        }
        */
        [NonAction]
        public async Task<List<Object>> MatrixReportFilterLogic(IQueryCollection queryCollection)
        {
            // Filters are built in query-key order. A top-level filter[logic] becomes the first
            // entry as an object with a filterLogic property. Each field, operator and value key
            // fills one FilterObj, which is appended only when its value key arrives, so field and
            // operator must come before value. With the sample above the result is {filterLogic:
            // or}, then (taskId, eq, sample-task-id), then (taskName, eq, sample task).
            FilterObj filterObj = new FilterObj();
            //filter[filters][0][field]:date
            //filter[filters][0][operator]:lt
            //filter[filters][0][value]:2019-12-15T08:00:00.000Z

            List<Object> filterList = new List<object>();

            string filterLogic = null;
            if (queryCollection.ContainsKey("filter[logic]"))
            {
                filterLogic = (string)queryCollection["filter[logic]"];
                filterList.Add(new { filterLogic });
            }

            foreach (var row in queryCollection)
            {
                if (row.Key.Contains("filter"))
                {
                    if (row.Key.Contains("logic"))
                    {
                        if (row.Key != "filter[logic]")
                        {
                            // For a nested group key such as filter[filters][0][logic], splitting
                            // leaves "[0]", so the lookup becomes
                            // filter[filters][0][filters][0][field]. The group's logic is recorded
                            // under its first subfilter's field, and it is skipped when that field
                            // is missing or empty.
                            string key = row.Key.Split("[logic]")[0].Split("filter[filters]")[1];
                            var field = queryCollection["filter[filters]" + key + "[filters][0][field]"];
                            if (!string.IsNullOrEmpty(field.ToString()))
                            {
                                JObject logicObj = new JObject();
                                logicObj["Field"] = field.ToString();
                                logicObj["logic"] = row.Value.ToString();
                                filterList.Add(logicObj);
                            }
                        }
                    }
                    // Matching is by substring, so any key containing "filter" and "field" sets
                    // Field, whatever its nesting depth.
                    if (row.Key.Contains("field"))
                    {
                        filterObj.Field = (string)row.Value;
                    }
                    else if (row.Key.Contains("operator"))
                    {
                        filterObj.Operator = (string)row.Value;
                    }
                    else if (row.Key.Contains("value"))
                    {
                        filterObj.Value = (string)row.Value;
                        filterList.Add(filterObj);
                        // A fresh object starts the next triple so later keys do not overwrite
                        // entries already in the list.
                        filterObj = new FilterObj();
                    }
                }
            }
            return filterList;
        }

        /*
        {
            "sort[0][field]" :  "description",
            "sort[0][dir]":  "desc"
        }*/
        [NonAction]
        public async Task<List<Object>> MatrixSortLogic(IQueryCollection queryCollection)
        {
            // Each SortObj is appended when its dir key is read, so a field key must come before
            // its dir key. With the sample above the list holds one entry: description, desc. A
            // field without a following dir is never added.
            List<Object> sortList = new List<object>();
            SortObj sortObj = new SortObj();
            foreach (var row in queryCollection)
            {
                if (row.Key.Contains("sort"))
                {
                    if (row.Key.Contains("field"))
                    {
                        sortObj.Field = (string)row.Value;
                    }
                    if (row.Key.Contains("dir"))
                    {
                        sortObj.dir = (string)row.Value;
                        sortList.Add(sortObj);
                        sortObj = new SortObj();
                    }
                }
            }
            return sortList;
        }

        [HttpPut]
        public async Task<object> UpdateTaskChanges()
        {

            try
            {
                Console.WriteLine(Request);
                // The raw body is read as text rather than model-bound, so any JSON shape is
                // passed on unchanged.
                using var sr = new StreamReader(Request.Body);
                var fulldata = await sr.ReadToEndAsync();
                object NewSingle = JsonConvert.DeserializeObject<object>(fulldata);
                string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
                string accessToken = GetAccessToken(authorizationHeader);
                string serviceHost = _configuration["Matrix:serviceHost"];
                // The parsed body travels under Single, beside the bearer token and the configured
                // serviceHost, to the updateAction function of PlannerSync nodeSync.js.
                var data = new { Single = NewSingle, accessToken, serviceHost };
                var action = "updateAction";
                var libKey = "PlannerSync";
                var indexFileName = "nodeSync.js";
                string libPath =
                Path.GetFullPath(
                    string.Format(_nodeConfig.LibraryPath, libKey, indexFileName)
                );
                return await new NodeService(
                    action, _nodeServices, libPath, JsonConvert.SerializeObject(data), null, null
                ).DoExecute(true);
            }
            catch (Exception ex)
            {
                log.Fatal(ex);
                throw ex;
            }
        }


        [HttpGet]
        public async Task<TokenInfo> GetW365Tokens()
        {
            try
            {
                // Two calls to the same W365Host: the bearer token is first exchanged for a W365
                // access token, and that token then yields the app tokens returned to the caller.
                W365TokenService tokenSer = new W365TokenService();
                string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
                string origBearerAccessToken = GetAccessToken(authorizationHeader);
                string origW365AccessToken = await tokenSer.GetW365Access(origBearerAccessToken, log, _configuration["Matrix:W365Host"]);
                return await tokenSer.GetAppTokens(origW365AccessToken, log, _configuration["Matrix:W365Host"]);
            }
            catch (Exception ex)
            {
                log.Fatal(ex);
                throw ex;
            }
        }

        private string GetLibraryPathWithinRoot(string libKey, string indexFileName)
        {
            // LibraryPath is a format string taking libKey as {0} and indexFileName as {1}.
            // GetFullPath resolves any ".." segments before the folder check, so a libKey such as
            // "../other" is tested at the location it actually points to.
            string libPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, libKey, indexFileName));
            if (!_nodeConfig.IsInsideLibraryFolder(libPath))
            {
                throw new UnauthorizedAccessException("The requested library is outside the library folder.");
            }
            return libPath;
        }

        [NonAction]
        public string GetAccessToken(string authorizationHeader)
        {
            // The header is split on single spaces, and the result is empty unless there are
            // exactly two parts. "Bearer abc" gives "abc", while "bearer abc" or "Bearer  abc"
            // gives an empty string, because the comparison is case-sensitive and a double space
            // yields three parts.
            string token = string.Empty;
            var authHeader = authorizationHeader.Split(' ');
            // Verify Authorization header contains 'Bearer'
            // followed by the token itself.
            if (authHeader.Length == 2
                && authHeader[0] == "Bearer")
            {
                token = authHeader[1];
            }
            return token;
        }
    }
}

/*
 * Project rows and the static calls that load them through DataService. ReadSearchedProjects runs
 * a text search on /project/searchtext. ReadSpecialProjects reads the user's stashed parameter of
 * kind Project whose title equals the filter and turns its Items into a dictionary keyed by
 * idstring. It optionally keeps the newest maxcount entries and fetches those projects in one
 * ReadProjects call with a comma-separated id list. It then stamps icons and dates from the
 * dictionary and sorts newest first. ApplyProjectFilter reuses the same dictionary to narrow a
 * list already loaded.
 */
namespace DorlaBex.Shared.Models
{
    using System.Collections.Concurrent;
    using System.Collections.Immutable;
    using System.Text;
    using Microsoft.JSInterop;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using DorlaBex.Shared.Services;
    using DorlaBex.Shared.Utils;
    using pdmBusinessLogicWeb.Views.Parameter;
    using static DorlaBex.Shared.Services.DataService;
    using DS = DorlaBex.Shared.Services.DataService;
    /// <summary>
    /// Row shape returned by the project endpoints; the read methods below overwrite name from
    /// displayname, and ReadSpecialProjects also sets icon, created and lastedopened.
    /// </summary>
    public class ProjectListEntry
    {
        #region Properties

        public long ccrootid { get; set; }

        public string roottype { get; set; }

        public string rootusage { get; set; }

        public string rootname { get; set; }

        public string idstring { get; set; }
        public string icon { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Holds a short date string made from the stash entry's CreatedDate by ToShortDateString,
        /// so its format follows the current culture.
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// Set from the stash entry's ModifyDate and used as the sort key, newest first; rows
        /// skipped for an empty idstring keep DateTime.MinValue and sort last.
        /// </summary>
        public DateTime lastedopened { get; set; }


        public string documentbasepath { get; set; }

        public string displayname { get; set; }
        #endregion


        /// <summary>
        /// An exact empty string sends no parameters; anything else is trimmed and sent as
        /// searchtext, so "   " is still sent, as an empty searchtext. A null string is not equal
        /// to "" and reaches Trim, so callers must pass a non-null value. Nothing here catches
        /// exceptions from the web call.
        /// </summary>
        public static async Task<List<ProjectListEntry>> ReadSearchedProjects(string searchstring)
        {
            List<ProjectListEntry> projectList = new List<ProjectListEntry>();
            if (searchstring == "")
            {
                DataServiceParameter[] dataServiceParamArrEmpty = new DataServiceParameter[] {};
                projectList = await DS.GetDataFromWebApiWithParams<List<ProjectListEntry>>("/project/searchtext", dataServiceParamArrEmpty);
            }
            else
            {
                DataServiceParameter[] dataServiceParamArr = new DataServiceParameter[1];

                var SearchStringParam = new DataServiceParameter();
                searchstring = TrimSearchstring(searchstring);
                SearchStringParam.VariableWhichHoldsValue = searchstring;
                SearchStringParam.UrlParaToMapParaTo = "searchtext";
                SearchStringParam.Operator = DataServiceParameterOperator.And;

                dataServiceParamArr[0] = SearchStringParam;

                projectList = await DS.GetDataFromWebApiWithParams<List<ProjectListEntry>>("/project/searchtext", dataServiceParamArr);
            }

            // The rows carry their title as displayname; cards and grids show name.
            projectList?.ForEach(projitem => projitem.name = projitem.displayname);
            // A null result passes through unchanged because the name copy above uses ?.
            return projectList;
        }
        
        
        /// <summary>
        /// Removes only leading and trailing whitespace: "  pump 12 " becomes "pump 12".
        /// </summary>
        private static string TrimSearchstring(string searchstring)
        {
            searchstring = searchstring.Trim();
            return searchstring;
        }

        /// <summary>
        /// Returns null, not an empty list, when the stash holds no entries for the filter;
        /// otherwise keeps the projects whose idstring is a dictionary key, in projectList order.
        /// With keys A and C, the list A, B, C becomes A, C. Every idstring must then be non-null,
        /// since ContainsKey throws on a null key.
        /// </summary>
        public static async Task<List<ProjectListEntry>> ApplyProjectFilter(List<ProjectListEntry> projectList, string filter, string userid)
        {
            
            Dictionary<string,SimpleSpecialProjectDictionaryEntry> simpleSpecialProjectDictionary = await ReadSpecialProjectsParameterDictionary(userid, filter);
            List<ProjectListEntry>? intersectedProjects =
                simpleSpecialProjectDictionary.Count == 0
                    ? null
                    : projectList.Where(project => simpleSpecialProjectDictionary.ContainsKey(project.idstring!)).ToList();
            return intersectedProjects;

        }
        /// <summary>
        /// A maxcount of zero or less keeps every stash entry. Any exception in the body, including
        /// one from a duplicate id in the stash, is caught below and becomes an empty list.
        /// </summary>
        public static async Task<List<ProjectListEntry>> ReadSpecialProjects(string userid, string filter, int maxcount = 0)
        {
            try
            {

                List<ProjectListEntry> projectList = new List<ProjectListEntry>();
                Dictionary<string,SimpleSpecialProjectDictionaryEntry> SimpleSpecialProjectDictionary = new Dictionary<string,SimpleSpecialProjectDictionaryEntry>();

                // get list of specialprojects, fetch aditional data, convert to projectlist

                SimpleSpecialProjectDictionary = await ReadSpecialProjectsParameterDictionary(userid, filter);
                Logger.Info($"SimpleSpecialProjectDictionary.Count: {SimpleSpecialProjectDictionary.Count}");
                // No stash entries means no ReadProjects call at all.
                if (SimpleSpecialProjectDictionary.Count == 0)
                {
                    return projectList;
                }
                // this code takes the n most recently modified projects

                if (maxcount > 0)
                {
                    // Sorting by key first and then by ModifyDate descending, which is a stable
                    // sort, keeps equal times in ascending key order. With maxcount 2 and entries
                    // A, B, C modified at times 3, 5 and 1, B and A are kept.
                    SimpleSpecialProjectDictionary = SimpleSpecialProjectDictionary.ToImmutableSortedDictionary().OrderByDescending(kv => kv.Value.ModifyDate).ToDictionary(x => x.Key, x => x.Value);
                    if (SimpleSpecialProjectDictionary.Count > maxcount)
                        SimpleSpecialProjectDictionary = SimpleSpecialProjectDictionary.Take(maxcount)
                            .ToDictionary(x => x.Key, x => x.Value);
                }
            
                // End of take n last projects

                StringBuilder MultipleProjectStringBuilder = new StringBuilder();
            
                // Builds one id list with a trailing comma, such as "B,A,".
                foreach (var simpleitem in SimpleSpecialProjectDictionary)
                {
                    Logger.Info("SimpleSpecialProjectDictionary.Item:  " +  simpleitem.Key + " " + simpleitem.Value.ModifyDate.ToString("dd.MM.yyyy HH:mm:ss"));
                    MultipleProjectStringBuilder.Append(simpleitem.Key + ",");
                }

                // remove last "," from string
                if (MultipleProjectStringBuilder.Length > 1)
                {
                    // Drops the trailing comma: "B,A," becomes "B,A".
                    MultipleProjectStringBuilder = MultipleProjectStringBuilder.Remove(MultipleProjectStringBuilder.Length - 1, 1);
                }
                string MultipleProjectString = MultipleProjectStringBuilder.ToString();
                // One request for all ids; ReadProjects returns an empty list on its own failure,
                // and then neither loop runs.
                projectList = await ReadProjects(MultipleProjectString);

                // Icons follow the position i, counting from 1 in the order ReadProjects returned,
                // not the final sorted order. Later checks override earlier ones: i = 14 matches 2
                // then 7 and ends on en-US.svg, i = 18 matches 2 then 9 and ends on
                // Obvozo_Logo.png, and i = 1 keeps PersonPreview.png.
                int i = 0;
                foreach (ProjectListEntry projitem in projectList)
                {
                    i++;
                    projitem.icon = "/images/PersonPreview.png";
                    if (i % 2 == 0)
                    {
                        projitem.icon = "/images/de-DE.svg";
                    }

                    if (i % 7 == 0)
                    {
                        projitem.icon = "/images/en-US.svg";
                    }

                    if (i % 9 == 0)
                    {
                        projitem.icon = "/images/Obvozo_Logo.png";
                    }

                    if (i % 11 == 0)
                    {
                        projitem.icon = "/images/en-GB.svg";
                    }

                    if (i % 13 == 0)
                    {
                        projitem.icon = "/images/SplashLogin.png";
                    }

                    if (i % 17 == 0)
                    {
                        projitem.icon = "/images/pdm_Logo_Quadrat.png";
                    }

                    projitem.name = projitem.displayname;
                    // Only an empty idstring skips the date lookup; a null one reaches
                    // GetValueOrDefault, which throws on a null key and sends the call into the
                    // catch.
                    if (projitem.idstring == "")
                    {
                        continue;
                    }
                    // Dates come from the stash entry with the same id, not from the project
                    // endpoint.
                    projitem.created = SimpleSpecialProjectDictionary.GetValueOrDefault(projitem.idstring!).CreatedDate.ToShortDateString();
                
                    projitem.lastedopened = SimpleSpecialProjectDictionary.GetValueOrDefault(projitem.idstring!).ModifyDate;
                
                    Logger.Info("projitem (unsorted):  " + projitem.idstring + " " + projitem.lastedopened.ToString("dd.MM.yyyy HH:mm:ss"));
                }
            
                // Newest first by lastedopened; List.Sort is not stable, so rows with equal times
                // may swap.
                projectList.Sort((x,y) => y.lastedopened.CompareTo(x.lastedopened)); //sorting the projects
                foreach (ProjectListEntry projitem in projectList)
                {
                    Logger.Info("projitem (sorted):  " + projitem.idstring + " " + projitem.lastedopened.ToString("dd.MM.yyyy HH:mm:ss"));
                }
                return projectList;
            }
            catch (Exception e)
            {
                // A failure is printed to the console and looks to the caller like an empty
                // result.
                Console.WriteLine(e);
                return new List<ProjectListEntry>();
            }
        }

        /// <summary>
        /// Sends the comma-separated ids as one idstring parameter to /project/projects; any
        /// exception is printed and turned into an empty list.
        /// </summary>
        public static async Task<List<ProjectListEntry>> ReadProjects(string IdStringWithMultipleIds)
        {
            try {
                List<ProjectListEntry> projects = new List<ProjectListEntry>();
            
            
                DataServiceParameter[] dataServiceParamArr = new DataServiceParameter[1];

                var IdStringWithMultipleIdsParam = new DataServiceParameter();

                IdStringWithMultipleIdsParam.VariableWhichHoldsValue = IdStringWithMultipleIds;
                IdStringWithMultipleIdsParam.UrlParaToMapParaTo = "idstring";
                IdStringWithMultipleIdsParam.Operator = DataServiceParameterOperator.And;

                dataServiceParamArr[0] = IdStringWithMultipleIdsParam;

                projects = await DS.GetDataFromWebApiWithParams<List<ProjectListEntry>>("/project/projects", dataServiceParamArr);

                return projects;
            } catch (Exception e)
            {
                Console.WriteLine(e);
                return new List<ProjectListEntry>();
            }
        }

        /// <summary>
        /// Same stash query as ReadSpecialProjectsParameterDictionary but with the title fixed to
        /// LastViews, returning the Items as a list. An empty or missing stash gives an empty list;
        /// a Value that is not valid JSON makes JObject.Parse throw, and nothing here catches it.
        /// </summary>
        public static async Task<List<SimpleSpecialProjectListEntry>> ReadSpecialProjectsParameter(string userid)
        {
            List<SimpleSpecialProjectListEntry> projects = new List<SimpleSpecialProjectListEntry>();
            List<ParameterStash_Web> parametervalue_s = new List<ParameterStash_Web>();

            DataServiceParameter[] dataServiceParamArr = new DataServiceParameter[3];

            string kindstring = "Project";
            var KindParam = new DataServiceParameter();
            KindParam.VariableWhichHoldsValue = kindstring;
            KindParam.UrlParaToMapParaTo = "kind";
            KindParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[0] = KindParam;
        
            var UserParam = new DataServiceParameter();
            UserParam.VariableWhichHoldsValue = userid;
            UserParam.UrlParaToMapParaTo = "user";
            UserParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[1] = UserParam;        
        
            string filterstring = "title eq 'LastViews'";
            var FilterParam = new DataServiceParameter();
            FilterParam.VariableWhichHoldsValue = filterstring;
            FilterParam.UrlParaToMapParaTo = "$filter";
            FilterParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[2] = FilterParam;


            parametervalue_s = await DS.GetDataFromWebApiWithParams<List<ParameterStash_Web>>("/parameters/stashuserparameters", dataServiceParamArr);

            if (parametervalue_s == null || parametervalue_s.Count == 0)
            {
                return projects;
            }
        
            // Only the first returned stash row is read; any further rows are ignored.
            ParameterStash_Web parametervalue = parametervalue_s[0];

            JObject jsonObject = JObject.Parse(parametervalue.Value);  // convert json string to Jobject

            // Items must exist and be a JSON array, otherwise the empty list is returned.
            if (jsonObject.TryGetValue("Items", out JToken itemsToken) && itemsToken is JArray itemsArray)
            {
                projects = JsonConvert.DeserializeObject<List<SimpleSpecialProjectListEntry>>(itemsToken.ToString());
            }
            return projects;
        }
        
        /// <summary>
        /// Builds a dictionary of the stash Items keyed by IdString for the title given in filter.
        /// Empty or missing stash data, or a Value without an Items array, gives an empty
        /// dictionary.
        /// </summary>
        public static async Task<Dictionary<string,SimpleSpecialProjectDictionaryEntry>> ReadSpecialProjectsParameterDictionary(string userid, string filter)
        {
            Dictionary<string,SimpleSpecialProjectDictionaryEntry> projects = new Dictionary<string,SimpleSpecialProjectDictionaryEntry>();
            List<ParameterStash_Web> parametervalue_s = new List<ParameterStash_Web>();

            DataServiceParameter[] dataServiceParamArr = new DataServiceParameter[3];

            string kindstring = "Project";
            var KindParam = new DataServiceParameter();
            KindParam.VariableWhichHoldsValue = kindstring;
            KindParam.UrlParaToMapParaTo = "kind";
            KindParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[0] = KindParam;
        
            var UserParam = new DataServiceParameter();
            UserParam.VariableWhichHoldsValue = userid;
            UserParam.UrlParaToMapParaTo = "user";
            UserParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[1] = UserParam;        
        
            // Single quotes are doubled inside the filter literal: O'Neil gives title eq 'O''Neil'
            // with a trailing space, and a null filter gives title eq '' .
            string filterstring = "title eq '"+filter?.Replace("'", "''")+"' ";
            var FilterParam = new DataServiceParameter();
            FilterParam.VariableWhichHoldsValue = filterstring;
            FilterParam.UrlParaToMapParaTo = "$filter";
            FilterParam.Operator = DataServiceParameterOperator.And;
            dataServiceParamArr[2] = FilterParam;


            parametervalue_s = await DS.GetDataFromWebApiWithParams<List<ParameterStash_Web>>("/parameters/stashuserparameters", dataServiceParamArr);

            JArray? itemsArray = null;
            if (parametervalue_s != null && parametervalue_s.Count > 0)
            {
                ParameterStash_Web parametervalue = parametervalue_s[0];

                JObject jsonObject = JObject.Parse(parametervalue.Value);  // convert json string to Jobject

                if (jsonObject.TryGetValue("Items", out JToken? itemsToken) && itemsToken is JArray)
                {
                    itemsArray = (JArray)itemsToken;
                    foreach (var item in itemsArray)
                    {
                        var dictvalue = new SimpleSpecialProjectDictionaryEntry();
                        // Each item is deserialized on its own from its JSON text.
                        dictvalue = JsonConvert.DeserializeObject<SimpleSpecialProjectDictionaryEntry>(item.ToString());
                        var idString = dictvalue.IdString;
                        // Add throws on a duplicate or null IdString; nothing here catches it, so
                        // ReadSpecialProjects ends in its catch with an empty list while
                        // ApplyProjectFilter passes the exception on.
                        projects.Add(idString, dictvalue);
                    }
                }
            }
            return projects;
        }
    }
}

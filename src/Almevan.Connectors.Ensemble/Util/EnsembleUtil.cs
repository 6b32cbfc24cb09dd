/*
 * Reads Ensemble configuration through queries stored as resources and turns the result rows into
 * interface and routing-rule objects. GetEnsembleInterfaces walks the interface rows and resolves
 * each row's source and target names to Item objects through GetItemByName. GetItemByName runs the
 * item query again on every call and parses the matching row's Settings text into a property
 * dictionary keyed by EnsemblePropertyType names. Every query goes through Query, which requires a
 * connection name and returns null when the query text is empty.
 */
using Almevan.Connectors.Ensemble.Resources;
using Almevan.Connectors.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Connectors.Ensemble.Util
{
    public class EnsembleUtil
    {
        /// <summary>
        /// Column names read from the rows returned by the resource queries.
        /// </summary>
        public const string COLUMN_ID = "ID";
        public const string COLUMN_SOURCE = "Source";
        public const string COLUMN_TARGET = "Target";
        public const string COLUMN_NAME = "Name";
        public const string COLUMN_FULL_NAME = "FullName";
        public const string COLUMN_PRODUCTION = "Production";
        public const string COLUMN_SETTINGS = "Settings";

        /// <summary>
        /// Returns an empty list when the query yields null, and skips rows whose source or target
        /// name matches no item.
        /// </summary>
        public static List<EnsembleInterface> GetEnsembleInterfaces(string databaseConnectionName)
        {
            var result = new List<EnsembleInterface>();

            var interfaces = GetAllInterfaces(databaseConnectionName);

            if (interfaces != null)
            {
                // Holds "source,target" keys so only the first resolvable row for each pair
                // becomes an interface.
                var buffers = new HashSet<string>();

                foreach (DataRow dataRow in interfaces.Tables[0].Rows)
                {
                    var sourceName = dataRow[COLUMN_SOURCE] != null ? dataRow[COLUMN_SOURCE].ToString() : string.Empty;
                    var targetName = dataRow[COLUMN_TARGET] != null ? dataRow[COLUMN_TARGET].ToString() : string.Empty;
                    // For example, source "A" and target "B" give the key "A,B".
                    var interfaceName = $"{sourceName},{targetName}";

                    if (!buffers.Contains(interfaceName))
                    {
                        var id = dataRow[COLUMN_ID] != null ? dataRow[COLUMN_ID].ToString() : string.Empty;
                        var name = dataRow[COLUMN_FULL_NAME] != null ? dataRow[COLUMN_FULL_NAME].ToString() : string.Empty;
                        var source = GetItemByName(databaseConnectionName, sourceName);
                        var target = GetItemByName(databaseConnectionName, targetName);

                        if (source != null && target != null)
                        {
                            result.Add(new EnsembleInterface(id, name, source, target));
                            // The key is recorded only after both ends resolve, so a later row
                            // with the same pair is still tried if an earlier one failed.
                            buffers.Add(interfaceName);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects every routing-rule row whose Source equals the given name exactly; the source
        /// item is looked up once per matching row.
        /// </summary>
        private static List<RoutingRule> GetRoutingRuleBySourceName(string databaseConnectionName, string name)
        {
            var result = new List<RoutingRule>();

            var interfaces = GetAllRoutingRules(databaseConnectionName);
            if(interfaces != null)
            {
                foreach (DataRow dataRow in interfaces.Tables[0].Rows)
                {
                    if(dataRow[COLUMN_SOURCE] != null && dataRow[COLUMN_SOURCE].ToString().Equals(name))
                    {
                        var id = dataRow[COLUMN_ID] != null ? dataRow[COLUMN_ID].ToString() : string.Empty;
                        var fullName = dataRow[COLUMN_FULL_NAME] != null ? dataRow[COLUMN_FULL_NAME].ToString() : string.Empty;
                        // Can be null when no item row has this name.
                        var source = GetItemByName(databaseConnectionName, name);

                        result.Add(new RoutingRule(id, fullName, source));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first row whose Name equals the argument exactly (case-sensitive), or null
        /// when there is no match or the query yields null.
        /// </summary>
        private static Item GetItemByName(string databaseConnectionName, string name)
        {
            var result = new Item();
            var interfaces = GetAllItems(databaseConnectionName);

            if (interfaces != null)
            {
                foreach (DataRow dataRow in interfaces.Tables[0].Rows)
                {
                    if (dataRow[COLUMN_NAME] != null && dataRow[COLUMN_NAME].ToString().Equals(name))
                    {
                        result.ID = dataRow[COLUMN_ID] != null ? dataRow[COLUMN_ID].ToString() : string.Empty;
                        result.Name = dataRow[COLUMN_NAME] != null ? dataRow[COLUMN_NAME].ToString() : string.Empty;
                        result.Production = dataRow[COLUMN_PRODUCTION] != null ? dataRow[COLUMN_PRODUCTION].ToString() : string.Empty;

                        // Without settings, Properties is left as the new Item set it.
                        if (dataRow[COLUMN_SETTINGS] != null)
                        {
                            result.Properties = GetPropertiesByItemName(dataRow[COLUMN_SETTINGS].ToString());
                        }

                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An empty or null settings string gives an empty dictionary; otherwise there is one entry
        /// per EnsemblePropertyType value, and it is empty when that setting is absent.
        /// </summary>
        private static Dictionary<string, string> GetPropertiesByItemName(string settings)
        {
            var result = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(settings))
            {
                // The negated class keeps the separator character with code 1 and characters with
                // codes 33 through 128; it removes everything else, including spaces.
                var controlPattern = $"[^{Convert.ToChar(1)}{Convert.ToChar(33)}-{Convert.ToChar(128)}]";
                settings = Regex.Replace(settings, controlPattern, string.Empty);

                foreach (EnsemblePropertyType item in Enum.GetValues(typeof(EnsemblePropertyType)))
                {
                    result.Add(item.ToString(), GetSettingsValue(item.ToString(), settings));
                }
            }

            return result;
        }

        /// <summary>
        /// Settings are fields separated by the character with code 1, and a value sits two fields
        /// after its name: for fields "A","x","v", the name "A" at index 0 returns "v".
        /// </summary>
        private static string GetSettingsValue(string name, string settings)
        {
            var items = settings.Split(Convert.ToChar(1));

            var index = 0;

            foreach(var item in items)
            {
                if(item == name)
                {
                    // If the name is too near the end to have a value, the search goes on to later
                    // occurrences.
                    if(index + 2 < items.Length)
                        return items[index + 2];
                }

                index++;
            }

            return string.Empty;
        }

        /// <summary>
        /// Each public query method loads its SQL text from a named resource and runs it through
        /// Query.
        /// </summary>
        public static DataSet GetAllInterfaces(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsembleAllInterfacesQuery"));
        }

        public static DataSet GetAllItems(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsembleAllItemsQuery"));
        }

        public static DataSet GetAllRoutingRules(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsembleAllRoutingRulesQuery"));
        }

        public static DataSet GetAllRouterRules(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsembleAllRuleActionsQuery"));
        }

        public static DataSet GetAllRouterRuleActions(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsembleAllRulesQuery"));
        }

        /// <summary>
        /// A missing connection name throws EnsembleException; a missing or empty query returns
        /// null, which callers treat as no rows.
        /// </summary>
        public static DataSet Query(string databaseConnectionName, string query)
        {

            if (string.IsNullOrEmpty(databaseConnectionName))
            {
                throw new EnsembleException(ResourceUtil.GetResource(Resource.ResourceManager, "lblEnsemble_NoDatabaseConnectionSet"));
            }

            if (string.IsNullOrEmpty(query))
            {
                return null;
            }

            return DatabaseUtil.ExecuteSelectQuery(databaseConnectionName, query);
        }
    }
}

/*
 * Extension methods turn gap-analysis and find-object enum values into localized text. Each builds
 * a resource key from a fixed prefix and the enum member's name, then looks it up in the
 * presentation resources. For the filter operation and filter type enums, they also build lists of
 * display-name/value pairs. These lists cover every member, a given subset, or every member except
 * a given set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public static class FindObjectParentTypeUtil
    {
		public static string GetDisplayName(this FindObjectParentType type)
		{
			// Key example: a member named X looks up "lblFindObjectParentType_X", so renaming an
			// enum member needs a matching resource entry.
			return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblFindObjectParentType_" + type.ToString());
		}
    }

    public static class GapAnalysisFilterOperationTypeUtil
    {
		public static string GetDisplayName(this GapAnalysisFilterOperationType type)
		{
			return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisFilterOperationType_" + type.ToString());
		}

        public static List<KeyValuePair<string, GapAnalysisFilterOperationType>> GetKeyValuePairs()
        {
            List<KeyValuePair<string, GapAnalysisFilterOperationType>> keyValuePairs = new List<KeyValuePair<string, GapAnalysisFilterOperationType>>();
            // Pairs follow the order Enum.GetValues returns, which is by underlying value rather
            // than by label.
            foreach (GapAnalysisFilterOperationType type in Enum.GetValues(typeof(GapAnalysisFilterOperationType)))
            {
                keyValuePairs.Add(new KeyValuePair<string, GapAnalysisFilterOperationType>(type.GetDisplayName(), type));
            }
            return (keyValuePairs);
        }

        public static List<KeyValuePair<string, GapAnalysisFilterOperationType>> GetKeyValuePairs(params GapAnalysisFilterOperationType[] types)
        {
            // Keeps the caller's order and any duplicates. An empty call returns an empty list,
            // while an explicitly passed null array makes Select throw ArgumentNullException.
            var keyValuePairs = types.Select(entry => new KeyValuePair<string, GapAnalysisFilterOperationType>(entry.GetDisplayName(), entry));
            return (keyValuePairs.ToList());
        }

        public static List<KeyValuePair<string, GapAnalysisFilterOperationType>> GetKeyValuePairsExcept(params GapAnalysisFilterOperationType[] types)
        {
            // Except is a set operation: it removes every listed member and also yields each
            // remaining member only once, in the order EnumUtil.GetAll supplies.
            var keyValuePairs = EnumUtil.GetAll<GapAnalysisFilterOperationType>().Except(types)
                                                                                  .Select(entry => new KeyValuePair<string, GapAnalysisFilterOperationType>(entry.GetDisplayName(), entry));
            return (keyValuePairs.ToList());
        }
    }

    public static class GapAnalysisFiltersTypeUtil
    {
        /// <summary>
        /// Reads a "nam"-prefixed resource, separate from the "lbl"-prefixed label that
        /// GetDisplayName reads, so the value and the shown label can differ.
        /// </summary>
        public static string GetValue(this GapAnalysisFiltersType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namGapAnalysisFiltersType_" + type.ToString());
        }

        public static string GetDisplayName(this GapAnalysisFiltersType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisFiltersType_" + type.ToString());
        }

		public static List<KeyValuePair<string, GapAnalysisFiltersType>> GetKVPs()
		{
            // Sorts by the localized label with the default string comparer, so list order depends
            // on the resource text for the current culture, not on enum order.
            return (EnumUtil.GetAll<GapAnalysisFiltersType>()
                           .Select(entry => new KeyValuePair<string, GapAnalysisFiltersType>(GetDisplayName(entry), entry))
		                   .OrderBy(entry => entry.Key)
                           .ToList());
		}
    }

    public static class FindObjectTypeUtil
    {
		public static string GetDisplayName(this FindObjectType type)
		{
			return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblFindObjectType_" + type.ToString());
		}
    }
}

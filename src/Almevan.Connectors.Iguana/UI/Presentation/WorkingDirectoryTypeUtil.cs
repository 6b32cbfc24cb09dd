/*
 * Maps WorkingDirectoryType values to resource strings, a value under nam and a label under lbl,
 * keyed by the enum name, and lists (label, value) pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class WorkingDirectoryTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this WorkingDirectoryType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namWorkingDirectoryType_" + type);
        }

        public static string GetDisplayName(this WorkingDirectoryType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblWorkingDirectoryType_" + type);
        }

        public static List<KeyValuePair<string, WorkingDirectoryType>> GetKVPs()
        {
            // One pair per value from EnumUtil.GetAll, in the order returned. Labels are not
            // required to be unique.
            return EnumUtil.GetAll<WorkingDirectoryType>().Select((entry) => new KeyValuePair<string, WorkingDirectoryType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}

/*
 * Converts DataInsertionOrderType members to resource strings, a nam-prefixed value and an
 * lbl-prefixed label, and builds one label-member pair per member for selection controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class DataInsertionOrderTypeUtil
    {
        public static string GetValue(this DataInsertionOrderType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namDataInsertionOrderType_" + type);
        }

        public static string GetDisplayName(this DataInsertionOrderType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDataInsertionOrderType_" + type);
        }

        public static List<KeyValuePair<String, DataInsertionOrderType>> GetKVPs()
        {
            // Unlike the FileEncodingType list, these pairs keep EnumUtil.GetAll order rather than
            // being sorted by label.
            return EnumUtil.GetAll<DataInsertionOrderType>().Select(entry => new KeyValuePair<String, DataInsertionOrderType>(GetDisplayName(entry), entry)).ToList(); 
        }
    }
}

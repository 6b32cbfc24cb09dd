/*
 * Turns ActionAfterProcessType members into resource strings looked up by key: GetValue reads the
 * nam-prefixed entry, GetDisplayName reads the lbl-prefixed one, and GetKVPs pairs every member
 * with its label for selection lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util; 

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ActionAfterProcessTypeUtil
    {
        public static string GetValue(this ActionAfterProcessType type)
        {
            // Concatenating the enum calls its ToString, so the key ends in the member name.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namActionAfterProcessType_" + type);
        }

        public static string GetDisplayName(this ActionAfterProcessType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblActionAfterProcessType_" + type);
        }

        public static List<KeyValuePair<String, ActionAfterProcessType>> GetKVPs()
        {
            return EnumUtil.GetAll<ActionAfterProcessType>().Select(entry => new KeyValuePair<String, ActionAfterProcessType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}

/*
 * Resolves EscapeCharacterMethodType members to a resource value and a display label, and GetKVPs
 * turns the full member set into label-member pairs by calling GetDisplayName once per member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class EscapeCharacterMethodTypeUtil
    {
        public static string GetValue(this EscapeCharacterMethodType type)
        {
            // Because the key is built from the member name, renaming a member also requires
            // renaming its nam and lbl resource entries.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namEscapeCharacterMethodType_" + type);
        }

        public static string GetDisplayName(this EscapeCharacterMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblEscapeCharacterMethodType_" + type);
        }

        public static List<KeyValuePair<String, EscapeCharacterMethodType>> GetKVPs()
        {
            return EnumUtil.GetAll<EscapeCharacterMethodType>().Select(entry => new KeyValuePair<String, EscapeCharacterMethodType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}

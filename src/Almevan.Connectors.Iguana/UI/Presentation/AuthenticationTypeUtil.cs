/*
 * Maps AuthenticationType members to resource entries keyed by a prefix plus the member name,
 * giving a value string, a display label, and a list pairing each label with its member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class AuthenticationTypeUtil
    {
        public static string GetValue(this AuthenticationType type)
        {
            // A member named Foo would give the key namAuthenticationType_Foo, and its label key
            // would be lblAuthenticationType_Foo.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namAuthenticationType_" + type);
        }

        public static string GetDisplayName(this AuthenticationType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblAuthenticationType_" + type);
        }

        public static List<KeyValuePair<String, AuthenticationType>> GetKVPs()
        {
            return EnumUtil.GetAll<AuthenticationType>().Select(entry => new KeyValuePair<String, AuthenticationType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}

/*
 * Looks up the localized display name of a ProcessorArchitecture under lblProcessorArchitecture_
 * plus the member name.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {
    public static class ProcessorArchitectureUtil {

        public static string GetDisplayName(this ProcessorArchitecture type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblProcessorArchitecture_" + type.ToString());
        }

    }
}

/*
 * Lists Ensemble property kinds and gets each kind's display text from the assembly's resources.
 */
using Almevan.Connectors.Ensemble.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Ensemble
{
    public enum EnsemblePropertyType
    {
        MessageShemaCategory = 0,
        TargetConfigNames = 1,
        Filename = 2,
        FilePath = 3,
        Validation = 4,
        BusinessRuleName = 5,
        IPAddress = 6,
        Port = 7,
        FtpServer = 8,
        FtpPort = 9
    }

    public static class EnsemblePropertyTypeUtil
    {
        public static string GetValue(this EnsemblePropertyType type)
        {
            // The key is built from the member name, so FtpPort looks up
            // "namEnsemblePropertyType_FtpPort"; renaming a member changes its key.
            return ResourceUtil.GetResource(Resource.ResourceManager, $"namEnsemblePropertyType_{type}");
        }
    }
}

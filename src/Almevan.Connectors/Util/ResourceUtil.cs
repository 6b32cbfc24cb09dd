using System.Resources;

using Almevan.Connectors.Resources;


namespace Almevan.Connectors.Util
{
    /// <summary>
    /// Exposes functionalities to work with resources (*.resx)
    /// </summary>
    public class ResourceUtil
    {
        /// <summary>
        /// Get resource by its name
        /// </summary>
        /// <param name="resourceManager"></param>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public static string GetResource(ResourceManager resourceManager, string resourceName)
        {
            string result = resourceManager.GetString(resourceName);

            if (string.IsNullOrEmpty(result))
            {
                result = string.Format(Resource.msgResourceMissing, resourceName);
            }

            return result;
        }
    }
}

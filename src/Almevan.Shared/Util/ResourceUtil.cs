using System.IO;
using System.Reflection;
using System.Resources;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Exposes functionalities to work with resources (*.resx and embedded files).
    /// </summary>
    public static class ResourceUtil
    {
        #region Constants

        private const string MSG_RESOURCE_MISSING = "Missing resource: {0}";

        #endregion

        #region Public methods

        /// <summary>
        /// Get resource by its name
        /// </summary>
        /// <param name="resourceManager"></param>
        /// <param name="resourceName"></param>
        /// <returns>The resource, or a message naming the missing resource.</returns>
        public static string GetResource(this ResourceManager resourceManager, string resourceName)
        {
            string result = resourceManager.GetString(resourceName);

            if (string.IsNullOrEmpty(result))
            {
                result = string.Format(MSG_RESOURCE_MISSING, resourceName);
            }

            return result;
        }

        /// <summary>
        /// Get resource by its name, formatted with the arguments.
        /// </summary>
        public static string GetResource(this ResourceManager resourceManager, string resourceName, params object[] args)
        {
            return string.Format(GetResource(resourceManager, resourceName), args);
        }

        /// <summary>
        /// Writes an embedded resource of the assembly to a file.
        /// </summary>
        /// <param name="assembly">Assembly holding the resource.</param>
        /// <param name="resourceName">Manifest name of the resource.</param>
        /// <param name="pathDestination">File to write.</param>
        /// <returns>True when the resource exists and was written.</returns>
        public static bool ExtractResource(Assembly assembly, string resourceName, string pathDestination)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return false;
                }

                string directory = Path.GetDirectoryName(pathDestination);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                using (FileStream fileStream = File.Create(pathDestination))
                {
                    stream.CopyTo(fileStream);
                }
            }

            return true;
        }

        /// <summary>
        /// Converts a relative file path into the dotted form of a manifest resource name.
        /// </summary>
        /// <param name="path">Relative path, e.g. "folder\file.xml".</param>
        public static string GetResourcePath(string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.Replace('\\', '.').Replace('/', '.');
        }

        #endregion
    }
}

/*
 * Resolves the path a file variable uses during generation. A non-empty LibraryFilePath is
 * preferred over FilePath, and each ${name} token in it is replaced from the generator context.
 * For library-backed variables, the document is then looked up and downloaded through LibraryUtil.
 * Its local path becomes both FilePath and InstantiatedFilePath. If no local path results, the
 * error is logged and thrown.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Resources;
using System;
using System.Text.RegularExpressions;

namespace Almevan.Shared
{
    public static class FileVariableUtil
    {

        #region METHODS

        public static void SetInstantiatedFilePath(this IFileVariable variable, GeneratorContext generatorContext)
        {
            if (variable != null)
            {
                string instantiatedFilePath = !string.IsNullOrEmpty(variable.LibraryFilePath) ? variable.LibraryFilePath : variable.FilePath;
                if (!string.IsNullOrEmpty(instantiatedFilePath))
                {
                    Regex pattern = new Regex(Generator.PATTERN_GENERATOR_GENERIC);
                    var matches = pattern.Matches(instantiatedFilePath);
                    foreach (Match match in matches)
                    {
                        string key = "${" + match.Groups["GeneratorName"]?.ToString() + "}";
                        // With returnNameIfNotFound true, an unknown key maps back to itself, so
                        // the token stays in the path unchanged.
                        string replacementValue = generatorContext.GetGeneratorValue(key, true);
                        instantiatedFilePath = instantiatedFilePath.Replace(key, replacementValue);
                    }
                }
                variable.InstantiatedFilePath = instantiatedFilePath;

                if (!string.IsNullOrEmpty(variable.LibraryFilePath))
                {
                    // The lookup is skipped when FilePath is set and already loaded; that FilePath
                    // is reused as is.
                    if (string.IsNullOrEmpty(variable.FilePath) || !variable.IsFileLoaded)
                    {
                        bool useServer = false;
                        GetLibraryDocumentResult result = LibraryUtil.GetLibraryDocument(null, variable.InstantiatedFilePath);
                        if (result.Found)
                        {
                            useServer = result.UseServer;
                            LibraryUtil.DownloadLibraryDocument(result.OpenSaveEntry);
                            variable.FilePath = result.OpenSaveEntry.LocalFullName;
                        }

                        // When FilePath was already set but not loaded and the lookup failed, the
                        // old FilePath stands and nothing is thrown.
                        if (string.IsNullOrEmpty(variable.FilePath))
                        {
                            string message = null;
                            // useServer stays false when nothing was found, so the not-found
                            // message appears only when the entry was found with UseServer true
                            // but its local name came back empty.
                            if (!useServer) { message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblIFileVariable_LibraryFilePath_NotConnected"), variable.LibraryFilePath); }
                            else { message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblIFileVariable_LibraryFilePath_NotFound"), variable.LibraryFilePath); }
                            ErrorUtil.LogError(message);
                            throw new Exception(message);
                        }
                    }
                    // For library variables, callers see the local file path rather than the
                    // resolved library path.
                    variable.InstantiatedFilePath = variable.FilePath;
                }
            }
        }

        #endregion

    }

}

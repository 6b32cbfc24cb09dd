/*
 * Splits a workspace path under ROOT_PATH into the library path, the root name below it and, on
 * request, a final name. A path that does not fit leaves LibraryPath and RootName empty. In that
 * case Name is empty when includeName is true and null when it is false.
 */
using Almevan.Shared;

namespace Almevan.Server.Interface
{
    public class LibraryItemPath
    {
        private const string ROOT_PATH = "/default-domain/workspaces/";

        public LibraryItemPath(string path, bool includeName)
        {
            LibraryPath = string.Empty;
            RootName = string.Empty;
            Name = includeName ? string.Empty : null;

            if (!string.IsNullOrEmpty(path) && path.StartsWith(ROOT_PATH))
            {
                path = path.Replace(ROOT_PATH, string.Empty);
                var index = path.IndexOf("/");
                // Example: "/default-domain/workspaces/lib/docs/a/" gives LibraryPath ROOT_PATH +
                // "lib", then RootName "docs/a" without a name, or RootName "docs" and Name "a"
                // with one. The first segment needs at least two characters and something after
                // its slash.
                if (index > 1 && index + 1 < path.Length)
                {
                    LibraryPath = ROOT_PATH + path.Substring(0, index);
                    if (!includeName)
                    {
                        RootName = path.Substring(index + 1).TrimEnd('/');
                        return;
                    }

                    path = path.Substring(index + 1).TrimEnd('/');
                    index = path.LastIndexOf("/");
                    if (index > 1 && index + 1 < path.Length)
                    {
                        RootName = path.Substring(0, index);
                        Name = path.Substring(index + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Gets Library Path
        /// </summary>
        public string LibraryPath { get; private set; }

        /// <summary>
        /// Gets the nuxeo root name
        /// </summary>
        public string RootName { get; private set; }

        /// <summary>
        /// Gets the name
        /// </summary>
        public string Name { get; private set; }
    }
}

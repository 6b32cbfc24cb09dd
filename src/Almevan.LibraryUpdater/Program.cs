/*
 * Command-line entry point for the library updater. With no arguments, source and destination are
 * both the shared library folder under the common application-data directory. One argument sets
 * both, and a second argument overrides the destination; for example "in out" reads from in and
 * writes out/library.cxl.
 */
using System;
using System.IO;

namespace Almevan.LibraryUpdater
{
    public class Program
    {
        private const string APP_SETTINGS_LIBRARY_PATH_DEFAULT_VALUE = @"\Caristix\Common\Library\";

        public static void Main(string[] args)
        {
            // The constant is written with backslashes, which are swapped for the platform
            // separator.
            string pathSource = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + APP_SETTINGS_LIBRARY_PATH_DEFAULT_VALUE.Replace('\\', Path.DirectorySeparatorChar);
            string pathDestination = pathSource;

            if (args != null && args.Length > 0)
            {
                pathSource = args[0];
                pathDestination = pathSource;

                if (args.Length > 1)
                {
                    pathDestination = args[1];
                }
            }

            if (!(String.IsNullOrEmpty(pathSource) || String.IsNullOrEmpty(pathDestination)))
            {
                LibraryUtil.UpdateLibrary(pathSource, pathDestination);
            }
        }
    }
}

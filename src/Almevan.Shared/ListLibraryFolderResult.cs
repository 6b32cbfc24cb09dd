using System.ServiceModel;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Contains a list library folder result values
    /// </summary>
    public class ListLibraryFolderResult
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ListLibraryFolderResult()
        {
        }

        /// <summary>
        /// Create listing library folder result based on given parameters
        /// </summary>
        /// <param name="directoryListing"></param>
        /// <param name="useServer"></param>
        public ListLibraryFolderResult(DirectoryListingVariableListResult directoryListing, bool useServer)
        {
            this.DirectoryListing = directoryListing;
            this.UseServer = useServer;
        }

        public DirectoryListingVariableListResult DirectoryListing { get; set; }

        public bool UseServer { get; set; }


        public bool Found
        {
            get
            {
                return this.DirectoryListing != null;
            }
        }
    }
}

/*
 * Event data carrying a ServerCommitModel that is supplied at construction or assigned later; the
 * parameterless constructor leaves it null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class ServerCommitEventArgs : System.EventArgs
    {

        public ServerCommitEventArgs()
        {
        }

        /// <summary>
        /// The explicit base() call matches what the compiler would insert, since EventArgs has
        /// only a parameterless constructor.
        /// </summary>
        public ServerCommitEventArgs(ServerCommitModel serverCommit)
            : base()
        {
            ServerCommit = serverCommit;
        }

        public ServerCommitModel ServerCommit { get; set; }

    }
#pragma warning restore 1591
}

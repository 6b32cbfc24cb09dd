/*
 * Event data carrying a ServerLoginModel that can be set either through the constructor or through
 * the public setter; it is null until one of them assigns it.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class ServerLoginEventArgs : System.EventArgs
    {
        public ServerLoginEventArgs()
        {
        }

        public ServerLoginEventArgs(ServerLoginModel serverLogin)
            : base()
        {
            ServerLogin = serverLogin;
        }

        public ServerLoginModel ServerLogin { get; set; }
    }
#pragma warning restore 1591
}

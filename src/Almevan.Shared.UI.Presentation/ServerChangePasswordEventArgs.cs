/*
 * Event data for a password change: old and new password strings plus a success flag. The
 * passwords can only be set through the three-argument constructor, while Succeeded also has a
 * public setter, so a handler can change it after receiving the object.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class ServerChangePasswordEventArgs : System.EventArgs
    {
        public ServerChangePasswordEventArgs()
        {
        }
        
        public ServerChangePasswordEventArgs(string oldPassword, string newPassword, bool succeeded) 
            :this()
        {
            OldPassword = oldPassword;
            NewPassword= newPassword;
            Succeeded = succeeded;

        }

        /// <summary>
        /// Leaves both password properties null and records only the outcome.
        /// </summary>
        public ServerChangePasswordEventArgs(bool succeeded)
        {
            Succeeded = succeeded;
        }

        public string OldPassword { get;private set; }

        public string NewPassword { get; private set; } 

        public bool Succeeded { get; set; }
    }
#pragma warning restore 1591
}

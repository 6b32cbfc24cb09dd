/*
 * Event data carrying a UserEntryModel, given at construction or assigned later; the parameterless
 * form leaves it null.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class ServerUserAccountEventArgs : EventArgs
    {
        #region Constructors

        public ServerUserAccountEventArgs()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, which sets nothing, then stores the entry.
        /// </summary>
        public ServerUserAccountEventArgs(UserEntryModel userEntry)
            : this()
        {
            UserEntry = userEntry;
        }

        #endregion

        #region Properties
        public UserEntryModel UserEntry { get; set; }
        #endregion
    }
}

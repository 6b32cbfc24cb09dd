using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Answers what the adapter asks of the user while the program runs (hooked by
    /// <see cref="Almevan.Shared.UI.Util.ApplicationInitializer"/>, removed by Program at the end).
    /// </summary>
    public static class ApplicationInteractionHandler
    {
        #region Methods

        /// <summary>
        /// The adapter needs the server password: show the server login; cancelled unless the user logged in.
        /// </summary>
        public static void ServerLogin_Needed(object sender, ServerLoginNeededEventArgs e)
        {
            Adapter adapter = sender as Adapter ?? Adapter.Instance;
            e.Cancelled = NavigationManager.Instance.ShowServerLogin(adapter) != DialogResult.OK;
        }

        /// <summary>
        /// An error is to be reported (ErrorUtil.SendErrorToServer): the adapter sends it to the utility service.
        /// </summary>
        public static void ReportError_Needed(object sender, ReportErrorEventArgs e)
        {
            Adapter.Instance.ReportError(e.ReportErrorEntry);
        }

        #endregion
    }
}

/*
 * Reads the startup arguments (application code, version, optional force flag), asks the server
 * adapter which update entries exist, and picks the updater form to run. An entry whose code
 * matches the application wins. Any other entries count as connector updates and are offered only
 * when no application entry exists. The last application version offered is kept in Context so
 * that an unforced check does not offer it again. A forced check shows a wait icon and error
 * messages, and opens the form even when nothing is available.
 */
using Almevan.ApplicationUpdater.Resources;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.ApplicationUpdater
{
    public class Updater
    {
        #region Methods

        /// <summary>
        /// Checks if there are updates available.
        /// </summary>
        public static void CheckForUpdate()
        {
            var startupArgs = Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs;

            // Checks if it has sufficient information.
            if (startupArgs != null && startupArgs.Length > 1)
            {
                var applicationCode = startupArgs[0];
                var applicationVersion = startupArgs[1];
                var lastCheckForUpdateVersion = Context.Instance.LastCheckForUpdateVersion;
                // A missing third argument leaves the check unforced, so failures stay silent
                // apart from logging.
                var forceCheck = (startupArgs.Length > 2) ? FormatUtil.TryParseBool(startupArgs[2]) : false;

                if (!string.IsNullOrEmpty(applicationCode) && !string.IsNullOrEmpty(applicationVersion))
                {
                    // Gets the available updates from the server.
                    var waitMessage = ResourceUtil.GetResource(Resource.ResourceManager, "msgApplicationUpdater_CheckForUpdates");

                    if (forceCheck)
                        WaitUtil.ShowWaitIcon(waitMessage, false);

                    List<CheckForUpdateEntry> entriesAvailable = null;

                    try {
                        entriesAvailable = Adapter.Instance.CheckForUpdate(applicationVersion);
                    }
                    catch (ServerAdapterException e) {
                        ErrorUtil.LogError(e);
                        // The icon is hidden before any message box so it does not linger behind
                        // the error; unforced checks end here with only the log entry.
                        WaitUtil.HideWaitIcon();

                        if (forceCheck) {
                            var title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCheckForUpdateError");
                            var message = ResourceUtil.GetResource(Resource.ResourceManager, "lblCheckForUpdateError");

                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.Error, title, message, e));
                        }

                        return;
                    }

                    // Only the first entry with a matching code is taken. When none matches,
                    // updateForApplication is null and every entry passes the filter below as a
                    // connector.
                    var updateForApplication = entriesAvailable.FirstOrDefault(p => p.ApplicationCode == applicationCode);
                    var connectorsAvailable = entriesAvailable.Where(p => p != updateForApplication).ToList();
                    WaitUtil.HideWaitIcon();

                    if (updateForApplication != null) {
                        // Example: stored 2.1 and server offering 2.1 skips the form unless
                        // forced; offering 2.2 shows it.
                        if (forceCheck || lastCheckForUpdateVersion != updateForApplication.Version) {
                            // There is a new version of the application. Shows the updater main form.
                            Application.Run(new Main(applicationVersion, updateForApplication));
                            // Application.Run blocks until the form closes, so the version is
                            // recorded only after it has been shown.
                            Context.Instance.LastCheckForUpdateVersion = updateForApplication.Version;
                        }
                    }
                    else {
                        // If building ConnectorUpdate objects or running the form throws, the
                        // error is logged and reported, and control falls through to the
                        // forced-check form below.
                        try {
                            // If there is an update of a connector. Shows the updater main form.
                            if (connectorsAvailable.Count > 0) {
                                List<ConnectorUpdate> connectorsUpdate = connectorsAvailable.Select(p => new ConnectorUpdate(p)).ToList();
                                Application.Run(new Main(connectorsUpdate));
                                // Returning here keeps the no-update form from opening after the
                                // connector form closes.
                                return;
                            }
                        }
                        catch (Exception e) {
                            ErrorUtil.LogError(e);
                            ErrorUtil.SendErrorToServer(e);
                        }

                        // There is no new version of the application or connectors. Shows the updater main form if forceCheck (ie. the user click Check for updates in the Help menu)
                        if (forceCheck) {
                            Application.Run(new Main(applicationVersion));
                        }
                    }
                }
            }
        }

        #endregion

    }

}

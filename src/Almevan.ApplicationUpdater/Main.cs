/*
 * Lists available updates, either for the running application or for connectors, and lets the user
 * download the enabled ones one after another with a WebClient, then run them. A ten-second timer
 * restarted by every progress event cancels a download that goes silent. Each completion, failed
 * or not, comes back through DownloadFileCompleted, which starts the next file, restores the list
 * after an error, or switches the form to install mode once all files are in. Install then starts
 * each downloaded file in order and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.ApplicationUpdater
{
    public partial class Main : BaseForm
    {
        /// <summary>
        /// _webClient is created by each Download click and reused for every file of that run;
        /// _timer is the inactivity watchdog.
        /// </summary>
        private WebClient _webClient;
        private Timer _timer;

        /// <summary>
        /// _updateEntries holds every entry shown in the list and _entriesToUpdate the ones still
        /// enabled when Download was clicked. _currentUpdateIndex is the position in
        /// _entriesToUpdate that the download chain, the progress bar and the install loop share.
        /// </summary>
        private List<UpdateEntryModel> _updateEntries;
        private List<UpdateEntryModel> _entriesToUpdate;
        private int _currentUpdateIndex;

        #region Constructors

        /// <summary>
        /// Passing no update entry makes the form only report that the application is up to date.
        /// </summary>
        public Main(string currentVersion) : this(currentVersion, null)
        {

        }

        public Main(string currentVersion, CheckForUpdateEntry updateForApplication)
        {
            InitializeComponent();
            InitializeTimer();
            CheckForUpdate(currentVersion, updateForApplication);
        }

        public Main(List<ConnectorUpdate> connectorUpdates)
        {
            InitializeComponent();
            InitializeTimer();
            CheckForConnectorUpdate(connectorUpdates);
        }

        #endregion

        /// <summary>
        /// Fires after ten seconds without progress. Cancelling makes DownloadFileCompleted report
        /// the download as cancelled, which shows the error and restores the list.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_timer != null)
                {
                    _timer.Stop();
                }

                if (_webClient != null)
                {
                    _webClient.CancelAsync();
                }
            }
            catch
            {
            }
        }

        private void InitializeTimer()
        {
            // 10000 ms. Because each progress event restarts it, it measures silence rather than
            // total download time.
            _timer = new Timer { Interval = 10000 };
            _timer.Tick += Timer_Tick;
        }

        private void CheckForUpdate(string currentVersion, CheckForUpdateEntry updateForApplication)
        {
            try
            {
                Height = 160;

                // In this case and the no-URL case nothing is displayed, so _updateEntries stays
                // null and a later Download click finds nothing and shows a warning.
                if (updateForApplication == null)
                {
                    lblDescription1.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblApplicationUpToDate"), Almevan.Shared.ApplicationContext.Instance.ApplicationDisplayName, currentVersion);
                    lblDescription2.Text = string.Empty;
                }
                else if (string.IsNullOrEmpty(updateForApplication.Url))
                {
                    lblDescription1.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableNoUrl"), currentVersion, updateForApplication.Version);
                    lblDescription2.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableLastUpdateContactSupport");
                }
                else
                {
                    // Only with a URL is a single entry built from the current version and the
                    // update, so Download has something to fetch.
                    lblDescription1.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableUrl"));
                    lblDescription2.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableLastUpdateDownload");
                    DisplayData(new List<UpdateEntryModel>() { new UpdateEntryModel(currentVersion, updateForApplication) });
                }
            }
            catch (Exception exc)
            {
                // On failure the wait icon is hidden before the error is logged and shown.
                HideWaitIcon();
                ErrorUtil.LogError(exc);
                var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlCheckForUpdateError");
                var errorMessage = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblCheckForUpdateError");
                ShowError(new ErrorMessage(ErrorType.Normal, errorTitle, errorMessage, exc));
            }
        }

        private void CheckForConnectorUpdate(List<ConnectorUpdate> connectorUpdates)
        {
            try
            {
                var entries = new List<UpdateEntryModel>();

                foreach (var connectorUpdate in connectorUpdates)
                {
                    // Connectors with no available update, or with no connector version in it, are
                    // left out. A null list throws and ends in the error message below.
                    if (connectorUpdate.AvailableUpdate != null &&
                        connectorUpdate.AvailableUpdate.ConnectorVersion != null)
                    {
                        entries.Add(new UpdateEntryModel(connectorUpdate));
                    }
                }
                // An empty result still goes to DisplayData, which leaves an empty list with
                // Download enabled.
                DisplayData(entries);

                lblDescription1.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableUrl");
                lblDescription2.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblNewerApplicationVersionAvailableLastUpdateDownload");
            }
            catch (Exception exc)
            {
                HideWaitIcon();
                ErrorUtil.LogError(exc);
                var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlCheckForUpdateError");
                var errorMessage = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblCheckForUpdateError");
                ShowError(new ErrorMessage(ErrorType.Normal, errorTitle, errorMessage, exc));
            }
        }

        private void DisplayData(List<UpdateEntryModel> entries)
        {
            // Also called to restore the form after a failed download, so it resets everything
            // that downloading changed.
            _updateEntries = entries;
            flpEntries.Controls.Clear();
            flpEntries.Enabled = true;
            // Height restarts at 160 and grows by each entry control's height, so two entries 50
            // pixels tall give 260.
            Height = 160;

            for (var i = 0; i < _updateEntries.Count; i++)
            {
                var updateEntry = _updateEntries[i];
                var updateEntryControl = new UpdateEntryControl()
                {
                    UpdateEntry = updateEntry,
                    Dock = DockStyle.Top
                };
                Height += updateEntryControl.Height;
                flpEntries.Controls.Add(updateEntryControl);
                // The last entry hides its bottom separator line.
                if (i + 1 == _updateEntries.Count)
                {
                    updateEntryControl.BottomLineVisible = false;
                }
            }

            btnDownload.Enabled = true;
            prgProgress.Visible = false;

            // Setting TopMost on and then off raises the window above others without leaving it
            // always on top.
            TopMost = true;
            TopMost = false;
            BringToFront();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // Only entries still Enabled are downloaded; a null list counts as none and leads
                // to the warning below.
                _entriesToUpdate = (_updateEntries != null) ? _updateEntries.Where(p => p.Enabled == true).ToList() : new List<UpdateEntryModel>();

                if (_entriesToUpdate != null && _entriesToUpdate.Count > 0)
                {
                    btnDownload.Enabled = false;
                    prgProgress.Visible = true;
                    flpEntries.Enabled = false;

                    // The counter labels appear only when there is more than one file to fetch.
                    if (_entriesToUpdate.Count > 1)
                    {
                        lblCurrentUpdateIndice.Visible = true;
                        lblCount.Visible = true;
                        lblCount.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblDisplayDataUpdateCount"), _entriesToUpdate.Count);
                    }

                    // A new WebClient is created on each click with both handlers attached. The
                    // completion handler reuses it for the following files.
                    _webClient = new WebClient();
                    _webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    _webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;

                    // Start first download
                    _currentUpdateIndex = 0;
                    lblCurrentUpdateIndice.Text = "" + (_currentUpdateIndex + 1);
                    lblDescription1.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager,"lblDownloadLastUpdate");
                    lblDescription2.Text = string.Empty;

                    // The file name comes from the URL's path: a URL ending in /setup.exe is saved
                    // as setup.exe in a subfolder of the temp folder, which is created first if
                    // needed.
                    var uri = new Uri(_entriesToUpdate[_currentUpdateIndex].UpdateUrl);
                    var fileInfo = new FileInfo(uri.LocalPath);
                    _entriesToUpdate[_currentUpdateIndex].DownloadPath = Path.Combine(Path.GetTempPath(), "Almevan Application Updater", fileInfo.Name);
                    Directory.CreateDirectory(Path.GetDirectoryName(_entriesToUpdate[_currentUpdateIndex].DownloadPath));

                    _webClient.DownloadFileAsync(uri, _entriesToUpdate[_currentUpdateIndex].DownloadPath);
                    // The watchdog starts with the download, so a connection that sends nothing is
                    // cancelled after ten seconds.
                    _timer.Start();
                }
                else
                {
                    var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlMainbtnDownload_NoUpdateSelected");
                    var errorMessage = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMainbtnDownload_NoUpdateSelected");
                    ShowWarning(new WarningMessage(errorTitle, errorMessage));
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
                var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlMainbtnDownload_ClickError");
                var errorMessage = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMainbtnDownload_ClickError");
                ShowError(new ErrorMessage(ErrorType.Normal, errorTitle, errorMessage, exc));
                // After an error the Download button is enabled again and the progress bar hidden,
                // so the user can retry.
                btnDownload.Enabled = true;
                prgProgress.Visible = false;
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens unless a download run has chosen entries.
                if (_entriesToUpdate != null && _entriesToUpdate.Count > 0)
                {
                    if (_entriesToUpdate.Count > 1)
                    {
                        lblCurrentUpdateIndice.Visible = true;
                        lblCount.Visible = true;
                    }

                    _currentUpdateIndex = 0;
                    foreach (UpdateEntryModel entryToUpdate in _entriesToUpdate)
                    {
                        lblCurrentUpdateIndice.Text = "" + (_currentUpdateIndex + 1);
                        // A missing file is skipped, but the index still advances so the counter
                        // stays in step.
                        if (File.Exists(entryToUpdate.DownloadPath))
                        {
                            var process = System.Diagnostics.Process.Start(entryToUpdate.DownloadPath);
                            // Every installer except the last is waited for, so two installers
                            // never run at the same time.
                            if (_currentUpdateIndex + 1 < _entriesToUpdate.Count)
                            {
                                // If we have more to install, we wait until this install is done
                                process.WaitForExit();
                            }
                        }
                        _currentUpdateIndex++;
                    }
                    // The form closes right after starting the last installer, without waiting for
                    // it to finish.
                    Close();
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
                var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlMainbtnInstall_ClickError");
                var errorMessage = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMainbtnInstall_ClickError");
                ShowError(new ErrorMessage(ErrorType.Normal, errorTitle, errorMessage, exc));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_webClient != null)
                {
                    _webClient.CancelAsync();
                }

                if (_timer != null)
                {
                    _timer.Stop();
                }
            }
            catch
            {
            }

            // The form closes even when cancelling or stopping the timer throws.
            Close();
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // Stopping and restarting the timer resets the ten-second countdown.
                _timer.Stop();
                _timer.Start();

                // The bar is split into equal sections of 1000 divided by the number of files.
                // With three files each section is 333, so halfway through the second file the
                // value is 333 + 166 = 499. Any exception while setting it, such as a value
                // outside the bar's range, is ignored.
                var progressSectionValue = 1000 / _entriesToUpdate.Count;
                var progressBaseValue = (_currentUpdateIndex * progressSectionValue);
                prgProgress.Value = progressBaseValue + (int)(((e.BytesReceived / 1000.00) / (e.TotalBytesToReceive / 1000.00)) * progressSectionValue);
            }
            catch
            {
            }
        }

        private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Stopped first so the watchdog cannot cancel while this handler decides what comes
            // next.
            _timer.Stop();

            // A cancel from the watchdog or from the Cancel button also arrives here, as
            // Cancelled.
            if (e.Cancelled || e.Error != null)
            {
                ErrorUtil.LogError(e.Error);
                // The message names the URL of the file that failed, or a fixed fallback when the
                // index is past the end of the list.
                var url = (_entriesToUpdate != null && _entriesToUpdate.Count > _currentUpdateIndex) ? _entriesToUpdate[_currentUpdateIndex].UpdateUrl : "http://www.updates.example";
                var errorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlMainWebClient_DownloadFileCompletedError");
                var errorMessage = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMainWebClient_DownloadFileCompletedError"), new object[] { url });
                ShowError(new ErrorMessage(ErrorType.Normal, errorTitle, errorMessage, e.Error));
                // DisplayData turns the Download button back on and hides the progress bar, so the
                // user can try again.
                DisplayData(_updateEntries); // Restore in normal state
            }
            else
            {
                // Success moves to the next selected file while any remain.
                _currentUpdateIndex++;
                if (_entriesToUpdate.Count > _currentUpdateIndex)
                {
                    lblCurrentUpdateIndice.Text = "" + (_currentUpdateIndex + 1);
                    var uri = new Uri(_entriesToUpdate[_currentUpdateIndex].UpdateUrl);
                    var fileInfo = new FileInfo(uri.LocalPath);
                    // Later files are saved under the temp path using the file name from their
                    // URL.
                    _entriesToUpdate[_currentUpdateIndex].DownloadPath = string.Format("{0}{1}", Path.GetTempPath(), fileInfo.Name);
                     _webClient.DownloadFileAsync(uri, _entriesToUpdate[_currentUpdateIndex].DownloadPath);
                    _timer.Start();
                }
                else
                {
                    // All files are in. The form switches to install mode, and Enter now activates
                    // Install.
                    lblDescription1.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblInstallLastUpdateReady");
                    lblDescription2.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblClickInstall");
                    btnDownload.Visible = false;
                    btnInstall.Visible = true;
                    AcceptButton = btnInstall;

                    lblCurrentUpdateIndice.Visible = false;
                    lblCount.Visible = false;
                    prgProgress.Visible = false;
                }
            }
        }
    }
}

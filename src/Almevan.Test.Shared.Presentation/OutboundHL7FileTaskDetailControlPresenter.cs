/*
 * Connects an outbound HL7 file task detail view to a parent presenter and to the dialogs and
 * editors that view can open. RegisterView subscribes the handlers to the view's events and seeds
 * the view's connection list, and UnregisterView removes the same subscriptions. DisplayData puts
 * a model into the view, and every handler then reads and changes that model through the view
 * rather than keeping its own copy. Property changes in the view are passed on as
 * OutboundHL7FileTaskDetail_DataChanged, which carries the view's current model. Each handler uses
 * _view, so RegisterView must succeed before DisplayData or any view event.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Represents the presenter of a outbound HL7 task detail control.
    /// </summary>
    public class OutboundHL7FileTaskDetailControlPresenter : PresenterBase
    {
        /// <summary>
        /// OutboundHL7TaskDetail data change.
        /// </summary>
        public event EventHandler<OutboundHL7FileTaskDetailDataChangedEventArgs> OutboundHL7FileTaskDetail_DataChanged;

        #region Members

        #region Variables

        // Private members

        /// <summary>
        /// View itself.
        /// </summary>
        private IOutboundHL7FileTaskDetailControlView _view;

        /// <summary>
        /// Resource manager.
        /// </summary>
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods
        /// <summary>
        /// Register the view.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="resourceManager">Resource manager.</param>

        public void RegisterView(IOutboundHL7FileTaskDetailControlView view, ResourceManager resourceManager)
        {
            // Errors during registration go to ManageException instead of reaching the caller.
            try
            {
                base.RegisterView(view, resourceManager);

                // The fields are set and the handlers subscribed only when the base registration
                // succeeds. If it fails, _view stays null, and a later DisplayData fails inside
                // its own try and goes to ManageException.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Any property change in the view's model becomes a data-changed notification
                    // for the parent presenter.
                    _view.OutboundHL7FileTaskDetail_PropertyChanged += View_OutboundHL7FileTaskDetail_PropertyChanged;

                    _view.EditNetworkConnections_Clicked += View_EditNetworkConnections_Clicked;
                    _view.BrowseLogsFilePath_Clicked += View_BrowseLogsFilePath_Clicked;
                    _view.Browse_Clicked += View_Browse_Clicked;
                    _view.EditFile_Clicked += View_EditFile_Clicked;

                    // The starting list comes from the shared common settings.
                    // NetworkConnectionEditorPresenter_Closed replaces it when the editor returns
                    // a new list.
                    _view.NetworkConnections = Almevan.Shared.ApplicationContext.Instance.CommonSettings.NetworkConnections;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregister the view.
        /// </summary>
        public void UnregisterView()
        {
            // The empty catch below discards any error raised while detaching.
            try
            {
                // _view is null when no registration succeeded. The fields are never cleared, so a
                // second call only repeats the removals, and removing a handler that is not
                // attached does nothing.
                if (_view != null)
                {
                    _view.OutboundHL7FileTaskDetail_PropertyChanged -= View_OutboundHL7FileTaskDetail_PropertyChanged;

                    _view.EditNetworkConnections_Clicked -= View_EditNetworkConnections_Clicked;
                    _view.BrowseLogsFilePath_Clicked -= View_BrowseLogsFilePath_Clicked;
                    _view.Browse_Clicked -= View_Browse_Clicked;
                    _view.EditFile_Clicked -= View_EditFile_Clicked;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Display data.
        /// </summary>
        /// <param name="data">Outbound task detail model.</param>
        public void DisplayData(OutboundHL7FileTaskDetailModel data)
        {
            try
            {
                // The view keeps this model, and the browse and editor handlers write their
                // results into it.
                _view.OutboundHL7FileTaskDetail = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region Private methods
        // View event handlers
        /// <summary>
        /// Notify the parent presenter that our data has changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>

        private void View_OutboundHL7FileTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            try
            {
                // notify the data change to the parent presenter
                OutboundHL7FileTaskDetailDataChangedEventArgs eventArgs =
                    new OutboundHL7FileTaskDetailDataChangedEventArgs(_view.OutboundHL7FileTaskDetail);

                // The view's sender is forwarded rather than this presenter. The arguments hold
                // the whole current model whichever property changed, because the incoming
                // PropertyChangedEventArgs is not examined.
                OnOutboundHL7FileTaskDetail_DataChanged(sender, eventArgs);
            }
            catch (Exception ex)
            {
                // This uses the ManageException overload without an ErrorType, unlike the other
                // handlers.
                ManageException(ex);
            }
        }

        /// <summary>
        /// Called when user click on edit network connections.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void View_EditNetworkConnections_Clicked(object sender, EventArgs args)
        {
            try
            {
                // The current connection id is passed so the editor can start from it. The result
                // comes back through the Closed event rather than a return value.
                var presenter = _view.ShowNetworkConnectionEditor(_view.OutboundHL7FileTaskDetail.SelectedConnection);

                // NetworkConnectionEditorPresenter_Closed removes this subscription again, so each
                // editor instance reports back once.
                presenter.Closed += NetworkConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// View_BrowseLogsFilePath_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7FileTaskDetailControlBrowseLogsFilePathFile");
                // The dialog's package type follows UseXmlFormat. For an outbound HL7 named ADT
                // with XML format, the default entry is "ADT." followed by the default XML
                // extension.
                DocumentPackageType documentType = _view.OutboundHL7FileTaskDetail.UseXmlFormat ? DocumentPackageType.Xml : DocumentPackageType.Text;
                string defaultEntry = $"{_view.OutboundHL7FileTaskDetail.OutboundHL7.Name}.{DocumentPackageTypeUtil.GetDefaultExtension(documentType)}";
                var result = _view.ShowLocalSaveDialog(title, documentType, defaultEntry);

                // A null result or null SaveEntry is treated as a cancelled dialog, and the
                // existing LogsFilePath stays as it was.
                if (result != null && result.SaveEntry != null)
                {
                    _view.OutboundHL7FileTaskDetail.LogsFilePath = result.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// View_Browse_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A read-only model ignores the click, so no dialog opens.
                if (!_view.OutboundHL7FileTaskDetail.IsReadOnly)
                {
                    string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7FileTaskDetailControl_BrowseFile");
                    // Text files can always be chosen. XML files are offered only when the XML
                    // module is enabled.
                    var supportedPackageTypes = new System.Collections.Generic.HashSet<DocumentPackageType>() { DocumentPackageType.Text };

                    if (Almevan.Shared.ApplicationContext.Instance.IsModuleEnabled_Xml)
                    {
                        supportedPackageTypes.Add(DocumentPackageType.Xml);
                    }

                    var result = _view.ShowOpenDialog(title, supportedPackageTypes, OpenDialogType.File);

                    if (result != null && result.OpenEntry != null)
                    {
                        // Both the local and the library name are passed, and SetFilePath decides
                        // how the model stores them.
                        _view.OutboundHL7FileTaskDetail.SetFilePath(result.LocalFullName, result.LibraryFullName);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// View_EditFile_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void View_EditFile_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!_view.OutboundHL7FileTaskDetail.IsReadOnly)
                {
                    OpenSaveEntry openEntry = null;

                    // A library path is used first, then the local file path. When both are empty,
                    // openEntry stays null and no editor opens.
                    if (!string.IsNullOrEmpty(_view.OutboundHL7FileTaskDetail.LibraryFilePath))
                    {
                        // The loading icon covers the synchronous fetch and download of the
                        // library document, which happen before any editor is shown.
                        _view.ShowLoadingIcon();
                        var libraryDocument = Almevan.ServerAdapter.DocumentLibraryUtil.GetLibraryDocument(_view.OutboundHL7FileTaskDetail.LibraryFilePath);

                        openEntry = new OpenSaveEntry(null, new LibraryFileInfo(libraryDocument));
                        Almevan.Shared.Util.LibraryUtil.DownloadLibraryDocument(openEntry);
                        _view.HideLoadingIcon();
                    }
                    else if (!string.IsNullOrEmpty(_view.OutboundHL7FileTaskDetail.FilePath))
                    {
                        openEntry = new OpenSaveEntry(_view.OutboundHL7FileTaskDetail.FilePath);
                    }

                    if (openEntry != null)
                    {
                        // The entry's package type picks the editor: the XML message editor for
                        // XML, otherwise the HL7 message editor.
                        if (openEntry.DocumentPackageType == DocumentPackageType.Xml)
                        {
                            // The generator names are null when the model has no scenario suite.
                            var generatorNames = _view.OutboundHL7FileTaskDetail.ScenarioSuite != null ?
                                _view.OutboundHL7FileTaskDetail.ScenarioSuite.Generators.Select(entry => entry.Name).ToList() :
                                null;

                            var presenter = _view.ShowXMLMessageEditor();

                            presenter.OpenFile(openEntry, generatorNames);
                        }
                        else
                        {
                            // The reference specification id is used only when the shared context
                            // enables it. Otherwise an empty string is passed.
                            var referenceId = Almevan.Shared.HL7.UI.Presentation.Context.Instance.UseReferenceSpecification ?
                                              Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId :
                                              string.Empty;

                            // The null-conditional access passes null generators when there is no
                            // scenario suite, matching the XML branch above.
                            var model = new Almevan.Shared.HL7.UI.Presentation.HL7MessageEditorModel(string.Empty, openEntry, referenceId, _view.OutboundHL7FileTaskDetail.ScenarioSuite?.Generators, false);

                            _view.ShowHL7MessageEditor(model);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// The network list returned from the network connection editor.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void NetworkConnectionEditorPresenter_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                // The subscription is removed only when the sender really is a
                // NetworkConnectionEditorPresenter.
                var presenter = sender as NetworkConnectionEditorPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= NetworkConnectionEditorPresenter_Closed;
                }

                // A null list keeps the current connections in the view.
                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // With no current selection, the returned connection is adopted silently. With a
                // different existing selection, the user is asked first. With the same id, nothing
                // changes.
                if (e.SelectedConnection != null)
                {
                    if (string.IsNullOrEmpty(_view.OutboundHL7FileTaskDetail.SelectedConnection))
                    {
                        // Choosing an explicit connection turns off the default connection, and
                        // this happens before the id is stored.
                        _view.OutboundHL7FileTaskDetail.UseDefaultConnection = false;
                        _view.OutboundHL7FileTaskDetail.SelectedConnection = e.SelectedConnection.Id;
                    }
                    else
                    {
                        if (_view.OutboundHL7FileTaskDetail.SelectedConnection != e.SelectedConnection.Id)
                        {
                            string message = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                            string question = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");

                            // Only a Yes answer replaces the existing selection. No keeps both the
                            // old id and the UseDefaultConnection setting.
                            if (_view.ShowQuestion(new QuestionMessage(message, question, MessageBoxButton.YesNo)) == DialogResult.Yes)
                            {
                                _view.OutboundHL7FileTaskDetail.UseDefaultConnection = false;
                                _view.OutboundHL7FileTaskDetail.SelectedConnection = e.SelectedConnection.Id;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        /// <summary>
        /// Send data change event to a parent observer, if it exsists.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        protected void OnOutboundHL7FileTaskDetail_DataChanged(object sender, OutboundHL7FileTaskDetailDataChangedEventArgs e)
        {
            // The null check skips raising the event when the parent has not subscribed.
            if (OutboundHL7FileTaskDetail_DataChanged != null)
            {
                OutboundHL7FileTaskDetail_DataChanged(sender, e);
            }
        }
        #endregion

        #endregion
    }
}

/*
 * Drives the options window: it loads the application settings into the view, reacts to the view's
 * buttons and child editors, and on quit decides whether to store the edited settings back into
 * the application context. RegisterView wires every view event and both reference-specification
 * presenters, then loads the settings. The child presenters must exist before LoadConfigFile runs,
 * because it hands them their data. Edits stay in the view's ConfigModel until View_Quit_Clicked
 * converts it and assigns ApplicationContext.Instance.AppSettings. The Closed event tells the
 * caller whether that save happened. Database and network connection editors are opened on demand
 * and report back through their own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Json;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;
using HL7Model = Almevan.Shared.HL7.UI.Presentation;
using XmlModel = Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
	/// <summary>
	/// Provide methods to control option view.
	/// </summary>
    public class OptionPresenter : PresenterBase
    {
        /// <summary>
        /// Assigned only when RegisterView receives a non-null view; every handler reads it.
        /// </summary>
        private IOptionView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The HL7 and XML presenters share one handler, which only marks the configuration dirty.
        /// </summary>
        private ReferenceSpecificationConfigurationControlPresenter _hl7ReferenceSpecificationConfigurationPresenter;
        private ReferenceSpecificationConfigurationControlPresenter _xmlReferenceSpecificationConfigurationPresenter;

        /// <summary>
        /// Occurs when the option window is closed.
        /// </summary>
        public event EventHandler<OptionClosedEventArgs> Closed;

        #region Public Methods
        /// <summary>
        /// Set event handler for option view delegate.
        /// </summary>
        /// <param name="view">Option view</param>
        /// <param name="resourceManager">Ressource manager</param>
        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                // Base registration runs even for a null view; the rest of the wiring and the
                // loading are skipped in that case.
                base.RegisterView(view, resourceManager);

                if (view != null)
                {
                    _view = view;

                    _resourceManager = resourceManager;

                    _view.Config_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_Config_PropertyChanged);
                    _view.Quit_Clicked += new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);
                    _view.LogExecutionPathBrowse_Clicked += new EventHandler<EventArgs>(View_LogExecutionPathBrowse_Clicked);
                    _view.OpenDatabaseConnectionEditor_Clicked += new EventHandler<EventArgs>(View_OpenDatabaseConnectionEditor_Clicked);
                    _view.ResetHiddenTips_Clicked += new EventHandler<EventArgs>(View_ResetHiddenTips_Clicked);
                    _view.EditNetworkConnections_Clicked += new EventHandler<ObjectEventArgs>(View_EditNetworkConnections_Clicked);

                    // Both presenters are created and subscribed before LoadConfigFile, which
                    // calls DisplayData on each of them.
                    _hl7ReferenceSpecificationConfigurationPresenter = _view.ShowHL7ReferenceSpecificationConfigurationControl();
                    _hl7ReferenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);

                    _xmlReferenceSpecificationConfigurationPresenter = _view.ShowXMLReferenceSpecificationConfigurationControl();
                    _xmlReferenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);

                    // The connection lists are read straight from CommonSettings; the
                    // configuration itself is built in LoadConfigFile.
                    LoadConfigFile();
                    _view.DatabaseConnections = ApplicationContext.Instance.CommonSettings.DatabaseConnections;
                    _view.NetworkConnections = ApplicationContext.Instance.CommonSettings.NetworkConnections;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the base class as user errors rather than thrown.
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Unset event handler for option view delegate.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing with a new delegate works because delegates for the same method and
                    // target compare equal, so each handler added in RegisterView is removed here.
                    _view.Config_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_Config_PropertyChanged);
                    _view.Quit_Clicked -= new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);
                    _view.LogExecutionPathBrowse_Clicked -= new EventHandler<EventArgs>(View_LogExecutionPathBrowse_Clicked);
                    _view.OpenDatabaseConnectionEditor_Clicked -= new EventHandler<EventArgs>(View_OpenDatabaseConnectionEditor_Clicked);
                    _view.ResetHiddenTips_Clicked -= new EventHandler<EventArgs>(View_ResetHiddenTips_Clicked);
                    _view.EditNetworkConnections_Clicked -= new EventHandler<ObjectEventArgs>(View_EditNetworkConnections_Clicked);
                }

                // The null checks let UnregisterView run after a registration that was skipped or
                // failed before these presenters were created.
                if (_hl7ReferenceSpecificationConfigurationPresenter != null)
                {
                    _hl7ReferenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);
                }

                if (_xmlReferenceSpecificationConfigurationPresenter != null)
                {
                    _xmlReferenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);
                }
            }
            catch
            {
            }   
        }
        #endregion

        /// <summary>
        /// Manage change to Config.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Manage click to the Quit button.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                // Stays false unless the settings are actually stored; it is the value reported by
                // the Closed event.
                bool isSaved = false;
                DialogResult result = e.DialogResult;

                // With no unsaved edits nothing is stored, whichever result the view gives; the
                // window just closes.
                if (_view.Config.IsDirty)
                {
                    // An Abort result becomes a question: Yes is treated as OK and saves, No
                    // closes without saving, and Cancel or any other answer leaves the window
                    // open.
                    if (result == DialogResult.Abort)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlOption_CloseWithoutSaving");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblOption_CloseWithoutSaving");

                        DialogResult questionResult = _view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNoCancel));
                        switch (questionResult)
                        {
                            case DialogResult.Yes:
                                result = DialogResult.OK;
                                break;
                            case DialogResult.No:
                                break;
                            case DialogResult.Cancel:
                            default:
                                // Returning here skips CloseOption and OnClosed, so the window
                                // stays open and no Closed event is raised.
                                return;
                        }
                    }

                    // Reached with OK either straight from the view or from a Yes answer above.
                    if (result == DialogResult.OK)
                    {
                        _view.ShowSavingIcon();

                        // Until this assignment, the edits exist only in the view's ConfigModel;
                        // GetObjectFromModel turns them into the AppSettings that the application
                        // context holds.
                        ApplicationContext.Instance.AppSettings = _view.Config.GetObjectFromModel();

                        _view.HideSavingIcon();

                        isSaved = true;
                    }
                }

                // The window is closed before Closed is raised, so listeners run after it has
                // closed.
                _view.CloseOption();
                OnClosed(new OptionClosedEventArgs(isSaved));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage click to the BrowseLogExecutionPath button.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_LogExecutionPathBrowse_Clicked(object sender, EventArgs e)
        {
            try
            {
                string description = ResourceUtil.GetResource(_resourceManager, "lblLogExecutionPathDialog");
                OpenDialogResult result = _view.ShowLocalSelectFolderDialog(description);

                // A null result or an empty folder name leaves the setting unchanged.
                if ((result != null) && (!String.IsNullOrEmpty(result.LocalFullName)))
                {
                    // The folder is stored in the form returned by FileUtil.GetRelativePath, not
                    // as the full name the dialog returned.
                    _view.Config.LogExecutionPath = FileUtil.GetRelativePath(result.LocalFullName);
                    // The browse field is refreshed explicitly after the property is set.
                    _view.UpdateBrowsableField();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage click to the OpenDatabaseConnectionEditor button.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_OpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor works on the connection list of a new CommonSettings built from the
                // current common settings, and gets the configured default name and the context's
                // read-only flag.
                DatabaseConnectionEditorModel dataModel = new DatabaseConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DatabaseConnections, _view.Config.DefaultDatabaseConnectionName, Context.Instance.IsReadOnly);
                DatabaseConnectionEditorPresenter _databaseConnectionEditorPresenter = _view.ShowDatabaseConnectionEditor(dataModel);
                // Edits come back to the options view only through this event, which replaces the
                // view's connection list.
                _databaseConnectionEditorPresenter.DatabaseConnectionEditor_DataChanged += new EventHandler<DatabaseConnectionEditorDataChangedEventArgs>(DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage click on ResetHiddenTips link.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_ResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The set is cleared in place and then assigned back, so the HiddenToolTips setter
                // runs after the change; clearing alone would not go through the setter.
                HashSet<ToolTipType> hiddenToolTips = _view.Config.HiddenToolTips;
                hiddenToolTips.Clear();
                _view.Config.HiddenToolTips = hiddenToolTips;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage click on EditNetworkConnections.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void View_EditNetworkConnections_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The event carries the task type as an object; any other object, or a task type
                // not listed below, opens no editor.
                if (e.Object is TestElementType)
                {
                    switch ((TestElementType)e.Object)
                    {
                        case TestElementType.OutboundHL7Task:
                            // Each task type opens the editor on its own default connection id and
                            // gets its own Closed handler, so the editor's result updates only the
                            // matching default.
                            NetworkConnectionEditorPresenter NetworkConnectionEditorPresenter = _view.ShowNetworkConnectionEditor(_view.Config.DefaultOutboundNetworkConnectionId);
                            NetworkConnectionEditorPresenter.Closed += new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_OutboundHL7_Closed);
                            break;

                        case TestElementType.InboundHL7Task:
                            NetworkConnectionEditorPresenter = _view.ShowNetworkConnectionEditor(_view.Config.DefaultInboundNetworkConnectionId);
                            NetworkConnectionEditorPresenter.Closed += new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_InboundHL7_Closed);
                            break;

                        case TestElementType.WebServiceTask:
                            NetworkConnectionEditorPresenter = _view.ShowNetworkConnectionEditor(_view.Config.DefaultWebServiceNetworkConnectionId);
                            NetworkConnectionEditorPresenter.Closed += new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_WebService_Closed);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        private void DatabaseConnectionEditorPresenter_DatabaseConnectionEditor_DataChanged(object sender, DatabaseConnectionEditorDataChangedEventArgs e)
        {
            try
            {
                // A null argument or null editor data leaves the view's connections unchanged.
                if (e != null && e.DatabaseConnectionEditorData != null)
                {
                    _view.DatabaseConnections = e.DatabaseConnectionEditorData.GetObjectFromModel();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage closed on NetworkConnectionEditorPresenter.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void NetworkConnectionEditorPresenter_InboundHL7_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                NetworkConnectionEditorPresenter networkConnectionEditorPresenter = sender as NetworkConnectionEditorPresenter;
                // The handler detaches itself from the presenter that raised the event, so each
                // editor reports to it at most once.
                if (networkConnectionEditorPresenter != null) networkConnectionEditorPresenter.Closed -= new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_InboundHL7_Closed);

                // A null list leaves the view's connections as they are; otherwise the editor's
                // list replaces them.
                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // Without a default, the selected connection becomes the default without asking.
                // When a different default exists, the user is asked and only Yes replaces it. The
                // same id changes nothing. For example, an empty default and a selection of A sets
                // A, while a default of A and a selection of B asks first.
                if (e.SelectedConnection != null)
                {
                    if (String.IsNullOrEmpty(_view.Config.DefaultInboundNetworkConnectionId))
                    {
                        _view.Config.DefaultInboundNetworkConnectionId = e.SelectedConnection.Id;
                    }
                    else if (_view.Config.DefaultInboundNetworkConnectionId != e.SelectedConnection.Id)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");

                        DialogResult result = _view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo));
                        if (result == DialogResult.Yes)
                        {
                            _view.Config.DefaultInboundNetworkConnectionId = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage closed on NetworkConnectionEditorPresenter.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void NetworkConnectionEditorPresenter_OutboundHL7_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                // Same flow as the inbound handler, applied to the default outbound connection.
                NetworkConnectionEditorPresenter networkConnectionEditorPresenter = sender as NetworkConnectionEditorPresenter;
                if (networkConnectionEditorPresenter != null) networkConnectionEditorPresenter.Closed -= new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_OutboundHL7_Closed);

                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // Same selection rule as for inbound: set silently when empty, ask before
                // replacing a different id.
                if (e.SelectedConnection != null)
                {
                    if (String.IsNullOrEmpty(_view.Config.DefaultOutboundNetworkConnectionId))
                    {
                        _view.Config.DefaultOutboundNetworkConnectionId = e.SelectedConnection.Id;
                    }
                    else if (_view.Config.DefaultOutboundNetworkConnectionId != e.SelectedConnection.Id)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");

                        DialogResult result = _view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo));
                        if (result == DialogResult.Yes)
                        {
                            _view.Config.DefaultOutboundNetworkConnectionId = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Manage closed on NetworkConnectionEditorPresenter.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void NetworkConnectionEditorPresenter_WebService_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                // Same flow as the inbound handler, applied to the default web service connection.
                NetworkConnectionEditorPresenter networkConnectionEditorPresenter = sender as NetworkConnectionEditorPresenter;
                if (networkConnectionEditorPresenter != null) networkConnectionEditorPresenter.Closed -= new EventHandler<NetworkConnectionEditorClosedEventArgs>(NetworkConnectionEditorPresenter_WebService_Closed);

                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // Same selection rule: set silently when empty, ask before replacing a different
                // id, leave an equal id alone.
                if (e.SelectedConnection != null)
                {
                    if (String.IsNullOrEmpty(_view.Config.DefaultWebServiceNetworkConnectionId))
                    {
                        _view.Config.DefaultWebServiceNetworkConnectionId = e.SelectedConnection.Id;
                    }
                    else if (_view.Config.DefaultWebServiceNetworkConnectionId != e.SelectedConnection.Id)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        string label = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");

                        DialogResult result = _view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo));
                        if (result == DialogResult.Yes)
                        {
                            _view.Config.DefaultWebServiceNetworkConnectionId = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        private void ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any property change in either reference-specification editor marks the
                // configuration dirty, so View_Quit_Clicked will save it, or ask about it, on
                // quit.
                _view.Config.IsDirty = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }
        #region Private Methods

        /// <summary>
        /// Occurs when tool window is closed.
        /// </summary>
        /// <param name="e">OptionClosedEventArgs.</param>
        private void OnClosed(OptionClosedEventArgs e)
        {
            // Without a listener, the close goes unreported.
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        /// <summary>
        /// Load the config file and display the data.
        /// </summary>
        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();
                // The view's ConfigModel and both reference-specification models are all built
                // from this one AppSettings instance.
                AppSettings applicationSettings = new AppSettings(ApplicationContext.Instance.AppSettings);

                // The loading icon is hidden before the models are built and shown.
                _view.HideLoadingIcon();
                _view.Config = new ConfigModel(applicationSettings);
                _hl7ReferenceSpecificationConfigurationPresenter.DisplayData(new HL7Model.ReferenceSpecificationConfigurationModel(applicationSettings));
                _xmlReferenceSpecificationConfigurationPresenter.DisplayData(new XmlModel.ReferenceSpecificationConfigurationModel(applicationSettings));
            }
            catch (Exception ex)
            {
                // Hidden again here because an exception raised before the first call would
                // otherwise leave the icon showing.
                _view.HideLoadingIcon();
                ManageException(ErrorType.User, ex);
            }
        }
        #endregion
    }
}

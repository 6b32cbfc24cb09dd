/*
 * Mediates between a web service task detail view and the WebServiceTaskDetailModel it holds.
 * RegisterView stores the view, loads the shared network connections from ApplicationContext and
 * subscribes to twelve view events, which UnregisterView detaches again. Edits to headers, query
 * parameters, request text, log file path and connection are written straight into the view's
 * model, and each property change is re-raised as WebServiceTaskDetail_DataChanged. For SOAP
 * services the WSDL at the service URL is read to list the SOAP actions and to build a skeleton
 * request envelope. Inserting a variable or a criteria opens a dialog and records the target (a
 * request text selection or a parameter row) in fields that the dialog's close or apply handler
 * later uses to write the result.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// WebServiceTaskDetailControl Presenter.
    /// </summary>
    public class WebServiceTaskDetailControlPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Triggered when the associated WebServiceTaskDetail data has changed.
        /// </summary>
        public event EventHandler<ObjectEventArgs> WebServiceTaskDetail_DataChanged = null;
        #endregion

        #region Fields
        private IWebServiceTaskDetailControlView _view = null;

        private ResourceManager _resourceManager = null;

        /// <summary>
        /// Target of a pending insert when it came from a parameter grid row. InsertVariable and
        /// InsertCriteria set it together with _textSelectionArgs from the same menu value, so at
        /// most one of the two is non-null.
        /// </summary>
        private WebServiceQueryParam _parameterEntry = null;

        /// <summary>
        /// Target of a pending insert when it came from the request text; it carries the start and
        /// end positions and the selected text that AddOrReplaceSelection uses to place the result.
        /// </summary>
        private NumeredTextBoxSelectionEventArgs _textSelectionArgs = null;

        /// <summary>
        /// Kept so the Closed handler can detach both subscriptions; null when no criteria editor
        /// is open.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter = null;
        #endregion

        #region Methods - Presenter management
        /// <summary>
        /// Register a new view.
        /// </summary>
        /// <param name="view">
        /// The view to register.
        /// </param>
        /// <param name="resourceManager">
        /// The resourceManager that contains localized texts of the view.
        /// </param>
        public void RegisterView(IWebServiceTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The cast to IBaseView selects the base-class overload instead of calling this
                // method again.
                this.RegisterView((IBaseView)view, resourceManager);
                if (this.IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // The connection list comes from the common settings at registration, and
                    // afterwards it changes only when the connection editor returns a new list.
                    _view.NetworkConnections = ApplicationContext.Instance.CommonSettings.NetworkConnections;

                    _view.WebServiceTaskDetail_PropertyChanged += this.View_WebServiceTaskDetail_PropertyChanged;
                    _view.EditNetworkConnections_Clicked += this.View_EditNetworkConnections_Clicked;
                    _view.RefreshSOAPActions_Clicked += this.View_RefreshSOAPActions_Clicked;
                    _view.SoapAction_SelectedValueChanged += this.View_SoapAction_SelectedValueChanged;
                    _view.AddHeader_Clicked += this.View_AddHeader_Clicked;
                    _view.DeleteHeaders_Clicked += this.View_DeleteHeaders_Clicked;
                    _view.DeleteHeader_Clicked += this.View_DeleteHeader_Clicked;
                    _view.Parameters_Actions_Needed += this.View_Parameters_Actions_Needed;
                    _view.AddParameter_Clicked += this.View_AddParameter_Clicked;
                    _view.DeleteAllParameters_Clicked += this.View_DeleteAllParameters_Clicked;
                    _view.Request_Actions_Needed += this.View_Request_Actions_Needed;
                    _view.BrowseLogsFilePath_Clicked += this.View_BrowseLogsFilePath_Clicked;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Unregister the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.WebServiceTaskDetail_PropertyChanged -= this.View_WebServiceTaskDetail_PropertyChanged;
                    _view.EditNetworkConnections_Clicked -= this.View_EditNetworkConnections_Clicked;
                    _view.RefreshSOAPActions_Clicked -= this.View_RefreshSOAPActions_Clicked;
                    _view.SoapAction_SelectedValueChanged -= this.View_SoapAction_SelectedValueChanged;
                    _view.AddHeader_Clicked -= this.View_AddHeader_Clicked;
                    _view.DeleteHeaders_Clicked -= this.View_DeleteHeaders_Clicked;
                    _view.DeleteHeader_Clicked -= this.View_DeleteHeader_Clicked;
                    _view.Parameters_Actions_Needed -= this.View_Parameters_Actions_Needed;
                    _view.AddParameter_Clicked -= this.View_AddParameter_Clicked;
                    _view.DeleteAllParameters_Clicked -= this.View_DeleteAllParameters_Clicked;
                    _view.Request_Actions_Needed -= this.View_Request_Actions_Needed;
                    _view.BrowseLogsFilePath_Clicked -= this.View_BrowseLogsFilePath_Clicked;
                }
            }
            catch { }
        }
        #endregion

        #region Methods - Data management
        /// <summary>
        /// Used to display the data in the view.
        /// </summary>
        /// <param name="data">
        /// The data to display.
        /// </param>
        public void DisplayData(WebServiceTaskDetailModel data)
        {
            try
            {
                // The model is handed to the view, and every later read and write goes through
                // _view.WebServiceTaskDetail, not a separate copy.
                _view.WebServiceTaskDetail = data;

                // SOAP actions are loaded only for Soap services, and here without asking OpenWsdl
                // to clear its cache, unlike the refresh button.
                if (_view.WebServiceTaskDetail.WebServiceType == WebServiceType.Soap)
                {
                    this.RefreshSOAPActions(false);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region Events Management
        private void View_WebServiceTaskDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Any property change, whatever its name, raises DataChanged with the whole model
                // as payload.
                this.OnWebServiceTaskDetail_DataChanged(new ObjectEventArgs(_view.WebServiceTaskDetail));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_EditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor receives the current connection id, and its result is handled in
                // NetworkConnectionEditorPresenter_Closed.
                NetworkConnectionEditorPresenter presenter = _view.ShowNetworkConnectionEditor(_view.WebServiceTaskDetail.NetworkConnectionId);
                presenter.Closed += this.NetworkConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_RefreshSOAPActions_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The refresh button passes true so the WSDL is fetched with its cache cleared;
                // unlike the other handlers, this one calls ManageException without an error type.
                this.RefreshSOAPActions(true);
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        private void View_SoapAction_SelectedValueChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                string soapAction = e.Object as string;
                // An envelope is generated only when the URL and the chosen action are non-empty
                // and the request is still empty. A request the user has already written is never
                // replaced, so choosing another action afterwards changes nothing.
                if (string.IsNullOrEmpty(_view.WebServiceTaskDetail.WebServiceUrl) == false && string.IsNullOrEmpty(soapAction) == false && string.IsNullOrEmpty(_view.WebServiceTaskDetail.Request) == true)
                {
                    // Request every time to prevent version issues.
                    var webServiceInfo = WebServiceInfo.OpenWsdl(_view.WebServiceTaskDetail.WebServiceUrl, (int)_view.WebServiceTaskDetail.Timeout);
                    // The chosen action must be a key of WebMethods; otherwise the request stays
                    // empty.
                    if (webServiceInfo != null && webServiceInfo.WebMethods.Contains(soapAction) == true)
                    {
                        var webMethod = webServiceInfo.WebMethods[soapAction];
                        // The method's target namespace, name and input parameters drive
                        // CreateSOAPEnvelope, which fills every parameter with "?".
                        _view.WebServiceTaskDetail.Request = this.CreateSOAPEnvelope(webMethod.TargetNamespace, webMethod.Name, webMethod.InputParameters);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_AddHeader_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each click appends an enabled header with placeholder name and value, so
                // repeated clicks give several identical entries for the user to edit.
                _view.WebServiceTaskDetail.Headers.Add(new WebServiceHeaderEntryModel { Enabled = true, Name = $"Header", Value = $"Value" });
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_DeleteHeaders_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An empty list does nothing; a single header is cleared without asking, and two
                // or more require a Yes answer.
                if (_view.WebServiceTaskDetail.Headers.Count > 0)
                {
                    if (_view.WebServiceTaskDetail.Headers.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlWebServiceTaskDetailControl_DeleteWebServiceHeaders");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblWebServiceTaskDetailControl_DeleteWebServiceHeaders");
                        var result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo));

                        // Any answer other than Yes keeps all headers.
                        if (result != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    _view.WebServiceTaskDetail.Headers.Clear();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_DeleteHeader_Clicked(object sender, ObjectEventArgs<WebServiceHeaderEntryModel> e)
        {
            try
            {
                // Removes the header entry the view passed with the event.
                _view.WebServiceTaskDetail.Headers.Remove(e.Object);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Triggered when the View asks for matching actions on parameters.
        /// </summary>
        /// <param name="sender">
        /// Event's sender.
        /// </param>
        /// <param name="e">
        /// Arguments of the event.
        /// </param>
        private void View_Parameters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                // Only the Value column gets menu entries. The row's bound object becomes the menu
                // value, so the insert handlers can recognise it as a WebServiceQueryParam.
                if (e.ColumnName == "Value")
                {
                    string name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                    e.Actions.Add(new MenuEntry() { DisplayName = name, Value = e.DataBoundItem, EventHandler = this.InsertVariable });

                    name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                    e.Actions.Add(new MenuEntry() { DisplayName = name, Value = e.DataBoundItem, EventHandler = this.InsertCriteria });
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_AddParameter_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as headers: an enabled placeholder parameter is appended on every
                // click.
                _view.WebServiceTaskDetail.Parameters.Add(new WebServiceQueryParam() { Enabled = true, Key = $"Name", Value = $"Value" });
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_DeleteAllParameters_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Same confirmation rule as headers: none for one parameter, a Yes/No question for
                // two or more.
                if (_view.WebServiceTaskDetail.Parameters.Count > 0)
                {
                    if (_view.WebServiceTaskDetail.Parameters.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlWebServiceTaskDetailControl_DeleteAllParameters");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblWebServiceTaskDetailControl_DeleteAllParameters");
                        var result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo));

                        if (result != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    _view.WebServiceTaskDetail.Parameters.Clear();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Triggered when the View asks for matching actions on text selection.
        /// </summary>
        /// <param name="sender">
        /// Event's sender.
        /// </param>
        /// <param name="e">
        /// Arguments of the event.
        /// </param>
        private void View_Request_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Positions and text are captured when the menu is built, so the insert later
                // targets the selection as it was when the menu opened, not when the dialog
                // closes.
                NumeredTextBoxSelectionEventArgs value = new NumeredTextBoxSelectionEventArgs(e.StartPosition, e.EndPosition, e.SelectedText);

                string name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                e.Actions.Add(new MenuEntry() { DisplayName = name, Value = value, EventHandler = this.InsertVariable });

                name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                e.Actions.Add(new MenuEntry() { DisplayName = name, Value = value, EventHandler = this.InsertCriteria });
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlWebServiceTaskDetailControl_BrowseLogsFilePathFile");
                // The save dialog proposes a fresh file name for the detailed test result package
                // type, and only the chosen entry's DisplayFullName is stored in the model.
                SaveDialogResult saveResult = _view.ShowLocalSaveDialog(title, DocumentPackageType.DetailedTestResultDocumentPackage, DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.DetailedTestResultDocumentPackage));
                // A cancelled dialog or one without an entry leaves LogsFilePath unchanged.
                if (saveResult != null && saveResult.SaveEntry != null)
                {
                    _view.WebServiceTaskDetail.LogsFilePath = saveResult.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                // Both fields are overwritten on every call, which drops any earlier pending
                // target; the same menu value is cast to both types, so at most one ends up
                // non-null.
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;
                _parameterEntry = e.MenuEntry.Value as WebServiceQueryParam;

                if (_textSelectionArgs != null || _parameterEntry != null)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_GeneratorsDetailTitle");
                    GeneratorsDetailModel data = new GeneratorsDetailModel(_view.WebServiceTaskDetail.ScenarioSuite, _view.WebServiceTaskDetail.IsReadOnly);
                    // The generator is preselected from the selected request text or, for a
                    // parameter row, from the parameter's current value.
                    var selectedText = _textSelectionArgs != null ? _textSelectionArgs.SelectedText : _parameterEntry.Value;
                    var preselectdGenerator = data.GetGeneratorFromName(selectedText);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, preselectdGenerator, string.Empty);
                    // The chosen generator is applied in GeneratorsDetailPresenter_Closed, using
                    // the target fields set above.
                    presenter.Closed += this.GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;
                _parameterEntry = e.MenuEntry.Value as WebServiceQueryParam;

                if (_textSelectionArgs != null || _parameterEntry != null)
                {
                    // The criteria editor gets the model's read-only flag, scenario suite and
                    // specification id.
                    TestCriteriaEditorModel dataCritModel = new TestCriteriaEditorModel(_view.WebServiceTaskDetail.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = _view.WebServiceTaskDetail.ScenarioSuite,
                        ReferenceSpecificationId = _view.WebServiceTaskDetail.SpecificationId
                    };

                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(dataCritModel);
                    // Apply may fire several times while the editor is open; both subscriptions
                    // are removed in CriteriaEditorPresenter_Closed.
                    _criteriaEditorPresenter.Apply_Clicked += this.CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += this.CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void NetworkConnectionEditorPresenter_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                NetworkConnectionEditorPresenter presenter = sender as NetworkConnectionEditorPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= this.NetworkConnectionEditorPresenter_Closed;
                }

                // The view's connection list is refreshed whenever the editor returns one, even if
                // no connection was selected.
                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                if (e.SelectedConnection != null)
                {
                    // An empty id takes the selection without asking and turns off the default
                    // connection. A different id asks first, and the same id changes nothing.
                    if (string.IsNullOrEmpty(_view.WebServiceTaskDetail.NetworkConnectionId) == true)
                    {
                        _view.WebServiceTaskDetail.UseDefaultConnection = false;
                        _view.WebServiceTaskDetail.NetworkConnectionId = e.SelectedConnection.Id;
                    }
                    else if (_view.WebServiceTaskDetail.NetworkConnectionId != e.SelectedConnection.Id)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        System.Windows.Forms.DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo));

                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The connection has changed.
                            _view.WebServiceTaskDetail.UseDefaultConnection = false;
                            _view.WebServiceTaskDetail.NetworkConnectionId = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= this.GeneratorsDetailPresenter_Closed;
                }

                // Without a selected generator nothing changes. For a request selection, the
                // generator name is inserted at or replaces the selected text; for a parameter
                // row, the name replaces the whole Value.
                if (e.SelectedGenerator != null)
                {
                    if (_textSelectionArgs != null)
                    {
                        _view.WebServiceTaskDetail.Request = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.WebServiceTaskDetail.Request, e.SelectedGenerator.Name, _textSelectionArgs);
                    }
                    else if (_parameterEntry != null)
                    {
                        _parameterEntry.Value = e.SelectedGenerator.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }       

        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Only a CriteriaEditorModel payload is used, and its Criteria text goes to the
                // same kind of target as a generator name.
                if (!e.IsNullOrEmpty() && e.Object is CriteriaEditorModel)
                {
                    if (_textSelectionArgs != null)
                    {
                        _view.WebServiceTaskDetail.Request = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.WebServiceTaskDetail.Request, ((CriteriaEditorModel)e.Object).Criteria, _textSelectionArgs);
                    }
                    else if (_parameterEntry != null)
                    {
                        _parameterEntry.Value = ((CriteriaEditorModel)e.Object).Criteria;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Detaching and clearing the reference lets the next InsertCriteria start with a
                // fresh editor; the target fields are left as they are.
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= this.CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= this.CriteriaEditorPresenter_Closed;
                    _criteriaEditorPresenter = null;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region Event Triggering
        /// <summary>
        /// Trigger the WebServiceTaskDetail_DataChanged event.
        /// </summary>
        /// <param name="e">
        /// Event's arguments.
        /// </param>
        protected void OnWebServiceTaskDetail_DataChanged(ObjectEventArgs e)
        {
            // With no subscribers the event is skipped instead of throwing.
            if (this.WebServiceTaskDetail_DataChanged != null)
            {
                this.WebServiceTaskDetail_DataChanged(this, e);
            }
        }
        #endregion
       
        private void RefreshSOAPActions(bool clearCache)
        {
            // With an empty URL, the SOAPActions list in the view is left untouched.
            if (string.IsNullOrEmpty(_view.WebServiceTaskDetail.WebServiceUrl) == false)
            {
                WebServiceInfo URLObjectInfo = null;
                // A failed WSDL read is logged and reported with the URL formatted into the
                // message, and the exception is not passed on; URLObjectInfo then stays null.
                try
                {
                    URLObjectInfo = WebServiceInfo.OpenWsdl(_view.WebServiceTaskDetail.WebServiceUrl, (int)_view.WebServiceTaskDetail.Timeout, clearCache);
                }
                catch (Exception exception)
                {
                    ErrorUtil.LogError(exception);
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlWebServiceTaskDetailControl_RefreshSOAPActionsError");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblWebServiceTaskDetailControl_RefreshSOAPActionsError");
                    _view.ShowError(new ErrorMessage(ErrorType.Error, title, string.Format(message, _view.WebServiceTaskDetail.WebServiceUrl), null));
                }
                // One SOAPAction per web method, in WebMethods order; null clears the list after a
                // failed read.
                _view.SOAPActions = URLObjectInfo != null ? URLObjectInfo.WebMethods.Select(entry => entry.SOAPAction).ToList() : null;
            }
        }

        /// <summary>
        /// Builds request text whose soap prefix is bound to the SOAP envelope namespace and whose
        /// web prefix is bound to the target namespace. For example, method GetItem with parameters
        /// id and name yields a GetItem element holding web:id and web:name, each containing "?".
        /// Names are inserted as given, without XML escaping.
        /// </summary>
        private string CreateSOAPEnvelope(string targetNamespace, string methodName, Almevan.Shared.Parameter[] parameters)
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine($@"<soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:web=""{targetNamespace}"">");
            result.AppendLine("   <soap:Header/>");
            result.AppendLine("   <soap:Body>");
            // A null array and an empty array both produce the self-closing method element, for
            // example a self-closing web:GetItem element.
            if (parameters != null && parameters.Length > 0)
            {
                result.AppendLine($"      <web:{methodName}>");
                foreach (var parameter in parameters)
                {
                    result.AppendLine($"         <web:{parameter.Name}>?</web:{parameter.Name}>");
                }
                result.AppendLine($"      </web:{methodName}>");
            }
            else
            {
                result.AppendLine($"      <web:{methodName}/>");
            }
            result.AppendLine("   </soap:Body>");
            result.AppendLine("</soap:Envelope>");

            return result.ToString();
        }
    }
}

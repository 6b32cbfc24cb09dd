/*
 * A WinForms control that edits a JavaScript task's four wait bounds through text boxes bound to a
 * JavascriptTaskDetailModel, and that opens related editors through the NavigationManager
 * singleton. The constructor registers the control with its presenter, and Dispose unregisters it.
 * Assigning JavascriptTaskDetail tears down the bindings and change subscription on the old model,
 * then rebuilds them on the new one. Model property changes are re-raised through
 * JavascriptTaskDetail_PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using PresentationResources = Almevan.Test.Shared.Resources.Resource;


namespace Almevan.Test.Shared
{
    public partial class JavascriptTaskDetailControl : BaseControl, IJavascriptTaskDetailControlView
    {
        #region Private Fields
        
        private readonly JavascriptTaskDetailControlPresenter _presenter;
        private JavascriptTaskDetailModel _javascriptTaskDetail;

        #endregion Private Fields


        #region Events

        /// <summary>
        /// Raised with the model as sender, not this control, for every PropertyChanged the current
        /// model raises.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> JavascriptTaskDetail_PropertyChanged;

        #endregion Events


        #region Constructors

        public JavascriptTaskDetailControl(JavascriptTaskDetailControlPresenter presenter)
        {
            _presenter = presenter;
            
            // Designer controls must exist before the presenter is registered, since registration
            // may touch the view.
            InitializeComponent();
            _presenter.RegisterView(this, PresentationResources.ResourceManager);
        }

        #endregion Constructors


        #region Public Properties

        public JavascriptTaskDetailModel JavascriptTaskDetail
        {
            get { return _javascriptTaskDetail; }
            set
            {
                // Clearing before the field changes lets the unsubscribe reach the old model, so a
                // replaced model stops raising events through this control.
                ClearJavascriptTaskDetailBindings();
                _javascriptTaskDetail = value;
                ResetJavascriptTaskDetailBindings();
            }
        }

        #endregion Public Properties


        #region Private Handlers

        /// <summary>
        /// Forwards the original sender and arguments unchanged.
        /// </summary>
        private void JavascriptTaskDetailOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            JavascriptTaskDetail_PropertyChanged?.Invoke(sender, e);
        }

        #endregion Private Handlers


        #region IJavascriptTaskDetailControlView members

        public JavascriptEditorControlPresenter ShowJavascriptEditorControl()
        {
            // AddJavascriptEditorControl is passed as a callback so the created editor is docked
            // into this control's panel rather than shown in its own window.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptEditorControl(AddJavascriptEditorControl);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data)
        {
            // TopForm acts as the owner of the opened detail view.
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, null, string.Empty);
        }

        public CriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(TopForm, data);
        }

        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(TopForm, selectedConnectionId);
        }

        public JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptSnippetManagerControl(TopForm);
        }

        #endregion IJavascriptTaskDetailControlView members

        #region Private methods

        /// <summary>
        /// Fill docking makes the editor take the whole panel.
        /// </summary>
        private void AddJavascriptEditorControl(JavascriptEditorControl javascriptEditorControl)
        {
            javascriptEditorControl.Dock = DockStyle.Fill;

            panJavascriptEditorControl.Controls.Add(javascriptEditorControl);
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failed teardown never stops a model swap or
        /// disposal.
        /// </summary>
        private void ClearJavascriptTaskDetailBindings()
        {
            try
            {
                if (JavascriptTaskDetail != null)
                {
                    JavascriptTaskDetail.PropertyChanged -= JavascriptTaskDetailOnPropertyChanged;
                }

                // Run on all four boxes before their bindings are removed.
                Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd });
                txtMinWaitBeforeStart.DataBindings.Clear();
                txtMaxWaitBeforeStart.DataBindings.Clear();
                txtMinWaitAfterEnd.DataBindings.Clear();
                txtMaxWaitAfterEnd.DataBindings.Clear();
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        private void ResetJavascriptTaskDetailBindings()
        {
            // Clearing again, now against the newly stored model, keeps the handler attached at
            // most once even when called outside the setter.
            ClearJavascriptTaskDetailBindings();

            try
            {
                // OnPropertyChanged writes each keystroke to the model instead of waiting for
                // validation. With a null model an exception is raised inside the try and only
                // logged.
                txtMinWaitBeforeStart.DataBindings.Add("Text", JavascriptTaskDetail, nameof(JavascriptTaskDetailModel.MinWaitBeforeStart), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitBeforeStart.DataBindings.Add("Text", JavascriptTaskDetail, nameof(JavascriptTaskDetailModel.MaxWaitBeforeStart), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMinWaitAfterEnd.DataBindings.Add("Text", JavascriptTaskDetail, nameof(JavascriptTaskDetailModel.MinWaitAfterEnd), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitAfterEnd.DataBindings.Add("Text", JavascriptTaskDetail, nameof(JavascriptTaskDetailModel.MaxWaitAfterEnd), false, DataSourceUpdateMode.OnPropertyChanged);

                JavascriptTaskDetail.PropertyChanged += JavascriptTaskDetailOnPropertyChanged;
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        #endregion Private methods


        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the model's handler so the model holds no reference to the disposed
                // control.
                ClearJavascriptTaskDetailBindings();

                _presenter?.UnregisterView();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected methods
    }
}

/*
 * A WinForms user control that shows JSON validation views in tabs and chooses which tabs are
 * visible from the validation detail model it receives. The constructor builds the tab control and
 * then registers with the presenter. The presenter obtains evaluation and comparison child
 * controls through the Show methods, whose callbacks dock each child into its tab page. Setting
 * ValidationDetail rebuilds the tab set. A definition model hides only the result tab. An
 * execution model keeps the tabs for the validations it flags as active, or shows the result text
 * as read-only JSON when it flags neither.
 */
using System;
using Almevan.Shared.Json.UI;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public class JsonValidationControl : BaseControl, IJsonValidationControlView
    {
        private readonly JsonValidationControlPresenter _presenter;

        /// <summary>
        /// Only ValidationDefinitionDetailModel and ValidationExecutionDetailModel change the tabs;
        /// null or any other type leaves them as they are.
        /// </summary>
        private BaseValidationDetailModel _validationDetail;

        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.TabControl tabControlMain;
        private Almevan.Shared.UI.TabPage tabPageJsonEvaluation;
        private Almevan.Shared.UI.TabPage tabPageJsonComparison;
        private Almevan.Shared.UI.TabPage tabPageResult;
        private Almevan.Shared.Json.UI.JsonEditorControl jsonEditorControlResult;
        
        public JsonValidationControl(JsonValidationControlPresenter presenter)
        {
            _presenter = presenter;

            // This runs before RegisterView so the tab pages exist when the presenter calls the
            // Show methods.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Properties

        public BaseValidationDetailModel ValidationDetail
        {
            get { return _validationDetail; }
            set
            {
                _validationDetail = value;
                ResetValidationDetailBindings();
            }
        }

        #endregion

        #region Public Methods

        public JsonEvaluationControlPresenter ShowJsonEvaluationControl()
        {
            // The callback places the new control in the evaluation tab, and the presenter it
            // creates is returned.
            return Almevan.Shared.Json.UI.NavigationManager.Instance.JsonEvaluationControl(AddJsonEvaluationControl);
        }

        public JsonComparisonControlPresenter ShowJsonComparisonControl()
        {
            return Almevan.Shared.Json.UI.NavigationManager.Instance.ShowJsonComparisonControl(AddJsonComparisonControl);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel currentVariable, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(ParentForm, data, currentVariable, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(ParentForm, data);
        }

        #endregion


        #region Private Voids

        private void AddJsonEvaluationControl(JsonEvaluationControl control)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            // Fill makes the child take up the whole tab page.
            tabPageJsonEvaluation.Controls.Add(control);
        }

        private void AddJsonComparisonControl(JsonComparisonControl control)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPageJsonComparison.Controls.Add(control);
        }
        #endregion

        #region Private Methods

        private void ResetValidationDetailBindings()
        {
            try
            {
                if (ValidationDetail is ValidationDefinitionDetailModel validationDefinitionDetailModel)
                {
                    ResetValidationDefinitionBindings(validationDefinitionDetailModel);
                }
                else if (ValidationDetail is ValidationExecutionDetailModel validationExecutionDetailModel)
                {
                    ResetValidationExecutionBindings(validationExecutionDetailModel);
                }
                    
            }
            catch (Exception ex)
            {
                // For example, a Result that is not valid JSON makes JToken.Parse throw. The
                // exception is logged here, and the result tab has already been added.
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetValidationDefinitionBindings(ValidationDefinitionDetailModel validationDefinition)
        {
            // The definition model itself is not read; the evaluation and comparison tabs stay as
            // they are.
            tabControlMain.TabPages.Remove(tabPageResult);
        }

        private void ResetValidationExecutionBindings(ValidationExecutionDetailModel validationExecution)
        {
            // All pages are cleared and then re-added so that only the current flags decide what
            // shows. For example, an active path flag with an inactive comparison flag leaves just
            // the evaluation tab.
            tabControlMain.TabPages.Clear();

            if (validationExecution.ContainsActiveJsonPathValidation)
            {
                tabControlMain.TabPages.Add(tabPageJsonEvaluation);
            }

            if (validationExecution.ContainsActiveJsonComparisonValidation)
            {
                tabControlMain.TabPages.Add(tabPageJsonComparison);
            }

            if (
                !validationExecution.ContainsActiveJsonPathValidation &&
                !validationExecution.ContainsActiveJsonComparisonValidation)
            {
                tabControlMain.TabPages.Add(tabPageResult);
                // A null or empty result gives a null Json. Otherwise any JSON value parses; for
                // example, "[1,2]" becomes an array token.
                jsonEditorControlResult.Json = string.IsNullOrEmpty(validationExecution.Result) ? null : Newtonsoft.Json.Linq.JToken.Parse(validationExecution.Result);
            }
        }
        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null-conditional calls skip the presenter or components when they are absent.
                _presenter?.UnregisterView();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tabControlMain = new Almevan.Shared.UI.TabControl();
            this.tabPageJsonEvaluation = new Almevan.Shared.UI.TabPage();
            this.tabPageJsonComparison = new Almevan.Shared.UI.TabPage();
            this.tabPageResult = new Almevan.Shared.UI.TabPage();
            this.jsonEditorControlResult = new Almevan.Shared.Json.UI.JsonEditorControl();
            this.tabControlMain.SuspendLayout();
            this.tabPageResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlMain.Controls.Add(this.tabPageJsonEvaluation);
            this.tabControlMain.Controls.Add(this.tabPageJsonComparison);
            this.tabControlMain.Controls.Add(this.tabPageResult);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.SelectedTab = this.tabPageJsonEvaluation;
            this.tabControlMain.Size = new System.Drawing.Size(700, 600);
            this.tabControlMain.TabIndex = 0;
            this.tabControlMain.Text = "tabControl1";
            // 
            // tabPageJsonEvaluation
            // 
            this.tabPageJsonEvaluation.BackColor = System.Drawing.Color.White;
            this.tabPageJsonEvaluation.Displayed = true;
            this.tabPageJsonEvaluation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageJsonEvaluation.ImageIndex = -1;
            this.tabPageJsonEvaluation.IsHighlighted = false;
            this.tabPageJsonEvaluation.Location = new System.Drawing.Point(4, 30);
            this.tabPageJsonEvaluation.Name = "tabPageJsonEvaluation";
            this.tabPageJsonEvaluation.Size = new System.Drawing.Size(692, 566);
            this.tabPageJsonEvaluation.TabIndex = 0;
            this.tabPageJsonEvaluation.Text = "JSON Path Validation";
            // 
            // tabPageJsonComparison
            // 
            this.tabPageJsonComparison.BackColor = System.Drawing.Color.White;
            this.tabPageJsonComparison.Displayed = true;
            this.tabPageJsonComparison.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageJsonComparison.ImageIndex = -1;
            this.tabPageJsonComparison.IsHighlighted = false;
            this.tabPageJsonComparison.Location = new System.Drawing.Point(4, 30);
            this.tabPageJsonComparison.Name = "tabPageJsonComparison";
            this.tabPageJsonComparison.Size = new System.Drawing.Size(692, 566);
            this.tabPageJsonComparison.TabIndex = 1;
            this.tabPageJsonComparison.Text = "JSON Comparison";
            // 
            // tabPageResult
            // 
            this.tabPageResult.BackColor = System.Drawing.Color.White;
            this.tabPageResult.Controls.Add(this.jsonEditorControlResult);
            this.tabPageResult.Displayed = true;
            this.tabPageResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageResult.ImageIndex = -1;
            this.tabPageResult.IsHighlighted = false;
            this.tabPageResult.Location = new System.Drawing.Point(4, 30);
            this.tabPageResult.Name = "tabPageResult";
            this.tabPageResult.Size = new System.Drawing.Size(692, 566);
            this.tabPageResult.TabIndex = 2;
            this.tabPageResult.Text = "Result";
            // 
            // jsonEditorControlResult
            // 
            this.jsonEditorControlResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jsonEditorControlResult.Location = new System.Drawing.Point(0, 0);
            this.jsonEditorControlResult.Name = "jsonEditorControlResult";
            this.jsonEditorControlResult.ReadOnly = true;
            this.jsonEditorControlResult.Size = new System.Drawing.Size(692, 566);
            this.jsonEditorControlResult.TabIndex = 0;
            // 
            // JsonValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlMain);
            this.Name = "JsonValidationControl";
            this.Size = new System.Drawing.Size(700, 600);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}

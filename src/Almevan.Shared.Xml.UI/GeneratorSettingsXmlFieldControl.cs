/*
 * Shows the XPath of one field variable in a text box bound to its model, and passes the model's
 * property changes on as this view's own event. Assigning GeneratorSettingsXmlField moves the
 * binding and the subscription from the old model to the new one. Dispose drops the last
 * subscription and unregisters the view from its presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Settings of an XML field variable: the XPath of the field whose value it takes.
    /// </summary>
    public class GeneratorSettingsXmlFieldControl : BaseControl, IGeneratorSettingsXmlFieldControlView
    {
        #region Private Variables

        private readonly GeneratorSettingsXmlFieldControlPresenter _presenter;
        private GeneratorSettingsXmlFieldModel _generatorSettingsXmlField;
        private TextBox txtXPath;

        #endregion

        #region Constructors

        public GeneratorSettingsXmlFieldControl(GeneratorSettingsXmlFieldControlPresenter presenter)
        {
            _presenter = presenter;
            // txtXPath is built before the view is registered, because the
            // GeneratorSettingsXmlField setter writes to txtXPath and would throw on a null field
            // if it ran first.
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettingsXmlField_PropertyChanged;

        #endregion

        #region Public Properties

        public GeneratorSettingsXmlFieldModel GeneratorSettingsXmlField
        {
            get { return _generatorSettingsXmlField; }
            set
            {
                // Unhooks the previous model so it no longer raises this view's event after being
                // replaced.
                if (_generatorSettingsXmlField != null)
                {
                    _generatorSettingsXmlField.PropertyChanged -= GeneratorSettingsXmlField_ModelPropertyChanged;
                }

                _generatorSettingsXmlField = value;
                txtXPath.DataBindings.Clear();

                // A null model leaves the box unbound, and its text and ReadOnly keep their last
                // values.
                if (value != null)
                {
                    // OnPropertyChanged writes XPath back on each change of the text rather than
                    // waiting for the box to lose focus.
                    txtXPath.DataBindings.Add("Text", value, nameof(GeneratorSettingsXmlFieldModel.XPath), false, DataSourceUpdateMode.OnPropertyChanged);
                    txtXPath.ReadOnly = value.IsReadOnly;
                    value.PropertyChanged += GeneratorSettingsXmlField_ModelPropertyChanged;
                }
            }
        }

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Re-raises with this control as sender but with the model's own arguments, so listeners
        /// still get the changed property's name.
        /// </summary>
        private void GeneratorSettingsXmlField_ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettingsXmlField_PropertyChanged?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            txtXPath = new TextBox { Dock = DockStyle.Top, Name = "txtXPath" };
            Controls.Add(txtXPath);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "XPath", Height = 20 });
            Name = "GeneratorSettingsXmlFieldControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The model is unhooked so its event no longer holds a reference to this disposed
                // control.
                if (_generatorSettingsXmlField != null)
                {
                    _generatorSettingsXmlField.PropertyChanged -= GeneratorSettingsXmlField_ModelPropertyChanged;
                }

                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}

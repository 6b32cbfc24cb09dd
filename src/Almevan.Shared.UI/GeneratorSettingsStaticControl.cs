/*
 * A description control for the Static generator that adds one text box bound to the model's value
 * content. BringToFront puts the box first in z-order. With Dock Top, that makes it dock last, so
 * it sits below other top-docked controls. ResetBinding extends the base reset and rebinds the box
 * each time the settings are reset.
 */
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the Static generator: the value it gives, the same in every message.
    /// </summary>
    public class GeneratorSettingsStaticControl : GeneratorSettingsDescriptionControl<GeneratorSettingsStaticModel, StaticVariable>, IGeneratorSettingsStaticControlView
    {
        #region Member Variables
        private TextBox txtValueContent;
        #endregion

        #region Constructor

        public GeneratorSettingsStaticControl(GeneratorSettingsStaticControlPresenter presenter)
            : base(presenter.UnregisterView, "Generates the static value of the variable, the same in every message.")
        {
            txtValueContent = new TextBox { Dock = DockStyle.Top, Name = "txtValueContent", AccessibleName = "txtValueContent" };
            Controls.Add(txtValueContent);
            txtValueContent.BringToFront();
            presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        public override void ResetBinding()
        {
            base.ResetBinding();
            // Clearing before adding keeps a single Text binding; a second binding on the same
            // property would throw.
            txtValueContent.DataBindings.Clear();
            if (GeneratorSettings != null)
            {
                // OnPropertyChanged pushes each keystroke to the model at once.
                txtValueContent.DataBindings.Add("Text", GeneratorSettings, GeneratorSettingsStaticModel.PROPERTY_VALUE_CONTENT, false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion
    }
}

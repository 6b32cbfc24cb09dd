using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Find/replace dialog of the HL7 messages, with the filter of the message parts searched.
    /// </summary>
    public class HL7FindReplace : FindReplace, IHL7FindReplaceView
    {
        #region Members

        private readonly HL7FindReplacePresenter _presenter;

        #endregion

        #region Constructors

        public HL7FindReplace(HL7FindReplacePresenter presenter)
        {
            _presenter = presenter;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Methods

        public FindInHL7MessageFilterControlPresenter ShowFindInHL7MessageFilter(FindInHL7MessageFilterModel data)
        {
            return NavigationManager.Instance.ShowFindInHL7MessageFilter(this, data);
        }

        /// <summary>
        /// Shows the filter control in the dialog.
        /// </summary>
        /// <param name="control">Find in HL7 message filter control.</param>
        public void AddFindInHL7MessageFilterControl(Control control)
        {
            control.Dock = DockStyle.Fill;
            OptionsPanel.Controls.Clear();
            OptionsPanel.Controls.Add(control);
        }

        #endregion
    }
}

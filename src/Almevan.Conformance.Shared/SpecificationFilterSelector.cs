using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog content choosing the elements of a profile to export, report or import: the specification filter control, under the dialog's title.
    /// </summary>
    public class SpecificationFilterSelector : BaseControl, ISpecificationFilterSelectorView
    {
        #region Members

        private readonly SpecificationFilterSelectorPresenter _presenter;

        #endregion

        #region Constructors

        public SpecificationFilterSelector(SpecificationFilterSelectorPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(800, 600);
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public string Title
        {
            set { UpdateHeaderText(value); }
        }

        #endregion

        #region Methods

        public void CloseSpecificationFilterSeletor()
        {
            CloseForm();
        }

        public SpecificationFilterControlPresenter ShowSpecificationFilterControl()
        {
            var presenter = new SpecificationFilterControlPresenter();
            Controls.Add(new SpecificationFilterControl(presenter) { Dock = DockStyle.Fill });
            return presenter;
        }

        #endregion
    }
}

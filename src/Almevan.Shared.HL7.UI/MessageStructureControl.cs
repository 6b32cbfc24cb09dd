/*
 * Builds a dialog control that registers itself with its presenter as the view, passing along the
 * resource manager from the Resources.Resource class.
 */
namespace Almevan.Shared.HL7.UI
{
    using Presentation;

    public partial class MessageStructureControl : Almevan.Shared.UI.GenericDialogControl, IMessageStructureControlView
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageStructureControl" /> class.
        /// </summary>
        public MessageStructureControl(MessageStructureControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            // This call follows InitializeComponent, so the designer-created child controls
            // already exist when the presenter receives this view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }
        #endregion
    }
}

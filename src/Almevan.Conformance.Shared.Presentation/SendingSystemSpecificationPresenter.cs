namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;
    using System.Windows.Forms;

    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.HL7;

    /// <summary>
    /// The SendingSystemSpecification presenter
    /// </summary>
    public class SendingSystemSpecificationPresenter : PresenterBase
    {
        #region Methods
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(ISendingSystemSpecificationView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Cancel_Clicked += new EventHandler<EventArgs>(this.View_Cancel_Clicked);
                    this._view.Ok_Clicked += new EventHandler<ComparisonSendingSystemTypeChangedEventArgs>(this.View_Ok_Clicked);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.Cancel_Clicked -= new EventHandler<EventArgs>(this.View_Cancel_Clicked);
                    this._view.Ok_Clicked -= new EventHandler<ComparisonSendingSystemTypeChangedEventArgs>(this.View_Ok_Clicked);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the display according to the sending system type and the specifications
        /// </summary>
        /// <param name="sendingSystemType">The sending system type</param>
        /// <param name="specification1Text">The first specification text</param>
        /// <param name="specification1Description">The first specification description</param>
        /// <param name="specification2Text">The second specification text</param>
        /// <param name="specification2Description">The second specification description</param>
        public void DisplayData(ComparisonSendingSystemType sendingSystemType, string specification1Text, string specification1Description, string specification2Text, string specification2Description)
        {
            try
            {
                this._view.SendingSystemType = sendingSystemType;

                this._view.SendingSystemSpecification1Description = specification1Description;
                this._view.SendingSystemSpecification1Text = specification1Text;

                this._view.SendingSystemSpecification2Description = specification2Description;
                this._view.SendingSystemSpecification2Text = specification2Text;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// View ok clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Ok_Clicked(object sender, ComparisonSendingSystemTypeChangedEventArgs e)
        {
            this.OnOk_Clicked(this, e);
        }

        /// <summary>
        /// View cancel clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(this, e);
        }
        #endregion

        #region Events
        /// <summary>
        /// Ok button clicked event.
        /// </summary>
        public event EventHandler<ComparisonSendingSystemTypeChangedEventArgs> Ok_Clicked;

        /// <summary>
        /// Cancel button clicked event handler
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Ok button clicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ComparisonSendingSystemTypeChangedEventArgs" /> instance containing the event data.</param>
        protected void OnOk_Clicked(object sender, ComparisonSendingSystemTypeChangedEventArgs e)
        {
            if (this.Ok_Clicked != null)
            {
                this.Ok_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Cancel button clicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (this.Cancel_Clicked != null)
            {
                this.Cancel_Clicked(sender, e);
            }
        }

        #endregion

        #region Private members
        /// <summary>
        /// The View
        /// </summary>
        private ISendingSystemSpecificationView _view;

        /// <summary>
        /// The resouce manager
        /// </summary>
        private ResourceManager _resourceManager;
        #endregion
    }
}

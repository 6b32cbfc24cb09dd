namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;
    using System.Windows.Forms;

    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;

    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.UI.Presentation;

    /// <summary>
    /// The ReverseEngineeringSendingApplicationFilterControl presenter
    /// </summary>
    public class ReverseEngineeringSendingApplicationFilterControlPresenter : PresenterBase
    {
        #region Methods
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IReverseEngineeringSendingApplicationFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Cancel_Clicked += new EventHandler<EventArgs>(this.View_Cancel_Clicked);
                    this._view.Next_Clicked += new EventHandler<EventArgs>(this.View_Next_Clicked);
                    this._view.Previous_Clicked += new EventHandler<EventArgs>(this.View_Previous_Clicked);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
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
                    this._view.Next_Clicked -= new EventHandler<EventArgs>(this.View_Next_Clicked);
                    this._view.Previous_Clicked -= new EventHandler<EventArgs>(this.View_Previous_Clicked);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the display according to the reverse engineering model
        /// </summary>
        /// <param name="data">The reverse engineering model</param>
        public void DisplayData(ReverseEngineeringModel data)
        {
            try
            {
                this._view.ReverseEngineeringModel = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Cancel button clicked event handler
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Previous button clicked event handler
        /// </summary>
        public event EventHandler<LogReferenceSelectionEventArgs> Previous_Clicked;

        /// <summary>
        /// Next button clicked event handler
        /// </summary>
        public event EventHandler<LogReferenceSelectionEventArgs> Next_Clicked;

        /// <summary>
        /// View cancel clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.OnCancel_Clicked(this, e);
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// View previous clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Previous_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.OnPrevious_Clicked(this, new LogReferenceSelectionEventArgs(this._view.ReverseEngineeringModel));
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// View next clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Next_Clicked(object sender, EventArgs e)
        {
            try
            {
                this._view.ReverseEngineeringModel.SelectedSendingAndReceivingApplications = this._view.SelectedSendingAndReceivingApplications;

                this.OnNext_Clicked(this, new LogReferenceSelectionEventArgs(this._view.ReverseEngineeringModel));
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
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

        /// <summary>
        /// Next button clicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LogReferenceSelectionEventArgs" /> instance containing the event data.</param>
        protected void OnNext_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            if (this.Next_Clicked != null)
            {
                this.Next_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Previous button clicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LogReferenceSelectionEventArgs" /> instance containing the event data.</param>
        protected void OnPrevious_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            if (this.Previous_Clicked != null)
            {
                this.Previous_Clicked(sender, e);
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// The View
        /// </summary>
        private IReverseEngineeringSendingApplicationFilterControlView _view;

        /// <summary>
        /// The resouce manager
        /// </summary>
        private ResourceManager _resourceManager;
        #endregion
    }
}

namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;
    using System.Windows.Forms;
    using System.Collections.Generic;

    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;

    using Almevan.Shared.HL7;

    /// <summary>
    /// The ReverseEngineeringProgressControl presenter
    /// </summary>
    public class ReverseEngineeringProgressControlPresenter : PresenterBase
    {
        #region Delegates
        /// <summary>
        /// Delegate used to call SetProgress(string progressElement, string progressElementPosition, int elementIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition) 
        /// from the server thread.
        /// </summary>
        protected delegate void DelegateSetProgressElement(string progressElement, string progressElementPosition, int elementIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition);

        /// <summary>
        /// Delegate used to call SetProgress(List{string} stepNames) 
        /// from the server thread.
        /// </summary>
        /// <param name="stepNames">List of steps to dispay</param>
        protected delegate void DelegateSetProgressStepNames(List<string> stepNames);
        #endregion

        #region Methods
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IReverseEngineeringProgressControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Cancel_Clicked += new EventHandler<EventArgs>(this.View_Cancel_Clicked);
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
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the list of progress steps in the view
        /// </summary>
        /// <param name="stepNames">The step names</param>
        public void SetProgress(List<string> stepNames)
        {
            try
            {
                if (this._view.InvokeMethodRequired == true)
                {
                    this._view.InvokeMethod(new DelegateSetProgressStepNames(this.SetProgress), new object[] { stepNames });
                }
                else
                {
                    this._view.ProgressStepNames = stepNames;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates a progress element in the view
        /// </summary>
        /// <param name="progressElement">The progress element</param>
        /// <param name="progressElementPosition">The position of the progress element</param>
        /// <param name="elementIndex">The index of the progress element</param>
        /// <param name="status">The status of the progress element</param>
        /// <param name="description">The description of the progress element</param>
        /// <param name="descriptionPosition">The position of the description of the progress element</param>
        public void SetProgress(string progressElement, string progressElementPosition, int elementIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition)
        {
            try
            {
                if (this._view.InvokeMethodRequired == true)
                {
                    this._view.InvokeMethod(new DelegateSetProgressElement(this.SetProgress), new object[] { progressElement, progressElementPosition, elementIndex, status, description, descriptionPosition });
                }
                else
                {
                    this._view.UpdateProgressStep(elementIndex, status, description, descriptionPosition);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Cancel button clicked event handler
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// View cancel clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(sender, e);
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
        private IReverseEngineeringProgressControlView _view;

        /// <summary>
        /// The resouce manager
        /// </summary>
        private ResourceManager _resourceManager;
        #endregion
    }
}

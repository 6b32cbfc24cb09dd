/*
 * Shows a destination picker and reports how it was dismissed. RegisterView hooks the view's OK,
 * Cancel and parent-form-closing events, and each path ends by raising Closed. OK sends a
 * DestinationEventArgs with the chosen destination. Cancel, or closing the form directly, sends
 * null args. The OK and Cancel paths detach the closing handler before closing the form, so one
 * dismissal gives one Closed notification. UnregisterView detaches whatever handlers are still
 * attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Almevan.ServerAdapter;
using Almevan.Shared.Util;
using InformationMessage=Almevan.Shared.UI.Presentation.InformationMessage;

namespace Almevan.Shared.UI.Presentation
{
    public class DestinationSelectorPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised once per dismissal; subscribers must handle null event args, which mean no
        /// destination was chosen.
        /// </summary>
        public event EventHandler<DestinationEventArgs> Closed;

        #endregion // Events
        #region Private members

        private IDestinationSelectorControlView _view;
        private ResourceManager _resourceManager;
        
        #endregion // Private members

        #region Public methods

        /// <summary>
        /// Register the Configured Destinations Selector view
        /// </summary>
        /// <param name="view">The Configured Destinations Selector view</param>
        public void RegisterView(IDestinationSelectorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView((IBaseView)view, resourceManager);

                // Handlers are wired only when the base registration accepted the view; otherwise
                // _view stays null and the handlers below are never attached.
                if (this.IsViewRegistered)
                {
                    this._resourceManager = resourceManager;
                    this._view = view;
                    this._view.OK_Clicked += new EventHandler<EventArgs>(View_OK_Clicked);
                    this._view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
                    this._view.ParentForm_Closing += new EventHandler<CancelEventArgs>(View_ParentForm_Closing);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the Configured Destinations Selector view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    // A fresh delegate removes the registered one because delegates compare equal
                    // by target and method; removing a handler already detached by OK or Cancel
                    // does nothing.
                    this._view.ParentForm_Closing -= new EventHandler<CancelEventArgs>(View_ParentForm_Closing);
                    this._view.OK_Clicked -= new EventHandler<EventArgs>(View_OK_Clicked);
                    this._view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                }
            }
            catch { }
        }

        #endregion // Public methods

        #region View events

        /// <summary>
        /// Respond when "OK" button is already clicked
        /// </summary>
        private void View_OK_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Read before CloseForm so the value is taken while the view is still open.
                DestinationType destination = this._view.Destination;
                // Detached first so that, if closing the form raises ParentForm_Closing, Closed is
                // not raised a second time with null args after the OK result.
                this._view.ParentForm_Closing -= new EventHandler<CancelEventArgs>(View_ParentForm_Closing);
                this._view.CloseForm();
                this.OnClosed(this, new DestinationEventArgs(destination));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when "Cancel" button is already clicked
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                this._view.ParentForm_Closing -= new EventHandler<CancelEventArgs>(View_ParentForm_Closing);
                this._view.CloseForm();
                // Null args tell subscribers that no destination was chosen.
                this.OnClosed(this, null);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when the parent form is closing
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Reached when the form closes by some path other than OK or Cancel. The close is
                // never cancelled here, only reported with null args.
                this.OnClosed(this, null);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        #endregion // View events
        #region Protected methods

        protected void OnClosed(object sender, DestinationEventArgs e)
        {
            if (this.Closed != null)
            {
                this.Closed(sender, e);
            }
        }

        #endregion // Protexted methods
    }
}

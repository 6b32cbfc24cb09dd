using System;
using System.ComponentModel;
using System.Diagnostics;
using Almevan.ServerAdapter;
using Almevan.Server.Interface;

namespace Almevan.Shared.UI.Presentation
{
    public class DidYouKnowPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Contains the View that manage.
        /// </summary>
        private IDidYouKnowView _view;

        /// <summary>
        /// Contains the resource manager of the view.
        /// </summary>
        private System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Contains the data of the view.
        /// </summary>
        private DidYouKnowEntry _data;

        /// <summary>
        /// Contains whether the learn more link was clicked.
        /// </summary>
        private bool _learnMoreClicked;

        /// <summary>
        /// Contains the current date time.
        /// </summary>
        public DateTime _displayDataDateTime;

        #endregion

        #region Constructors

        public DidYouKnowPresenter(DidYouKnowEntry data)
        {
            this._data = data;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Registers the view to the presenter.
        /// </summary>
        /// <param name="view">Contains the view.</param>
        public void RegisterView(IDidYouKnowView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    
                    this._view.LearnMore_Clicked += this.View_LearnMore_Clicked;
                    this._view.OK_Clicked += this.View_OK_Clicked;
                    this._view.Next_Clicked += this.View_Next_Clicked;
                    this._view.Form_Closing += this.View_Form_Closing;
                    this._view.HideDidYouKnow = !ApplicationContext.Instance.ShowDidYouKnow;

                    this.DisplayData(this._data);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters from view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.LearnMore_Clicked -= this.View_LearnMore_Clicked;
                    this._view.OK_Clicked -= this.View_OK_Clicked;
                    this._view.Next_Clicked -= this.View_Next_Clicked;
                    this._view.Form_Closing -= this.View_Form_Closing;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Sub Methods

        /// <summary>
        /// Displays the data.
        /// </summary>
        public void DisplayData(DidYouKnowEntry data)
        {
            try
            {
                this._learnMoreClicked = false;
                this._displayDataDateTime = DateTime.Now;
                this._view.DidYouKnowEntry = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Handles the LearnMore_Clicked event of the view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_LearnMore_Clicked(object sender, EventArgs e)
        {
            try
            {
                this._learnMoreClicked = true;                
                Process.Start(this._view.DidYouKnowEntry.Url);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the OK_Clicked event of the view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_OK_Clicked(object sender, EventArgs e)
        {
            try
            {
                this._view.Form_Closing -= this.View_Form_Closing;
                Adapter.Instance.AcknowledgeDidYouKnow(this._view.DidYouKnowEntry.Id, this._learnMoreClicked, (int)(DateTime.Now - this._displayDataDateTime).TotalMilliseconds);
                ApplicationContext.Instance.ShowDidYouKnow = !this._view.HideDidYouKnow;
                this._view.CloseDidYouKnow();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Next_Clicked event of the view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Next_Clicked(object sender, EventArgs e)
        {
            try
            {
                Adapter.Instance.AcknowledgeDidYouKnow(this._view.DidYouKnowEntry.Id, this._learnMoreClicked, (int)(DateTime.Now - this._displayDataDateTime).TotalMilliseconds);
                var newDidYouKnow = Adapter.Instance.GetDidYouKnow();

                if (newDidYouKnow != null) this.DisplayData(newDidYouKnow);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Form_Closing event of the view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void View_Form_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (this._learnMoreClicked)
                {
                    Adapter.Instance.AcknowledgeDidYouKnow(this._view.DidYouKnowEntry.Id, this._learnMoreClicked, (int)(DateTime.Now - this._displayDataDateTime).TotalMilliseconds);
                }

                ApplicationContext.Instance.ShowDidYouKnow = !this._view.HideDidYouKnow;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }
        #endregion
    }
}

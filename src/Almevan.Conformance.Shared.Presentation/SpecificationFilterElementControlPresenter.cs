namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;

    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;

    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.UI.Presentation;

    /// <summary>
    /// The SpecificationFilterElementControl presenter
    /// </summary>
    public class SpecificationFilterElementControlPresenter : PresenterBase
    {
        #region Methods
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(ISpecificationFilterElementControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Elements_SelectionChanged += new EventHandler<SpecificationFilterElementChangedEventArgs>(this.View_Elements_SelectionChanged);

                    this._view.Elements_SelectAllClicked += new EventHandler<EventArgs>(this.View_Elements_SelectAllClicked);
                    this._view.Elements_UnselectAllClicked += new EventHandler<EventArgs>(this.View_Elements_UnselectAllClicked);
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
                    this._view.Elements_SelectionChanged -= new EventHandler<SpecificationFilterElementChangedEventArgs>(this.View_Elements_SelectionChanged);

                    this._view.Elements_SelectAllClicked -= new EventHandler<EventArgs>(this.View_Elements_SelectAllClicked);
                    this._view.Elements_UnselectAllClicked -= new EventHandler<EventArgs>(this.View_Elements_UnselectAllClicked);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Updates the display according to the specification filter
        /// </summary>
        /// <param name="data">The specification filter</param>
        /// <param name="specificationFilterType">The specification filter type</param>
        public void DisplayData(SimpleSpecificationFilterModel data, SpecificationFilterType specificationFilterType)
        {
            try
            {
                this._view.SpecificationFilterType = specificationFilterType;
                this._view.SpecificationFilter = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Closes the filter.
        /// </summary>
        public void CloseFilter()
        {
            try
            {
                this._view.UnselectAllElements();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Updates the selection.
        /// </summary>
        public void UpdateSelection()
        {
            try
            {
                this._view.UpdateSelection();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Elements selection changed event handler
        /// </summary>
        public event EventHandler<SpecificationFilterElementChangedEventArgs> SpecificationFilterElement_SelectionChanged;

        /// <summary>
        /// View specification filter element selection changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SpecificationFilterElementChangedEventArgs" /> instance containing the event data.</param>
        private void View_Elements_SelectionChanged(object sender, SpecificationFilterElementChangedEventArgs e)
        {
            this.OnSpecificationFilterElement_SelectionChanged(sender, e);
        }    

        /// <summary>
        /// View specification filter element select all clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Elements_SelectAllClicked(object sender, EventArgs e)
        {
            try
            {
                this._view.SelectAllElements();
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// View specification filter element unselect all clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Elements_UnselectAllClicked(object sender, EventArgs e)
        {
            try
            {
                this._view.UnselectAllElements();
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// Elements selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SpecificationFilterElementChangedEventArgs" /> instance containing the event data.</param>
        protected void OnSpecificationFilterElement_SelectionChanged(object sender, SpecificationFilterElementChangedEventArgs e)
        {
            if (this.SpecificationFilterElement_SelectionChanged != null)
            {
                this.SpecificationFilterElement_SelectionChanged(sender, e);
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// The View
        /// </summary>
        private ISpecificationFilterElementControlView _view;

        /// <summary>
        /// The resouce manager
        /// </summary>
        private ResourceManager _resourceManager;
        #endregion
    }
}

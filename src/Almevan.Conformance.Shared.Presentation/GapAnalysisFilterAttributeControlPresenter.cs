namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Resources;

    using Almevan.Shared;
    using Almevan.Shared.UI.Presentation;

    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.UI.Presentation;

    /// <summary>
    /// The GapAnalysisFilterAttributeControl presenter
    /// </summary>
    public class GapAnalysisFilterAttributeControlPresenter : PresenterBase
    {
        #region Methods
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IGapAnalysisFilterAttributeControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered == true)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.GapAnalysisFilter_DataChanged += new EventHandler<EventArgs>(this.View_GapAnalysisFilter_DataChanged);

                    this._view.Attributes_SelectAllClicked += new EventHandler<EventArgs>(this.View_Attributes_SelectAllClicked);
                    this._view.Attributes_UnselectAllClicked += new EventHandler<EventArgs>(this.View_Attributes_UnselectAllClicked);
                    this._view.Attributes_SelectionChanged += new EventHandler<EventArgs>(this.View_Attributes_SelectionChanged);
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
                    this._view.GapAnalysisFilter_DataChanged -= new EventHandler<EventArgs>(this.View_GapAnalysisFilter_DataChanged);

                    this._view.Attributes_SelectAllClicked -= new EventHandler<EventArgs>(this.View_Attributes_SelectAllClicked);
                    this._view.Attributes_UnselectAllClicked -= new EventHandler<EventArgs>(this.View_Attributes_UnselectAllClicked);
                    this._view.Attributes_SelectionChanged -= new EventHandler<EventArgs>(this.View_Attributes_SelectionChanged);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the display according to the gap analysis filter
        /// </summary>
        /// <param name="data">The gap analysis filter</param>
        /// <param name="specificationFilterType">The specification filter type</param>
        public void DisplayData(GapAnalysisFilterModel data, SpecificationFilterType specificationFilterType)
        {
            try
            {
                this.DisplayData(data, specificationFilterType, null, null);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Updates the display according to the gap analysis filter and the profile names
        /// </summary>
        /// <param name="data">The gap analysis filter</param>
        /// <param name="specificationFilterType">The specification filter type</param>
        /// <param name="referenceProfileName">The reference profile name</param>
        /// <param name="comparedProfileName">The compared profile name</param>
        public void DisplayData(GapAnalysisFilterModel data, SpecificationFilterType specificationFilterType, string referenceProfileName, string comparedProfileName)
        {
            try
            {
                this._view.SpecificationFilterType = specificationFilterType;

                this._view.GapAnalysisFilter = data;

                this._view.ReferenceProfileName = referenceProfileName;
                this._view.ComparedProfileName = comparedProfileName;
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
                this._view.UnselectAllAttributes();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Data changed event handler
        /// </summary>
        public event EventHandler<GapAnalysisFilterChangedEventArgs> GapAnalysisFilter_DataChanged;

        /// <summary>
        /// Attributes selection changed event handler
        /// </summary>
        public event EventHandler<EventArgs> Attributes_SelectionChanged;

        /// <summary>
        /// View gap analysis filter data changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_GapAnalysisFilter_DataChanged(object sender, EventArgs e)
        {
            this.OnGapAnalysisFilter_DataChanged(sender, new GapAnalysisFilterChangedEventArgs(this._view.GapAnalysisFilter));
        }

        /// <summary>
        /// View specification attributes select all clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Attributes_SelectAllClicked(object sender, EventArgs e)
        {
            try
            {
                this._view.SelectAllAttributes();
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// View specification attributes unselect all clicked event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Attributes_UnselectAllClicked(object sender, EventArgs e)
        {
            try
            {
                this._view.UnselectAllAttributes();
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// View specification attribute selection changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void View_Attributes_SelectionChanged(object sender, EventArgs e)
        {
            this.OnAttributes_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Gap analysis filter data changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GapAnalysisFilterChangedEventArgs" /> instance containing the event data.</param>
        protected void OnGapAnalysisFilter_DataChanged(object sender, GapAnalysisFilterChangedEventArgs e)
        {
            if (this.GapAnalysisFilter_DataChanged != null)
            {
                this.GapAnalysisFilter_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Attributes selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void OnAttributes_SelectionChanged(object sender, EventArgs e)
        {
            if (this.Attributes_SelectionChanged != null)
            {
                this.Attributes_SelectionChanged(sender, e);
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// The View
        /// </summary>
        private IGapAnalysisFilterAttributeControlView _view;

        /// <summary>
        /// The resouce manager
        /// </summary>
        private ResourceManager _resourceManager;
        #endregion
    }
}

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter for Dataflow segment Information.
    /// </summary>
    public class DataflowSegmentInformationPresenter : PresenterBase
    {
        private IDataflowSegmentInformationView _view;
        private System.Resources.ResourceManager _resourceManager;
        private DataflowSegmentInformationModel _data;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Data for the dataflow segment information.</param>
        public DataflowSegmentInformationPresenter(DataflowSegmentInformationModel data)
        {
            _data = data;
        }

        /// <summary>
        /// Register the view to the presenter.
        /// </summary>
        /// <param name="view">View to register to the presenter.</param>
        /// <param name="resourceManager">Resource manager for localization.</param>
        public void RegisterView(IDataflowSegmentInformationView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Information = _data;
                    if (_view.Information != null && _view.Information.Segment != null)
                    {
                        _view.Title = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlDataflowSegmentInformation"), _view.Information.CurrentSegmentIndex + 1, _view.Information.TotalSegmentCount);
                    }
                }
            }
            catch (System.Exception e)
            {
                base.ManageException(ErrorType.Unexpected, e);
            }
        }

        /// <summary>
        /// Method to close the view.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_view != null)
                {
                    _view.CloseDataflowSegmentInformation();
                }
                else
                {
                    CloseViewAfterInitialized = true;
                }
            }
            catch (System.Exception e)
            {
                base.ManageException(ErrorType.Unexpected, e);
            }
        }

        /// <summary>
        /// Indicates whether the view should be closed after it's intialized.
        /// </summary>
        public bool CloseViewAfterInitialized { get; private set; }

    }
}

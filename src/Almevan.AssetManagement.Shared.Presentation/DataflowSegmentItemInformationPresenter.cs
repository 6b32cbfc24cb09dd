using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter for Dataflow item Information.
    /// </summary>
    public class DataflowSegmentItemInformationPresenter : PresenterBase
    {
        private IDataflowSegmentItemInformationView _view;
        private System.Resources.ResourceManager _resourceManager;
        private DataflowSegmentItemInformationModel _data;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Data for the dataflow item information.</param>
        public DataflowSegmentItemInformationPresenter(DataflowSegmentItemInformationModel data)
        {
            _data = data;
        }

        /// <summary>
        /// Register the view to the presenter.
        /// </summary>
        /// <param name="view">View to register to the presenter.</param>
        /// <param name="resourceManager">Resource manager for localization.</param>
        public void RegisterView(IDataflowSegmentItemInformationView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Information = _data;
                    if (_view.Information != null && _view.Information.Item != null)
                    {
                        _view.Title = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlDataflowSegmentItemInformation"), _view.Information.CurrentItemIndex + 1, _view.Information.TotalItemCount);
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
                    _view.CloseDataflowSegmentItemInformation();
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

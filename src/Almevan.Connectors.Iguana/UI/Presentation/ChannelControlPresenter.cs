/*
 * Drives the channel editor's tabs. DisplayData stores a channel on the view and clears four
 * per-tab flags. DisplayData and every SelectedTabChanged event then call InitializeView, which
 * fills only the selected tab, and only the first time that tab is seen for the current channel.
 * The source and destination tabs pick their control from the runtime type of the model the
 * channel returns, so database, file, LLP listener and channel models each get their own control.
 * RegisterView must run before DisplayData, because both go through the stored view. Exceptions in
 * these entry points are handed to ManageException and are not rethrown.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelControlView: shows the tab (summary, source, filter, destination) the user
    /// selects, with the control that fits the channel's source and destination types.
    /// </summary>
    public class ChannelControlPresenter : PresenterBase
    {
        #region Members

        private IChannelControlView _view = null;
        /// <summary>
        /// One flag per tab. A flag becomes true once that tab has been filled for the current
        /// channel. DisplayData resets all four, so a newly shown channel refills each tab when it
        /// is next selected.
        /// </summary>
        private bool _summaryShown;
        private bool _sourceShown;
        private bool _filterShown;
        private bool _destinationShown;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IChannelControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _view.SelectedTabChanged += View_SelectedTabChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.SelectedTabChanged -= View_SelectedTabChanged;
            }
        }

        /// <summary>
        /// Shows the channel in the view.
        /// </summary>
        public void DisplayData(ChannelModel channel)
        {
            try
            {
                // The channel goes onto the view first because InitializeView reads it back from
                // there. The flags are cleared so that tabs filled for a previous channel are
                // filled again.
                _view.Channel = channel;
                _summaryShown = false;
                _sourceShown = false;
                _filterShown = false;
                _destinationShown = false;

                InitializeView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Events handlers

        private void View_SelectedTabChanged(object sender, EventArgs e)
        {
            try
            {
                InitializeView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the selected tab the first time it is shown.
        /// </summary>
        private void InitializeView()
        {
            // With no channel, nothing is filled and no flag is set, so every tab is still filled
            // once a channel is displayed.
            if (_view.Channel == null)
            {
                return;
            }

            switch (_view.SelectedTabChannelSection)
            {
                case TabChannelSection.Source:
                    if (!_sourceShown)
                    {
                        ShowSource(_view.Channel.GetSourceModel());
                        // The flag is set only after the show call returns. If filling throws, the
                        // flag stays false and the next tab change tries again.
                        _sourceShown = true;
                    }
                    break;
                case TabChannelSection.Filter:
                    if (!_filterShown)
                    {
                        _view.ShowChannelFilterControl().DisplayData(_view.Channel);
                        _filterShown = true;
                    }
                    break;
                case TabChannelSection.Destination:
                    if (!_destinationShown)
                    {
                        ShowDestination(_view.Channel.GetDestinationModel());
                        _destinationShown = true;
                    }
                    break;
                // Covers the summary tab and any section value not matched above.
                default:
                    if (!_summaryShown)
                    {
                        _view.ShowChannelSummaryControl().DisplayData(_view.Channel);
                        _summaryShown = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the control that fits the channel source.
        /// </summary>
        private void ShowSource(ChannelBaseModel source)
        {
            // Dispatch is by runtime type. A null model, or one of any other type, shows no
            // control, yet the caller still marks the source tab as shown.
            if (source is ChannelDatabaseModel)
            {
                _view.ShowChannelDatabaseSourceControl().DisplayData((ChannelDatabaseModel)source);
            }
            else if (source is ChannelFileModel)
            {
                _view.ShowChannelFileSourceControl().DisplayData((ChannelFileModel)source);
            }
            else if (source is ChannelLLPListenerModel)
            {
                _view.ShowChannelLLPListenerSourceControl().DisplayData((ChannelLLPListenerModel)source);
            }
            else if (source is ChannelChannelModel)
            {
                _view.ShowChannelChannelSourceControl().DisplayData((ChannelChannelModel)source);
            }
        }

        /// <summary>
        /// Shows the control that fits the channel destination.
        /// </summary>
        private void ShowDestination(ChannelBaseModel destination)
        {
            // Three destination kinds are handled. Any other model, or null, leaves the tab
            // without a control.
            if (destination is ChannelDatabaseModel)
            {
                _view.ShowChannelDatabaseDestinationControl().DisplayData((ChannelDatabaseModel)destination);
            }
            else if (destination is ChannelFileModel)
            {
                _view.ShowChannelFileDestinationControl().DisplayData((ChannelFileModel)destination);
            }
            else if (destination is ChannelChannelModel)
            {
                _view.ShowChannelChannelDestinationControl().DisplayData((ChannelChannelModel)destination);
            }
        }

        #endregion
    }
}

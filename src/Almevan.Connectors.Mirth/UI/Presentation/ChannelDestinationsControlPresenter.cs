/*
 * Presenter that keeps a channel-destinations view in step with a channel model and opens editors
 * for the destination connector the user picks. RegisterView must succeed before the other methods
 * run, because they all go through the stored view. After that it handles three view events: a
 * selection change opens an editor for that connector's type, and the two task clicks open a
 * filter or transformer window titled with the channel and connector names. The handlers read the
 * channel and selected connector back from the view, so DisplayData and SetSelectedConnector
 * supply their state.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This class handles the business parts of an IChannelDestinationsControlView.
    /// </summary>
    public class ChannelDestinationsControlPresenter : PresenterBase
    {
        private IChannelDestinationsControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Registers a view for this presenter
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IChannelDestinationsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Fields are stored and handlers attached only when the base class accepted the
                // view; otherwise the presenter keeps its earlier state.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ConnectorsSelectionChanged += View_ConnectorsSelectionChanged;
                    _view.FilterTaskClick += View_FilterTaskClick;
                    _view.TransformerTaskClick += View_TransformerTaskClick;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view from this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Skips detaching when no view was ever stored, so calling this before a
                // successful registration does nothing.
                if (_view != null)
                {
                    _view.ConnectorsSelectionChanged -= View_ConnectorsSelectionChanged;
                    _view.FilterTaskClick -= View_FilterTaskClick;
                    _view.TransformerTaskClick -= View_TransformerTaskClick;
                }
            }
            catch { }
        }

        public void DisplayData(ChannelModel channel)
        {
            try
            {
                // The filter and transformer handlers later read this channel's Name to build
                // their window titles.
                _view.Channel = channel;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void SetSelectedConnector(ConnectorBaseModel destinationConnector)
        {
            // Unlike the other members, this has no try/catch, so exceptions reach the caller
            // instead of ManageException.
            _view.SelectedConnector = destinationConnector;
        }

        private void View_ConnectorsSelectionChanged(Object sender, ObjectEventArgs e)
        {
            try
            {
                // The event carries an untyped object; null or anything that is not a
                // ConnectorBaseModel is ignored.
                ConnectorBaseModel connectorBaseModel = e.Object as ConnectorBaseModel;
                if (connectorBaseModel != null)
                {
                    InitializeConnectorControl(connectorBaseModel);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_FilterTaskClick(Object sender, EventArgs e)
        {
            try
            {
                // With no connector selected, the click opens nothing.
                if (_view.SelectedConnector != null)
                {
                    // The resource text is a format pattern: channel name fills {0} and connector
                    // name fills {1}, so "{0} / {1}" with channel "Lab" and connector "Archive"
                    // gives "Lab / Archive".
                    String windowTitle = String.Format(ResourceUtil.GetResource(_resourceManager, "lblChannelDestinationControlFilterTitle"),
                        _view.Channel.Name, _view.SelectedConnector.Name);

                    // The view opens the window and returns its editor, which is then filled with
                    // the selected connector's filter.
                    var filterControlView = _view.ShowFilterControl(windowTitle);
                    filterControlView.DisplayData(_view.SelectedConnector.Filter);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_TransformerTaskClick(Object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedConnector != null)
                {
                    String windowTitle = String.Format(ResourceUtil.GetResource(_resourceManager, "lblChannelDestinationControlTransformerTitle"),
                        _view.Channel.Name, _view.SelectedConnector.Name);

                    // Same flow as the filter click, using the transformer title and the
                    // connector's Transformer.
                    var transformerControlView = _view.ShowTransformerControl(windowTitle);
                    transformerControlView.DisplayData(_view.SelectedConnector.Transformer);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void InitializeConnectorControl(ConnectorBaseModel connector)
        {
            // Only ChannelWriter and FileWriter open an editor; any other type shows nothing. Each
            // cast yields null if the model's class does not match its ConnectorType.
            switch (connector.ConnectorType)
            {
                case ConnectorType.ChannelWriter:
                    var channelWriterView = _view.ShowConnectorChannelWriterControl();
                    channelWriterView.DisplayData(connector as ConnectorChannelWriterModel);
                    break;
                case ConnectorType.FileWriter:
                    var fileWriterView = _view.ShowConnectorFileWriterControl();
                    fileWriterView.DisplayData(connector as ConnectorFileWriterModel);
                    break;
            }
        }
    }
}

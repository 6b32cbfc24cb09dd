/*
 * Shows a channel's source connector in a view: after RegisterView wires the view's events,
 * DisplayData puts the channel on the view and opens the settings control that matches the source
 * connector's type. The filter and transformer task clicks each open a child control, titled from
 * a resource string, and hand it the source connector's Filter or Transformer. The channel is kept
 * only on the view, so DisplayData must run before either task is clicked. RegisterView must run
 * before anything else, because every other method reads _view.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ChannelSourceControlPresenter : PresenterBase
	{
		private IChannelSourceControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(IChannelSourceControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// Fields are stored and handlers attached only when the base class accepted the
				// view; if it did not, _view stays null.
				if (base.IsViewRegistered)
				{
					this._view = view;
					this._resourceManager = resourceManager;
					this._view.ConnectorTypeSelectionChanged += new EventHandler<ObjectEventArgs>(this.View_ConnectorTypeSelectionChanged);
					this._view.FilterTaskClick += new EventHandler(this.View_FilterTaskClick);
					this._view.TransformerTaskClick += new EventHandler(this.View_TransformerTaskClick);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		public void UnregisterView()
		{
			try
			{
				if (this._view != null)
				{
					// Removing a newly created delegate still works, because delegates compare
					// equal when they wrap the same method on the same target. These lines
					// therefore detach the handlers added in RegisterView.
					this._view.ConnectorTypeSelectionChanged -= new EventHandler<ObjectEventArgs>(this.View_ConnectorTypeSelectionChanged);
					this._view.FilterTaskClick -= new EventHandler(this.View_FilterTaskClick);
					this._view.TransformerTaskClick -= new EventHandler(this.View_TransformerTaskClick);
				}
			}
			catch
			{
			}
		}
		public void DisplayData(ChannelModel channel)
		{
			try
			{
				this._view.Channel = channel;
				this.InitializeConnectorControl();
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void View_ConnectorTypeSelectionChanged(object sender, ObjectEventArgs e)
		{
		}
		private void View_FilterTaskClick(object sender, EventArgs e)
		{
			try
			{
				// The channel name is the only argument to the format string read from the
				// resources, and the result becomes the task's title.
				string taskName = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblChannelSourceControlFilterTitle"), this._view.Channel.Name);
				var filterControlView = this._view.ShowFilterControl(taskName);
				filterControlView.DisplayData(this._view.Channel.SourceConnector.Filter);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void View_TransformerTaskClick(object sender, EventArgs e)
		{
			try
			{
				string taskName = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblChannelSourceControlTransformerTitle"), this._view.Channel.Name);
				var transformerControlView = this._view.ShowTransformerControl(taskName);
				transformerControlView.DisplayData(this._view.Channel.SourceConnector.Transformer);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void InitializeConnectorControl()
		{
			// If there is no source connector, or its type is neither FileReader nor LLPListener,
			// no connector control is shown.
			if (this._view.Channel.SourceConnector != null)
			{
				switch (this._view.Channel.SourceConnector.ConnectorType)
				{
				case ConnectorType.FileReader:
				{
					var connectorFileReaderControlView = this._view.ShowConnectorFileReaderControl();
					connectorFileReaderControlView.DisplayData(this._view.Channel.SourceConnector as ConnectorFileReaderModel);
					return;
				}
				case ConnectorType.LLPListener:
				{
					var connectorLLPListenerControlView = this._view.ShowConnectorLLPListenerControl();
					connectorLLPListenerControlView.DisplayData(this._view.Channel.SourceConnector as ConnectorLLPListenerModel);
					return;
				}
				default:
					return;
				}
			}
		}
	}
}

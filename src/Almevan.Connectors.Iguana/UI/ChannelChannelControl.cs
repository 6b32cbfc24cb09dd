/*
 * Shows a channel model's linked channels in a grid and offers further channels in a combo box,
 * with label texts switched between source and destination wording by the model's runtime type.
 * The control never edits the model itself: picking a combo item, deleting a grid row or deleting
 * all rows only raises AddChannel_Clicked, DeleteChannel_Clicked or DeleteChannels_Clicked, and
 * the presenter given to the constructor is registered with this view. Assigning Channel moves the
 * PropertyChanged subscription to the new model, rebinds grid and combo, then refreshes labels and
 * emphasis. Dispose in the designer part removes these handlers, clears the bindings and
 * unregisters the view from the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI
{
	public partial class ChannelChannelControl : BaseControl, IChannelChannelControlView
	{
		private ChannelChannelControlPresenter _presenter;
		private ChannelChannelModel _channel;

		public event EventHandler<ObjectEventArgs> AddChannel_Clicked;
		public event EventHandler<ObjectEventArgs> DeleteChannel_Clicked;
		public event EventHandler<EventArgs> DeleteChannels_Clicked;

		public ChannelChannelControl(ChannelChannelControlPresenter presenter)
		{
			InitializeComponent();
			_presenter = presenter;

			// Runs after InitializeComponent, so the child controls already exist when the
			// presenter receives this view.
			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		private void cboAddChannel_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// The chosen item itself, an entry of Channel.AvailableChannels, is handed on; the
			// control does not add it to ChannelEntries.
			OnAddChannel_Clicked(this, new ObjectEventArgs(cboAddChannel.SelectedItem));
			// SelectionChangeCommitted fires only on user selection, so clearing it here does not
			// raise the event again, and it lets the same entry be picked again later.
			cboAddChannel.SelectedItem = null;
		}

		private void grdChannels_DeleteClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			// The row to delete is taken from the grid's current data-bound item, not from the
			// cell event arguments.
			OnDeleteChannel_Clicked(this, new ObjectEventArgs(grdChannels.GetCurrentDataBoundItem()));
		}

		private void grdChannels_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteChannels_Clicked(this, EventArgs.Empty);
		}

		private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Only emphasis changes are handled; other property changes need no work here
				// because the grid and combo follow their bound data.
				if (e.PropertyName == ChannelBaseModel.PROPERTY_EMPHASIZE_PROPERTIES)
				{
					RefreshEmphasize();
				}
			}
			catch (Exception ex)
			{
				// Errors are logged rather than rethrown, so they do not propagate back into the
				// model's PropertyChanged raiser.
				ErrorUtil.LogError(ex);
			}
		}

		public ChannelChannelModel Channel
		{
			get { return _channel; }
			set
			{
				//stop listening to this channel's events
				if (_channel != null)
				{
					// The old model is unsubscribed before being replaced, so its later changes no
					// longer reach this control or keep it referenced.
					_channel.PropertyChanged -= Channel_PropertyChanged;
				}

				// Null is accepted: bindings are then cleared, labels show destination wording and
				// no emphasis is applied.
				_channel = value;

				//start listening to this channel's events
				if (_channel != null)
				{
					_channel.PropertyChanged += Channel_PropertyChanged;
				}

				//reset all bindings with the new channel data
				ResetAllBindings();

				//refresh any visiblity logic that is using the new data
				RefreshVisibility();

				//refresh all emphasize logic using the new data
				RefreshEmphasize();
			}
		}

		private void OnAddChannel_Clicked(object sender, ObjectEventArgs e)
		{
			// Raising is skipped when nothing has subscribed.
			if (AddChannel_Clicked != null)
			{
				AddChannel_Clicked(sender, e);
			}
		}

		private void OnDeleteChannel_Clicked(object sender, ObjectEventArgs e)
		{
			if (DeleteChannel_Clicked != null)
			{
				DeleteChannel_Clicked(sender, e);
			}
		}

		private void OnDeleteChannels_Clicked(object sender, EventArgs e)
		{
			if (DeleteChannels_Clicked != null)
			{
				DeleteChannels_Clicked(sender, e);
			}
		}

		private void RefreshVisibility()
		{
			// Anything other than a ChannelChannelSourceModel, null included, gets destination
			// texts; for example a null Channel sets lblChannels to the
			// lblChannelChannelControlChannelsDestination resource.
			bool isSource = Channel is ChannelChannelSourceModel;

			//лейбл сверху, когда старт или конец канала
			string lblSourceChannelType =
					ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelChannelControlChannelTypeSource");
			string lblDestChannelTypeValue =
					ResourceUtil.GetResource(Resource.ResourceManager,
																	 "lblChannelChannelControlChannelTypeDestination");
			//Текст сверху, когда старт или конец канала
			string lblSourceChannelTypeValue =
					ResourceUtil.GetResource(Resource.ResourceManager,
																	 "lblChannelChannelControlChannelTypeValueSource");
			string lblDestChannelTypeValueValue =
					ResourceUtil.GetResource(Resource.ResourceManager,
																	 "lblChannelChannelControlChannelTypeValueDestination");
			//Лейбл для таблички с каналами-источниками
			string lblChannelsSource = ResourceUtil.GetResource(Resource.ResourceManager,
																													"lblChannelChannelControlChannelsSource");
			//Лейбл для таблички с каналами-приёмниками
			string lblChannelsDestination = ResourceUtil.GetResource(Resource.ResourceManager,
																															 "lblChannelChannelControlChannelsDestination");
			//Лейбл для комбобокса для выбора канала-источника
			string lblChannelsSourceAddChannel =
					ResourceUtil.GetResource(Resource.ResourceManager,
																	 "lblChannelChannelControlAddChannelSource");
			//Лейбл для комбобокса для выбора канала-приёмника
			string lblChannelsDestinationAddChannel =
					ResourceUtil.GetResource(Resource.ResourceManager,
																	 "lblChannelChannelControlAddChannelDestination");

			lblChannelType.Text = isSource ? lblSourceChannelType : lblDestChannelTypeValue;
			lblChannelTypeValue.Text = isSource ? lblSourceChannelTypeValue : lblDestChannelTypeValueValue;
			lblChannels.Text = isSource ? lblChannelsSource : lblChannelsDestination;
			lblAddChannel.Text = isSource ? lblChannelsSourceAddChannel : lblChannelsDestinationAddChannel;
		}

		private void ClearAllBindings()
		{
			// Also used by Dispose, so both controls drop their references to the model's
			// collections.
			grdChannels.DataSource = null;

			cboAddChannel.DataSource = null;
		}

		private void ResetAllBindings()
		{
			//clear the old bindings
			ClearAllBindings();

			if (Channel != null)
			{
				// The grid is bound through a BindingSource, while the combo uses the list
				// directly and shows each item's Name, as set in the designer.
				grdChannels.DataSource = new BindingSource { DataSource = Channel.ChannelEntries };
				cboAddChannel.DataSource = Channel.AvailableChannels;
			}
		}

		private void RefreshEmphasize()
		{
			// A null Channel yields an empty set rather than null, so SetControlEmphasis always
			// receives a collection.
			HashSet<ChannelPropertyType> emphasized = (Channel != null) ? Channel.EmphasizeProperties : new HashSet<ChannelPropertyType>();

			//set emphasize on the controls based on the channel
			ControlEmphasisUtil.SetControlEmphasis(emphasized, GetPropertyMapping());
		}

		private Dictionary<ChannelPropertyType, Control> GetPropertyMapping()
		{
			var mapping = new Dictionary<ChannelPropertyType, Control>
										{
										};

			return mapping;
		}
	}
}

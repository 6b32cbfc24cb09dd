/*
 * Holds the list of channel rows a user picks from and republishes its list changes as the single
 * Entries_Changed event. Entries is created on first access, and that access also subscribes the
 * list handler. The constructor and SelectChannelIds both go through Entries. GetSelectedItems
 * reads back the rows whose Selected flag is set.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ChannelDefinitionModel
	{
		public event EventHandler<EventArgs> Entries_Changed;

		private CxBindingList<ChannelDefinitionEntryModel> _entries;

		public ChannelDefinitionModel()
		{
		}

		public ChannelDefinitionModel( List<ChannelDefinition> channelDefinitions )
		{
			if ( channelDefinitions != null )
			{
				foreach ( var channelDefinition in channelDefinitions )
				{
					// Rows added here raise ListChanged before any caller could have subscribed to
					// Entries_Changed.
					Entries.Add( new ChannelDefinitionEntryModel( channelDefinition ) );
				}
			}
		}

		~ChannelDefinitionModel()
		{
			if ( _entries != null )
			{
				_entries.ListChanged -= Entries_ListChanged;
				_entries.Clear();
			}
		}

		private void Entries_ListChanged( object sender, ListChangedEventArgs e )
		{
			var changedType = e.ListChangedType;
			// Moves and property-descriptor changes are dropped; only these four kinds reach
			// Entries_Changed, with this model as sender.
			if ( changedType == ListChangedType.ItemAdded ||
				 changedType == ListChangedType.ItemChanged ||
				 changedType == ListChangedType.ItemDeleted ||
				 changedType == ListChangedType.Reset )
				OnEntries_Changed( this, e );
		}

		public CxBindingList<ChannelDefinitionEntryModel> Entries
		{
			get
			{
				if ( _entries == null )
				{
					_entries = new CxBindingList<ChannelDefinitionEntryModel>();
					_entries.ListChanged += Entries_ListChanged;
				}
				return _entries;
			}
		}

		public List<ChannelDefinitionEntryModel> GetSelectedItems()
		{
			return Entries.Where( p => p.Selected ).ToList();
		}

		public void SelectChannelIds( DataImporterConfigurationSelection initialSelection )
		{
			if ( initialSelection != null )
			{
				foreach ( var channelDefinition in Entries )
				{
					// Matching rows are switched on, but non-matching rows are left as they are,
					// so earlier selections persist.
					if ( initialSelection.ChannelIds.Contains( channelDefinition.Id ) )
						channelDefinition.Selected = true;
				}
			}
		}

		protected void OnEntries_Changed( object sender, EventArgs e )
		{
			if ( Entries_Changed != null )
				Entries_Changed( sender, e );
		}
	}
}

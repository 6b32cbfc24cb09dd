/*
 * Wraps one ChannelDefinition as a selectable row for data binding, raising PropertyChanged with
 * the PROPERTY_* names when Selected, Id or Name actually change. Selected lives only in this
 * model, while Id and Name read and write straight through to the wrapped definition. Both read as
 * empty when no definition is wrapped.
 */
using System.ComponentModel;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ChannelDefinitionEntryModel : INotifyPropertyChanged
	{
		public const string PROPERTY_SELECTED = "Selected";

		public const string PROPERTY_ID = "Id";

		public const string PROPERTY_NAME = "Name";

		private bool _selected;

		private ChannelDefinition _channelDefinition;

		public event PropertyChangedEventHandler PropertyChanged;

		public ChannelDefinitionEntryModel() { }

		public ChannelDefinitionEntryModel( ChannelDefinition channelDefinition )
		{
			_channelDefinition = channelDefinition;
		}

		public bool Selected
		{
			get => _selected;
			set
			{
				// Assigning the current value is ignored, so no notification is raised for it.
				if ( value != _selected )
				{
					_selected = value;
					OnPropertyChanged( PROPERTY_SELECTED );
				}
			}
		}

		public string Id
		{
			get => _channelDefinition == null ? string.Empty : _channelDefinition.Id;
			set
			{
				// A null Id is stored as empty, which matches what the getter returns when no
				// definition is wrapped.
				value = value == null ? string.Empty : value;
				if ( value != Id )
				{
					_channelDefinition.Id = value;
					OnPropertyChanged( PROPERTY_ID );
				}
			}
		}

		public string Name
		{
			get => _channelDefinition == null ? string.Empty : _channelDefinition.Name;
			set
			{
				if ( value != Name )
				{
					_channelDefinition.Name = value;
					OnPropertyChanged( PROPERTY_NAME );
				}
			}
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}
	}
}

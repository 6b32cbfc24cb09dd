/*
 * Exposes the importer settings stored on a BaseDataAccessConnection: the database connection name
 * as a parameter, and the channel id list and date range as text arguments. Setters write only
 * when a connection is wrapped and the value differs, and then raise PropertyChanged.
 * UpdateChannelIds turns the rows picked in the channel list into the ChannelId text.
 */
using Almevan.Connectors.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class DataImporterConfigurationModel : INotifyPropertyChanged
	{
		public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

		public const string PROPERTY_CHANNEL_ID = "ChannelId";

		public const string PROPERTY_START_DATE = "StartDate";

		public const string PROPERTY_END_DATE = "EndDate";

		/// <summary>
		/// Dates are stored as text in this pattern, so anything finer than a second is lost on
		/// write.
		/// </summary>
		public const string FORMAT_DATE = "yyyy-MM-dd HH:mm:ss";

		private BaseDataAccessConnection _dataAccessConnection;

		public event PropertyChangedEventHandler PropertyChanged;

		public DataImporterConfigurationModel() { }

		public DataImporterConfigurationModel( BaseDataAccessConnection dataAccessConnection )
		{
			_dataAccessConnection = dataAccessConnection;
		}

		public string DatabaseConnectionName
		{
			get => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue( PROPERTY_DATABASE_CONNECTION_NAME );
		}

		public string ChannelId
		{
			get => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetArgumentValue( PROPERTY_CHANNEL_ID );
			set
			{
				value = value == null ? string.Empty : value;
				if ( _dataAccessConnection != null && value != ChannelId )
				{
					_dataAccessConnection.SetArgumentValue( PROPERTY_CHANNEL_ID, value, true, false );
					OnPropertyChanged( PROPERTY_CHANNEL_ID );
				}
			}
		}

		public DateTime StartDate
		{
			// Without a connection the start falls back to DateUtil.Yesterday. Otherwise the
			// stored argument is read with FORMAT_DATE, and DateUtil.Yesterday is passed in as the
			// default.
			get => _dataAccessConnection == null ? DateUtil.Yesterday : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue( _dataAccessConnection, PROPERTY_START_DATE, FORMAT_DATE, DateUtil.Yesterday, true, false );
			set
			{
				if ( _dataAccessConnection != null && value != StartDate )
				{
					_dataAccessConnection.SetArgumentValue( PROPERTY_START_DATE, value.ToString( FORMAT_DATE ), true, false );
					OnPropertyChanged( PROPERTY_START_DATE );
				}
			}
		}

		public DateTime EndDate
		{
			// Follows StartDate, using DateUtil.EndOfTheDay as both the fallback and the default
			// passed in.
			get => _dataAccessConnection == null ? DateUtil.EndOfTheDay : BaseDataAccessConnectionUtil.GetDateTimeArgumentValue( _dataAccessConnection, PROPERTY_END_DATE, FORMAT_DATE, DateUtil.EndOfTheDay, true, false );
			set
			{
				if ( _dataAccessConnection != null && value != EndDate )
				{
					_dataAccessConnection.SetArgumentValue( PROPERTY_END_DATE, value.ToString( FORMAT_DATE ), true, false );
					OnPropertyChanged( PROPERTY_END_DATE );
				}
			}
		}

		public BaseDataAccessConnection GetObjectFromModel()
		{
			return _dataAccessConnection;
		}

		public void UpdateChannelIds( System.Collections.Generic.List<ChannelDefinitionEntryModel> channelDefinitions )
		{
			if ( channelDefinitions != null )
			{
				// Each id is quoted and joined with a comma and a space, so ids A1 and B2 give
				// 'A1', 'B2'. An empty list gives an empty string, which is also what the null
				// assignment below ends up storing.
				ChannelId = string.Join( ", ", channelDefinitions.Select( p => $"'{p.Id}'" ).ToArray() );
			}
			else
			{
				ChannelId = null;
			}
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}
	}
}

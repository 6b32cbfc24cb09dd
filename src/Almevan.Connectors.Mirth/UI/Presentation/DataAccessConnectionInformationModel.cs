/*
 * Presents a BaseDataAccessConnection to the UI: Id, Name and Type are read-only pass-throughs,
 * and DatabaseConnectionName is kept as the connection's parameter of that name.
 * DataSourceOrServer resolves that name through the application-wide common settings.
 * GetObjectFromModel hands back the same wrapped instance, so edits made through the setter are
 * already on it.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.ComponentModel;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class DataAccessConnectionInformationModel : INotifyPropertyChanged
	{
		public const string PROPERTY_ID = "Id";

		public const string PROPERTY_NAME = "Name";

		public const string PROPERTY_TYPE = "Type";

		public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

		private BaseDataAccessConnection _dataAccessConnection;

		public event PropertyChangedEventHandler PropertyChanged;

		public DataAccessConnectionInformationModel() { }

		public DataAccessConnectionInformationModel( BaseDataAccessConnection dataAccessConnection )
		{
			_dataAccessConnection = dataAccessConnection;
		}

		public string Id => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Id;

		public string Name => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Name;

		public string Type => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.Type;

		public string DatabaseConnectionName
		{
			get => _dataAccessConnection == null ? string.Empty : _dataAccessConnection.GetParameterValue( PROPERTY_DATABASE_CONNECTION_NAME );
			set
			{
				// Null is treated as empty so that it compares equal to the getter's empty result.
				// With no wrapped connection the assignment is ignored and nothing is raised.
				value = value == null ? string.Empty : value;
				if ( _dataAccessConnection != null && value != DatabaseConnectionName )
				{
					_dataAccessConnection.SetParameterValue( PROPERTY_DATABASE_CONNECTION_NAME, value, true, false );
					OnPropertyChanged( PROPERTY_DATABASE_CONNECTION_NAME );
				}
			}
		}

		public string DataSourceOrServer
		{
			get
			{
				var databaseConnectionName = DatabaseConnectionName;
				// An empty name and a name with no matching connection both yield an empty string.
				if ( !string.IsNullOrEmpty( databaseConnectionName ) )
				{
					var databaseConnection = ApplicationContext.Instance.CommonSettings.GetDatabaseConnectionByName( databaseConnectionName );

					if ( databaseConnection != null )
						return databaseConnection.GetDataSourceOrServer();
				}

				return string.Empty;
			}
		}

		public BaseDataAccessConnection GetObjectFromModel()
		{
			return _dataAccessConnection;
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}
	}
}

using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the database destination of a channel.
    /// </summary>
    public class ChannelDatabaseDestinationModel : ChannelDatabaseModel
    {
        #region Declarations

        public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType>()
        {
            ChannelPropertyType.DstDatabaseApi,
            ChannelPropertyType.DstDataSource,
            ChannelPropertyType.DstDatabaseUserName,
            ChannelPropertyType.DstDatabasePassword,
            ChannelPropertyType.DstParserVmdPath,
            ChannelPropertyType.DstMaxReconnectsChoiceBox,
            ChannelPropertyType.DstMaxReconnects,
            ChannelPropertyType.DstReconnectInterval
        };

        private ChannelDestination _channel;

        #endregion

        #region Constructors

        public ChannelDatabaseDestinationModel(ChannelDestination channel)
        {
            _channel = channel ?? new ChannelDestination();
        }

        #endregion

        #region Properties

        public override DatabaseAPI DatabaseAPI
        {
            get { return _channel.ToDatabase.DstDatabaseApi; }
            set
            {
                if (value != _channel.ToDatabase.DstDatabaseApi)
                {
                    _channel.ToDatabase.DstDatabaseApi = value;
                    OnPropertyChanged(PROPERTY_DATABASE_API);
                }
            }
        }

        public override string DataSource
        {
            get { return _channel.ToDatabase.DstDataSource; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.ToDatabase.DstDataSource)
                {
                    _channel.ToDatabase.DstDataSource = value;
                    OnPropertyChanged(PROPERTY_DATASOURCE);
                }
            }
        }

        public override string Username
        {
            get { return _channel.ToDatabase.DstDatabaseUserName; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.ToDatabase.DstDatabaseUserName)
                {
                    _channel.ToDatabase.DstDatabaseUserName = value;
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        public override string Password
        {
            get { return _channel.ToDatabase.DstDatabasePassword; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.ToDatabase.DstDatabasePassword)
                {
                    _channel.ToDatabase.DstDatabasePassword = value;
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        public override string GeneratorVMDPath
        {
            get { return _channel.ToDatabase.DstParserVmdPath; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.ToDatabase.DstParserVmdPath)
                {
                    _channel.ToDatabase.DstParserVmdPath = value;
                    OnPropertyChanged(PROPERTY_GENERATOR_VMD_PATH);
                }
            }
        }

        public override MaxReconnectsType MaxReconnectsType
        {
            get { return _channel.ToDatabase.DstMaxReconnectsChoiceBox; }
            set
            {
                if (value != _channel.ToDatabase.DstMaxReconnectsChoiceBox)
                {
                    _channel.ToDatabase.DstMaxReconnectsChoiceBox = value;
                    OnPropertyChanged(PROPERTY_MAX_RECONNECTS_TYPE);
                }
            }
        }

        public override int MaxReconnects
        {
            get { return _channel.ToDatabase.DstMaxReconnects; }
            set
            {
                if (value != _channel.ToDatabase.DstMaxReconnects)
                {
                    _channel.ToDatabase.DstMaxReconnects = value;
                    OnPropertyChanged(PROPERTY_MAX_RECONNECTS);
                }
            }
        }

        public override int ReconnectInterval
        {
            get { return _channel.ToDatabase.DstReconnectInterval; }
            set
            {
                if (value != _channel.ToDatabase.DstReconnectInterval)
                {
                    _channel.ToDatabase.DstReconnectInterval = value;
                    OnPropertyChanged(PROPERTY_RECONNECT_INTERVAL);
                }
            }
        }

        public override HashSet<ChannelPropertyType> Properties
        {
            get { return PROPERTIES; }
        }

        #endregion

        #region Overridden Methods

        public override object GetObjectFromModel()
        {
            return _channel;
        }

        #endregion
    }
}

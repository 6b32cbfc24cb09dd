using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the database source of a channel.
    /// </summary>
    public class ChannelDatabaseSourceModel : ChannelDatabaseModel
    {
        #region Declarations

        public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType>()
        {
            ChannelPropertyType.SrcDatabaseApi,
            ChannelPropertyType.SrcDataSource,
            ChannelPropertyType.SrcDatabaseUserName,
            ChannelPropertyType.SrcDatabasePassword,
            ChannelPropertyType.SrcGeneratorVmdPath,
            ChannelPropertyType.SrcMaxReconnectsChoiceBox,
            ChannelPropertyType.SrcMaxReconnects,
            ChannelPropertyType.SrcReconnectInterval
        };

        private ChannelSource _channel;

        #endregion

        #region Constructors

        public ChannelDatabaseSourceModel(ChannelSource channel)
        {
            _channel = channel ?? new ChannelSource();
        }

        #endregion

        #region Properties

        public override DatabaseAPI DatabaseAPI
        {
            get { return _channel.FromDatabase.SrcDatabaseApi; }
            set
            {
                if (value != _channel.FromDatabase.SrcDatabaseApi)
                {
                    _channel.FromDatabase.SrcDatabaseApi = value;
                    OnPropertyChanged(PROPERTY_DATABASE_API);
                }
            }
        }

        public override string DataSource
        {
            get { return _channel.FromDatabase.SrcDataSource; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.FromDatabase.SrcDataSource)
                {
                    _channel.FromDatabase.SrcDataSource = value;
                    OnPropertyChanged(PROPERTY_DATASOURCE);
                }
            }
        }

        public override string Username
        {
            get { return _channel.FromDatabase.SrcDatabaseUserName; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.FromDatabase.SrcDatabaseUserName)
                {
                    _channel.FromDatabase.SrcDatabaseUserName = value;
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        public override string Password
        {
            get { return _channel.FromDatabase.SrcDatabasePassword; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.FromDatabase.SrcDatabasePassword)
                {
                    _channel.FromDatabase.SrcDatabasePassword = value;
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        public override string GeneratorVMDPath
        {
            get { return _channel.FromDatabase.SrcGeneratorVmdPath; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.FromDatabase.SrcGeneratorVmdPath)
                {
                    _channel.FromDatabase.SrcGeneratorVmdPath = value;
                    OnPropertyChanged(PROPERTY_GENERATOR_VMD_PATH);
                }
            }
        }

        public override MaxReconnectsType MaxReconnectsType
        {
            get { return _channel.FromDatabase.SrcMaxReconnectsChoiceBox; }
            set
            {
                if (value != _channel.FromDatabase.SrcMaxReconnectsChoiceBox)
                {
                    _channel.FromDatabase.SrcMaxReconnectsChoiceBox = value;
                    OnPropertyChanged(PROPERTY_MAX_RECONNECTS_TYPE);
                }
            }
        }

        public override int MaxReconnects
        {
            get { return _channel.FromDatabase.SrcMaxReconnects; }
            set
            {
                if (value != _channel.FromDatabase.SrcMaxReconnects)
                {
                    _channel.FromDatabase.SrcMaxReconnects = value;
                    OnPropertyChanged(PROPERTY_MAX_RECONNECTS);
                }
            }
        }

        public override int ReconnectInterval
        {
            get { return _channel.FromDatabase.SrcReconnectInterval; }
            set
            {
                if (value != _channel.FromDatabase.SrcReconnectInterval)
                {
                    _channel.FromDatabase.SrcReconnectInterval = value;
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

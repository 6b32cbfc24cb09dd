/*
 * Mirrors the destination model for a channel source, reading and writing the FromDatabase
 * settings of the wrapped ChannelSource. Setters store a value and raise PropertyChanged only when
 * it differs from the current getter result. GetObjectFromModel exposes the wrapped ChannelSource
 * to callers that need the domain object.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the database source of a channel.
    /// </summary>
    public class ChannelDatabaseSourceModel : ChannelDatabaseModel
    {
        #region Declarations

        /// <summary>
        /// A static set shared by every source model and returned by Properties. It holds the
        /// Src-prefixed counterparts of the destination model's property types.
        /// </summary>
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
            // Substituting a new ChannelSource for null means GetObjectFromModel always returns an
            // object.
            _channel = channel ?? new ChannelSource();
        }

        #endregion

        #region Properties

        public override DatabaseAPI DatabaseAPI
        {
            get { return _channel.FromDatabase.SrcDatabaseApi; }
            // A new value equal to the stored one causes neither a write to FromDatabase nor a
            // PropertyChanged event.
            set { SetValue(DatabaseAPI, value, v => _channel.FromDatabase.SrcDatabaseApi = v, PROPERTY_DATABASE_API); }
        }

        public override string DataSource
        {
            get { return _channel.FromDatabase.SrcDataSource; }
            // For example, if SrcDataSource is empty and the control sends null, null becomes
            // string.Empty, equals the stored value, and nothing happens.
            set { SetValue(DataSource, value ?? string.Empty, v => _channel.FromDatabase.SrcDataSource = v, PROPERTY_DATASOURCE); }
        }

        public override string Username
        {
            get { return _channel.FromDatabase.SrcDatabaseUserName; }
            set { SetValue(Username, value ?? string.Empty, v => _channel.FromDatabase.SrcDatabaseUserName = v, PROPERTY_USERNAME); }
        }

        public override string Password
        {
            get { return _channel.FromDatabase.SrcDatabasePassword; }
            set { SetValue(Password, value ?? string.Empty, v => _channel.FromDatabase.SrcDatabasePassword = v, PROPERTY_PASSWORD); }
        }

        public override string GeneratorVMDPath
        {
            get { return _channel.FromDatabase.SrcGeneratorVmdPath; }
            // Stored in SrcGeneratorVmdPath; the destination counterpart is DstParserVmdPath.
            set { SetValue(GeneratorVMDPath, value ?? string.Empty, v => _channel.FromDatabase.SrcGeneratorVmdPath = v, PROPERTY_GENERATOR_VMD_PATH); }
        }

        public override MaxReconnectsType MaxReconnectsType
        {
            get { return _channel.FromDatabase.SrcMaxReconnectsChoiceBox; }
            set { SetValue(MaxReconnectsType, value, v => _channel.FromDatabase.SrcMaxReconnectsChoiceBox = v, PROPERTY_MAX_RECONNECTS_TYPE); }
        }

        public override int MaxReconnects
        {
            get { return _channel.FromDatabase.SrcMaxReconnects; }
            // Stored unchanged: zero and negative values pass through as they are.
            set { SetValue(MaxReconnects, value, v => _channel.FromDatabase.SrcMaxReconnects = v, PROPERTY_MAX_RECONNECTS); }
        }

        public override int ReconnectInterval
        {
            get { return _channel.FromDatabase.SrcReconnectInterval; }
            set { SetValue(ReconnectInterval, value, v => _channel.FromDatabase.SrcReconnectInterval = v, PROPERTY_RECONNECT_INTERVAL); }
        }

        public override HashSet<ChannelPropertyType> Properties
        {
            get { return PROPERTIES; }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the same ChannelSource that was given to, or created by, the constructor.
        /// </summary>
        public override object GetObjectFromModel()
        {
            return _channel;
        }

        #endregion
    }
}

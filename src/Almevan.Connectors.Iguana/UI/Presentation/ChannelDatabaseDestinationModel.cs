/*
 * Adapts a channel destination's ToDatabase settings to the shared database presentation model.
 * Each property reads straight from ToDatabase and writes through SetValue, which stores the value
 * and raises PropertyChanged only when it differs from the current one. GetObjectFromModel hands
 * back the wrapped ChannelDestination, so edits made through this model show up on that object.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the database destination of a channel.
    /// </summary>
    public class ChannelDatabaseDestinationModel : ChannelDatabaseModel
    {
        #region Declarations

        /// <summary>
        /// A single static set shared by all instances and returned by Properties. It holds the
        /// Dst-prefixed property types, one for each setting this model exposes.
        /// </summary>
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
            // A null argument is replaced by a new ChannelDestination, so GetObjectFromModel never
            // returns null.
            _channel = channel ?? new ChannelDestination();
        }

        #endregion

        #region Properties

        public override DatabaseAPI DatabaseAPI
        {
            get { return _channel.ToDatabase.DstDatabaseApi; }
            // The current value comes from the getter, i.e. from what ToDatabase holds now.
            // Setting the same API again writes nothing and raises no notification.
            set { SetValue(DatabaseAPI, value, v => _channel.ToDatabase.DstDatabaseApi = v, PROPERTY_DATABASE_API); }
        }

        public override string DataSource
        {
            get { return _channel.ToDatabase.DstDataSource; }
            // Null is normalised to string.Empty before comparing, so this setter and the three
            // string setters below never store null.
            set { SetValue(DataSource, value ?? string.Empty, v => _channel.ToDatabase.DstDataSource = v, PROPERTY_DATASOURCE); }
        }

        public override string Username
        {
            get { return _channel.ToDatabase.DstDatabaseUserName; }
            set { SetValue(Username, value ?? string.Empty, v => _channel.ToDatabase.DstDatabaseUserName = v, PROPERTY_USERNAME); }
        }

        public override string Password
        {
            get { return _channel.ToDatabase.DstDatabasePassword; }
            set { SetValue(Password, value ?? string.Empty, v => _channel.ToDatabase.DstDatabasePassword = v, PROPERTY_PASSWORD); }
        }

        public override string GeneratorVMDPath
        {
            get { return _channel.ToDatabase.DstParserVmdPath; }
            // On the destination side, GeneratorVMDPath is stored in DstParserVmdPath, while the
            // source model stores it in SrcGeneratorVmdPath.
            set { SetValue(GeneratorVMDPath, value ?? string.Empty, v => _channel.ToDatabase.DstParserVmdPath = v, PROPERTY_GENERATOR_VMD_PATH); }
        }

        public override MaxReconnectsType MaxReconnectsType
        {
            get { return _channel.ToDatabase.DstMaxReconnectsChoiceBox; }
            set { SetValue(MaxReconnectsType, value, v => _channel.ToDatabase.DstMaxReconnectsChoiceBox = v, PROPERTY_MAX_RECONNECTS_TYPE); }
        }

        public override int MaxReconnects
        {
            get { return _channel.ToDatabase.DstMaxReconnects; }
            // Integers are stored as given; this model enforces no range on them.
            set { SetValue(MaxReconnects, value, v => _channel.ToDatabase.DstMaxReconnects = v, PROPERTY_MAX_RECONNECTS); }
        }

        public override int ReconnectInterval
        {
            get { return _channel.ToDatabase.DstReconnectInterval; }
            set { SetValue(ReconnectInterval, value, v => _channel.ToDatabase.DstReconnectInterval = v, PROPERTY_RECONNECT_INTERVAL); }
        }

        public override HashSet<ChannelPropertyType> Properties
        {
            get { return PROPERTIES; }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the wrapped instance itself, so the caller sees every value set through this
        /// model.
        /// </summary>
        public override object GetObjectFromModel()
        {
            return _channel;
        }

        #endregion
    }
}

/*
 * Base for the database source and destination models. It declares the connection and reconnect
 * settings each subclass must store, and decides direction by testing the runtime type. The string
 * fields hold the names of those settings.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public abstract class ChannelDatabaseModel : ChannelBaseModel
    {
        #region Public Constants

        /// <summary>
        /// Each string equals the name of one abstract property below, for example
        /// PROPERTY_DATASOURCE is "DataSource", so a name can be matched to its property.
        /// </summary>
        public static string PROPERTY_DATABASE_API = "DatabaseAPI";
        public static string PROPERTY_DATASOURCE = "DataSource";
        public static string PROPERTY_USERNAME = "Username";
        public static string PROPERTY_PASSWORD = "Password";
        public static string PROPERTY_GENERATOR_VMD_PATH = "GeneratorVMDPath";
        public static string PROPERTY_MAX_RECONNECTS_TYPE = "MaxReconnectsType";
        public static string PROPERTY_MAX_RECONNECTS = "MaxReconnects";
        public static string PROPERTY_RECONNECT_INTERVAL = "ReconnectInterval";

        #endregion

        #region Public Properties

        public override bool IsSourceChannel
        {
            get
            {
                // A class derived from ChannelDatabaseSourceModel also counts as a source here,
                // since the test is by type rather than exact class.
                return (this is ChannelDatabaseSourceModel);
            }
        }

        public override bool IsDestinationChannel
        {
            get
            {
                return (this is ChannelDatabaseDestinationModel);
            }
        }

        public abstract DatabaseAPI DatabaseAPI
        {
            get;
            set;
        }

        public abstract string DataSource
        {
            get;
            set;
        }

        public abstract string Username
        {
            get;
            set;
        }

        public abstract string Password
        {
            get;
            set;
        }

        public abstract string GeneratorVMDPath
        {
            get;
            set;
        }

        public abstract MaxReconnectsType MaxReconnectsType
        {
            get;
            set;
        }

        public abstract int MaxReconnects
        {
            get;
            set;
        }

        public abstract int ReconnectInterval
        {
            get;
            set;
        }

        #endregion
    }
}

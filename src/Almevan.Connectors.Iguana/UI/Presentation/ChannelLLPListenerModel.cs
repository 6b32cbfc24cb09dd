/*
 * Presents the LLP listener settings of a channel source as bindable properties that write
 * straight through to the wrapped ChannelSource. Each setter compares the new value with the one
 * stored in _channel.LLPListener. It stores the value and calls OnPropertyChanged with the
 * matching PROPERTY_ name only when they differ, so reassigning an equal value raises nothing.
 * GetObjectFromModel hands back the same ChannelSource instance, so the edits made here are the
 * ones the caller saves.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the LLP listener source of a channel.
    /// </summary>
    public class ChannelLLPListenerModel : ChannelBaseModel
    {
        #region Declarations

        /// <summary>
        /// Each name passed to OnPropertyChanged is the name of the property that raises it, so a
        /// listener watching "Port" reacts to changes of Port.
        /// </summary>
        public static string PROPERTY_PORT = "Port";
        public static string PROPERTY_FILE_ENCODING_TYPE = "FileEncodingType";
        public static string PROPERTY_CHECK_REMOTE_HOST = "CheckRemoteHost";
        public static string PROPERTY_REMOTE_HOST = "RemoteHost";
        public static string PROPERTY_USE_CONNECTION_TIMEOUT = "UseConnectionTimeout";
        public static string PROPERTY_CONNECTION_TIMEOUT = "ConnectionTimeout";

        /// <summary>
        /// Channel properties this model edits, returned by Properties. The set is static and
        /// shared by every instance, so adding to it changes what all instances report.
        /// </summary>
        public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType>()
        {
            ChannelPropertyType.SrcPort,
            ChannelPropertyType.SrcEncoding,
            ChannelPropertyType.SrcCheckRemoteHost,
            ChannelPropertyType.SrcRemoteHost,
            ChannelPropertyType.SrcUseConnectionTimeout,
            ChannelPropertyType.SrcConnectionTimeout
        };

        private ChannelSource _channel;

        #endregion

        #region Constructors

        public ChannelLLPListenerModel(ChannelSource channel)
        {
            // A null source is replaced by a new ChannelSource, whose LLPListener getter creates
            // settings on first read. This lets every getter and setter below dereference
            // _channel.LLPListener without a null check.
            _channel = channel ?? new ChannelSource();
        }

        #endregion

        #region Properties

        public override bool IsSourceChannel
        {
            get { return true; }
        }

        public override bool IsDestinationChannel
        {
            get { return false; }
        }

        public int Port
        {
            get { return _channel.LLPListener.SrcPort; }
            set
            {
                // Example: with SrcPort 6000, setting 6000 does nothing, while setting 6001 stores
                // it and raises "Port".
                if (value != _channel.LLPListener.SrcPort)
                {
                    _channel.LLPListener.SrcPort = value;
                    OnPropertyChanged(PROPERTY_PORT);
                }
            }
        }

        public FileEncodingType FileEncodingType
        {
            get { return _channel.LLPListener.SrcEncoding; }
            set
            {
                if (value != _channel.LLPListener.SrcEncoding)
                {
                    _channel.LLPListener.SrcEncoding = value;
                    OnPropertyChanged(PROPERTY_FILE_ENCODING_TYPE);
                }
            }
        }

        public bool CheckRemoteHost
        {
            get { return _channel.LLPListener.SrcCheckRemoteHost; }
            set
            {
                if (value != _channel.LLPListener.SrcCheckRemoteHost)
                {
                    _channel.LLPListener.SrcCheckRemoteHost = value;
                    OnPropertyChanged(PROPERTY_CHECK_REMOTE_HOST);
                }
            }
        }

        public string RemoteHost
        {
            get { return _channel.LLPListener.SrcRemoteHost; }
            set
            {
                // Null is stored as an empty string. A new ChannelSourceLLPListener holds null
                // here, so a first assignment of null still differs, stores "" and raises
                // "RemoteHost". A second null assignment raises nothing.
                value = value ?? string.Empty;
                if (value != _channel.LLPListener.SrcRemoteHost)
                {
                    _channel.LLPListener.SrcRemoteHost = value;
                    OnPropertyChanged(PROPERTY_REMOTE_HOST);
                }
            }
        }

        public bool UseConnectionTimeout
        {
            get { return _channel.LLPListener.SrcUseConnectionTimeout; }
            set
            {
                if (value != _channel.LLPListener.SrcUseConnectionTimeout)
                {
                    _channel.LLPListener.SrcUseConnectionTimeout = value;
                    OnPropertyChanged(PROPERTY_USE_CONNECTION_TIMEOUT);
                }
            }
        }

        public int ConnectionTimeout
        {
            get { return _channel.LLPListener.SrcConnectionTimeout; }
            set
            {
                if (value != _channel.LLPListener.SrcConnectionTimeout)
                {
                    _channel.LLPListener.SrcConnectionTimeout = value;
                    OnPropertyChanged(PROPERTY_CONNECTION_TIMEOUT);
                }
            }
        }

        public override HashSet<ChannelPropertyType> Properties
        {
            get { return PROPERTIES; }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the wrapped source itself rather than a copy, so it carries every edit made
        /// through the setters.
        /// </summary>
        public override object GetObjectFromModel()
        {
            return _channel;
        }

        #endregion
    }
}

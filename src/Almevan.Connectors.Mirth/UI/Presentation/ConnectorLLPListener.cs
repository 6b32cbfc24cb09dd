/*
 * Exposes an LLP listener's settings as typed properties over one Connector, which stores each
 * value as text under a ConnectorPropertyType key. Getters convert the stored text according to
 * the property's type: strings pass through, bools use Connector.TryParseBool, ints use the
 * TryParseInt extension, and the two encodings use EnumUtil.TryParse with a default argument.
 * Setters reverse those conversions through Connector.ConvertBool, int.ToString and the encoding
 * types' GetValue helpers before calling SetProperty. The Connector is either supplied or created
 * on first access. Keys such as Host, Port and CharsetEncoding are shared with other wrappers, so
 * values are shared when wrappers use the same Connector.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorLLPListener
    {
        /// <summary>
        /// Stays null after the parameterless constructor, or when the other constructor is given
        /// null, until the Connector property is first read.
        /// </summary>
        private Connector _connector;
        public ConnectorLLPListener() { }

        /// <summary>
        /// Stores the given Connector reference, so every setter below writes into the caller's
        /// object.
        /// </summary>
        public ConnectorLLPListener(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates the Connector on first access and caches it, so every property reads and writes
        /// the same instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// The acknowledgement code and message settings are six independent string keys, one code
        /// and one message for each of the error, rejected and successful outcomes; setting one
        /// leaves the others unchanged.
        /// </summary>
        public string AckCodeError
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckCodeError);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckCodeError, value);
            }
        }
        
        public string AckCodeRejected
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckCodeRejected);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckCodeRejected, value);
            }
        }
        
        public string AckCodeSuccessful
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckCodeSuccessful);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckCodeSuccessful, value);
            }
        }
        
        /// <summary>
        /// AckIP and AckPort are raw strings, so neither an address nor a port number is checked
        /// here, unlike Port, which is typed as an int.
        /// </summary>
        public string AckIP
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckIP);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckIP, value);
            }
        }
        
        public string AckMsgError
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckMsgError);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckMsgError, value);
            }
        }

        public string AckMsgRejected
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckMsgRejected);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckMsgRejected, value);
            }
        }

        public string AckMsgSuccessful
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckMsgSuccessful);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckMsgSuccessful, value);
            }
        }

        /// <summary>
        /// Uses the shared bool pattern: the getter reads through Connector.TryParseBool and the
        /// setter writes Connector.ConvertBool(value); the other bool properties in this class do
        /// the same.
        /// </summary>
        public bool AckOnNewConnection
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.AckOnNewConnection));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckOnNewConnection, Connector.ConvertBool(value));
            }
        }

        public string AckPort
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckPort);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckPort, value);
            }
        }

        /// <summary>
        /// The setter stores value.ToString(), so 4096 becomes "4096"; zero or negative values are
        /// stored without any range check, and reads parse the text with TryParseInt.
        /// </summary>
        public int BufferSize
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.BufferSize).TryParseInt();
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.BufferSize, value.ToString());
            }
        }

        /// <summary>
        /// Written with FrameEncodingTypeUtil.GetValue and read with EnumUtil.TryParse, passing
        /// FrameEncodingType.ASCII as the default, so a value round-trips only if the parser
        /// accepts the text GetValue writes.
        /// </summary>
        public FrameEncodingType CharEncoding
        {
            get
            {
                return EnumUtil.TryParse<FrameEncodingType>(Connector.GetProperty(ConnectorPropertyType.CharEncoding), FrameEncodingType.ASCII);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.CharEncoding, FrameEncodingTypeUtil.GetValue(value));
            }
        }

        /// <summary>
        /// Uses the same key and conversions as ConnectorFileWriter.CharsetEncoding, so the two
        /// wrappers agree on this value over a shared Connector.
        /// </summary>
        public FileEncodingType CharsetEncoding
        {
            get
            {
                return EnumUtil.TryParse<FileEncodingType>(Connector.GetProperty(ConnectorPropertyType.CharsetEncoding), FileEncodingType.Default);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.CharsetEncoding, FileEncodingTypeUtil.GetValue(value));
            }
        }

        /// <summary>
        /// CheckMSH15 is stored through Connector.ConvertBool like the other flags.
        /// </summary>
        public bool CheckMSH15
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.CheckMSH15));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.CheckMSH15, Connector.ConvertBool(value));
            }
        }

        public string Host
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Host);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Host, value);
            }
        }

        /// <summary>
        /// MessageStart, MessageEnd, SegmentEnd and RecordSeparator are stored as the caller gives
        /// them; this class does not interpret or escape their characters.
        /// </summary>
        public string MessageEnd
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.MessageEnd);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.MessageEnd, value);
            }
        }

        public string MessageStart
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.MessageStart);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.MessageStart, value);
            }
        }

        /// <summary>
        /// Typed as an int here, while the HTTP listener stores Port as text under the same key; on
        /// a shared Connector, text that TryParseInt cannot read comes back through that helper's
        /// failure handling.
        /// </summary>
        public int Port
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Port).TryParseInt();
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Port, value.ToString());
            }
        }
        
        public bool ProcessBatchFiles
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.ProcessBatchFiles));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ProcessBatchFiles, Connector.ConvertBool(value));
            }
        }

        /// <summary>
        /// ReceiveTimeout and ReconnectInterval use the same int round trip as BufferSize, with no
        /// range check before storing.
        /// </summary>
        public int ReceiveTimeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReceiveTimeout).TryParseInt();
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReceiveTimeout, value.ToString());
            }
        }

        public int ReconnectInterval
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReconnectInterval).TryParseInt();
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReconnectInterval, value.ToString());
            }
        }

        public string RecordSeparator
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.RecordSeparator);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.RecordSeparator, value);
            }
        }

        /// <summary>
        /// ResponseFromTransformer and ResponseValue are separate keys; this class writes each one
        /// independently and does not make one depend on the other.
        /// </summary>
        public bool ResponseFromTransformer
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.ResponseFromTransformer));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ResponseFromTransformer, Connector.ConvertBool(value));
            }
        }

        public string ResponseValue
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ResponseValue);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ResponseValue, value);
            }
        }

        public string SegmentEnd
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.SegmentEnd);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.SegmentEnd, value);
            }
        }

        public bool SendAck
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.SendAck));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.SendAck, Connector.ConvertBool(value));
            }
        }

        /// <summary>
        /// ServerMode is a flag stored like the others; no other property here changes when it is
        /// set.
        /// </summary>
        public bool ServerMode
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.ServerMode));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ServerMode, Connector.ConvertBool(value));
            }
        }

        /// <summary>
        /// The class name is stored as raw text with no check that it names anything.
        /// </summary>
        public string TcpProtocolClassName
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.TcpProtocolClassName);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.TcpProtocolClassName, value);
            }
        }

        public bool UseStrictLLP
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.UseStrictLLP));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.UseStrictLLP, Connector.ConvertBool(value));
            }
        }

        /// <summary>
        /// WaitForEndOfMessageCharacter is stored independently of MessageEnd; setting one does not
        /// touch the other.
        /// </summary>
        public bool WaitForEndOfMessageCharacter
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.WaitForEndOfMessageCharacter));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.WaitForEndOfMessageCharacter, Connector.ConvertBool(value));
            }
        }
    }
}

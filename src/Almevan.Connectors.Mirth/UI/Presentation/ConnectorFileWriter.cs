/*
 * Exposes a file-writing connector's settings as typed properties over one Connector, which holds
 * every value as text under a ConnectorPropertyType key. Each getter reads that text with
 * GetProperty and converts it: booleans go through Connector.TryParseBool, enums through
 * EnumUtil.TryParse, and integers through the TryParseInt extension. Each setter converts the
 * value back to text and stores it with SetProperty, so the wrapper keeps no settings of its own.
 * When a Connector is passed in, several wrappers can edit the same object and see each other's
 * writes to shared keys such as Host.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorFileWriter 
    {
        /// <summary>
        /// Backing field for the Connector property; it stays null after the parameterless
        /// constructor, or when the other constructor is given null, until Connector is first read.
        /// </summary>
        private Connector _connector;
        /// <summary>
        /// Leaves _connector null, so a new Connector is created on the first property access.
        /// </summary>
        public ConnectorFileWriter() { }

        /// <summary>
        /// Stores the given Connector reference, so every setter below writes into the caller's
        /// object rather than into a new one.
        /// </summary>
        public ConnectorFileWriter(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Creates the Connector on first access and caches it, so all later reads and writes in
        /// this class go to that one instance; nothing here replaces it once it is set.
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
        /// Reads the stored text back through Connector.TryParseBool and writes
        /// Connector.ConvertBool(value), so those two Connector helpers decide the text form of a
        /// boolean; every bool property in this class uses the same pair.
        /// </summary>
        public bool FTPAnonymous
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.FTPAnonymous));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.FTPAnonymous, Connector.ConvertBool(value));
            }
        }

        public bool Binary
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.Binary));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Binary, Connector.ConvertBool(value));
            }
        }

        /// <summary>
        /// The setter writes FileEncodingTypeUtil.GetValue(value) but the getter parses with
        /// EnumUtil.TryParse, so a value round-trips only if the text GetValue produces is accepted
        /// by that parser; FileEncodingType.Default is passed as the parser's default argument.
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
        /// String settings such as this one are stored and returned exactly as given, with no
        /// trimming or validation in this class.
        /// </summary>
        public string Directory
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Directory);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Directory, value);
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

        public bool OutputAppend
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.OutputAppend));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.OutputAppend, Connector.ConvertBool(value));
            }
        }

        public string OutputPattern
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.OutputPattern);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.OutputPattern, value);
            }
        }

        public bool Passive
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.Passive));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Passive, Connector.ConvertBool(value));
            }
        }

        public string Password
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Password);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Password, value);
            }
        }

        /// <summary>
        /// Follows the same round-trip rule as CharsetEncoding, writing with
        /// FileMethodTypeUtil.GetValue and passing FileMethodType.File as the default argument when
        /// reading.
        /// </summary>
        public FileMethodType Scheme
        {
            get
            {
                return EnumUtil.TryParse<FileMethodType>(Connector.GetProperty(ConnectorPropertyType.Scheme), FileMethodType.File);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Scheme, FileMethodTypeUtil.GetValue(value));
            }
        }

        public bool Secure
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.Secure));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Secure, Connector.ConvertBool(value));
            }
        }

        public string Template
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Template);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Template, value);
            }
        }

        /// <summary>
        /// Stored as value.ToString(), so 30000 becomes "30000"; reading parses the stored text
        /// with the TryParseInt extension, which handles text that is not a number.
        /// </summary>
        public int Timeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Timeout).TryParseInt();
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Timeout, value.ToString());
            }
        }

        public string Username
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Username);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Username, value);
            }
        }

        public bool ValidateConnections
        {
            get
            {
                return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.ValidateConnections));
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ValidateConnections, Connector.ConvertBool(value));
            }
        }
    }
}

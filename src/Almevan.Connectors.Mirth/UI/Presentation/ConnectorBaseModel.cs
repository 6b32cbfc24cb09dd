using System.ComponentModel;
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Presentation model bound in UI base control ConnectorBaseControl.
    /// </summary>
    public abstract class ConnectorBaseModel : INotifyPropertyChanged
    {
        public static string PROPERTY_CONNECTOR_STATUS_TYPE = "ConnectorStatusType";
        public static string PROPERTY_CONNECTOR_TYPE = "ConnectorType";
        public static string PROPERTY_NAME = "Name";
        public static string PROPERTY_EMPHASIZE_PROPERTIES = "EmphasizeProperties";

        protected Connector _connector;
        private bool _readOnly;
        
        private FilterModel _filter;

        private TransformerModel _transformer;

        private HashSet<ConnectorPropertyType> _emphasizeProperties;

        /// <summary>
        /// Gets the Connector property types that are used
        /// </summary>
        public abstract HashSet<ConnectorPropertyType> Properties { get; }

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the model properties are read-only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                if (_filter != null)
                {
                    _filter.ReadOnly = value;
                }
                if (_transformer != null)
                {
                    _transformer.ReadOnly = value;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the connector status type.
        /// </summary>
        public ConnectorStatusType ConnectorStatusType
        {
            get 
            {
                return _connector.ConnectorStatusType;
            }
            set
            {
                if (value != _connector.ConnectorStatusType)
                {
                    if (!ReadOnly)
                    {
                        _connector.ConnectorStatusType = value;
                    }
                    OnPropertyChanged(PROPERTY_CONNECTOR_STATUS_TYPE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the connector name.
        /// </summary>
        public string Name
        {
            get 
            {
                return _connector.Name;
            }
            set
            {
                value = value != null ? value : string.Empty;
                if (value != _connector.Name)
                {
                    if (!ReadOnly)
                    {
                        _connector.Name = value;
                    }
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        /// <summary>
        /// Gets the connector type.
        /// </summary>
        public ConnectorType ConnectorType
        {
            get 
            {
                return _connector.ConnectorType;
            }
        }

        /// <summary>
        /// Presentation Model with data context to be used in Connector Filter control.
        /// </summary>
        public FilterModel Filter
        {
            get
            {
                if (_filter == null)
                {
                    _filter = new FilterModel(_connector.Filter) { ReadOnly = ReadOnly };
                }
                return _filter;
            }
        }

        /// <summary>
        /// Presentation Model with data context to be used in Connector Transformer control.
        /// </summary>
        public TransformerModel Transformer
        {
            get
            {
                if (_transformer == null)
                {
                    _transformer = new TransformerModel(_connector.Transformer) { ReadOnly = ReadOnly };
                }
                return _transformer;
            }
        }

        /// <summary>
        /// Gets or sets the set of Connector properties to be emphasized. 
        /// The rest will be grayed-out. If not set, all properties are normal.
        /// </summary>
        public HashSet<ConnectorPropertyType> EmphasizeProperties
        {
            get
            {
                if (_emphasizeProperties == null)
                {
                    _emphasizeProperties = new HashSet<ConnectorPropertyType>();
                }
                return _emphasizeProperties;
            }
            set
            {
                _emphasizeProperties = value;
                OnPropertyChanged(PROPERTY_EMPHASIZE_PROPERTIES);
            }
        }

        /// <summary>
        /// Gets the domain object that holds the model properties values.
        /// </summary>
        /// <returns>connector object.</returns>
        public Connector GetObjectFromModel()
        {
            return _connector;
        }

        /// <summary>
        /// Creates a connector model instance for a connector type.
        /// </summary>
        /// <param name="connectorType">Connector type</param>
        /// <returns>Connector Model.</returns>
        public static ConnectorBaseModel CreateInstanceForConnectorType(ConnectorType connectorType)
        {
            return CreateInstance(connectorType, null);
        }

        /// <summary>
        /// Creates a connector model instance for a Connector.
        /// </summary>
        /// <param name="connector">Connector.</param>
        /// <returns>Connector Model.</returns>
        public static ConnectorBaseModel CreateInstanceForConnector(Connector connector)
        {
            if (connector == null)
            {
                return CreateInstanceForConnectorType(ConnectorType.FileReader);
            }
            return CreateInstance(connector.ConnectorType, connector);
        }

        /// <summary>
        /// Creates a connector model instance of a particular connector type.
        /// </summary>
        /// <param name="connectorType">Connector type.</param>
        /// <param name="connector">Connector.</param>
        /// <returns>Connector Model.</returns>
        private static ConnectorBaseModel CreateInstance(ConnectorType connectorType, Connector connector)
        {
            ConnectorBaseModel result = null;

            switch (connectorType)
            {
                case ConnectorType.FileReader:
                    result = new ConnectorFileReaderModel(connector);
                    break;

                case ConnectorType.LLPListener:
                    result = new ConnectorLLPListenerModel(connector);
                    break;

                case ConnectorType.FileWriter:
                    result = new ConnectorFileWriterModel(connector);
                    break;

                case ConnectorType.ChannelWriter:
                    result = new ConnectorChannelWriterModel(connector);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Notifies about a property value change.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

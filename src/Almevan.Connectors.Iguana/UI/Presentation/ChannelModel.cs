using System.ComponentModel;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of an Iguana channel, bound in the channel control and its summary and filter tabs.
    /// </summary>
    public class ChannelModel : INotifyPropertyChanged
    {
        #region Constants

        public static string PROPERTY_NAME = "Name";
        public static string PROPERTY_DESCRIPTION = "Description";
        public static string PROPERTY_USE_MESSAGE_FILTER = "UseMessageFilter";

        #endregion

        #region Fields

        private Channel _channel;
        private TranslatorModel _filterTranslator;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public ChannelModel(Channel channel)
        {
            _channel = channel ?? new Channel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the channel name.
        /// </summary>
        public string Name
        {
            get { return _channel.Name; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.Name)
                {
                    _channel.Name = value;
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the channel description.
        /// </summary>
        public string Description
        {
            get { return _channel.Description; }
            set
            {
                value = value ?? string.Empty;
                if (value != _channel.Description)
                {
                    _channel.Description = value;
                    OnPropertyChanged(PROPERTY_DESCRIPTION);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the channel filters its messages.
        /// </summary>
        public bool UseMessageFilter
        {
            get { return _channel.UseMessageFilter; }
            set
            {
                if (value != _channel.UseMessageFilter)
                {
                    _channel.UseMessageFilter = value;
                    OnPropertyChanged(PROPERTY_USE_MESSAGE_FILTER);
                }
            }
        }

        /// <summary>
        /// Gets the type of the channel source.
        /// </summary>
        public FromChannelType FromType
        {
            get { return _channel.Source.FromType; }
        }

        /// <summary>
        /// Gets the type of the channel destination.
        /// </summary>
        public ToChannelType ToType
        {
            get { return _channel.Destination.ToType; }
        }

        /// <summary>
        /// Gets the display name of the channel source type.
        /// </summary>
        public string FromTypeDisplayName
        {
            get { return FromChannelTypeUtil.GetDisplayName(FromType); }
        }

        /// <summary>
        /// Gets the display name of the channel destination type.
        /// </summary>
        public string ToTypeDisplayName
        {
            get { return ToChannelTypeUtil.GetDisplayName(ToType); }
        }

        /// <summary>
        /// Gets the model of the filter translator code.
        /// </summary>
        public TranslatorModel FilterTranslator
        {
            get { return _filterTranslator ?? (_filterTranslator = new TranslatorModel(_channel.Filter)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the model of the channel source, for the source types that have one.
        /// </summary>
        public ChannelBaseModel GetSourceModel()
        {
            switch (FromType)
            {
                case FromChannelType.FromDatabase:
                    return new ChannelDatabaseSourceModel(_channel.Source);
                case FromChannelType.FromFile:
                    return new ChannelFileSourceModel(_channel.Source);
                case FromChannelType.LLPListener:
                    return new ChannelLLPListenerModel(_channel.Source);
                case FromChannelType.FromChannel:
                    return new ChannelChannelSourceModel(_channel.Source);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the model of the channel destination, for the destination types that have one.
        /// </summary>
        public ChannelBaseModel GetDestinationModel()
        {
            switch (ToType)
            {
                case ToChannelType.ToDatabase:
                    return new ChannelDatabaseDestinationModel(_channel.Destination);
                case ToChannelType.ToFile:
                    return new ChannelFileDestinationModel(_channel.Destination);
                case ToChannelType.ToChannel:
                    return new ChannelChannelDestinationModel(_channel.Destination);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the channel that holds the model values.
        /// </summary>
        public Channel GetObjectFromModel()
        {
            return _channel;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

/*
 * Lets a view bind to the Lua code of a channel filter's main module, writing edits straight into
 * that filter and raising PropertyChanged only when the text actually changes.
 */
using System.ComponentModel;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model of the Lua code (main module) of a channel filter translator.
    /// </summary>
    public class TranslatorModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Property name sent with PropertyChanged when the main module's code changes.
        /// </summary>
        public static string PROPERTY_MAIN_CONTENT = "MainContent";

        #endregion

        #region Fields

        private ChannelFilter _filter;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public TranslatorModel(ChannelFilter filter)
        {
            // A null filter is replaced by an empty one, so the MainContent getter always has a
            // filter to read from.
            _filter = filter ?? new ChannelFilter();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Lua code of the translator's main module.
        /// </summary>
        public string MainContent
        {
            get { return _filter.MainContent; }
            set
            {
                // Null is stored as an empty string, so assigning null when the content is already
                // empty raises no event.
                value = value ?? string.Empty;
                if (value != MainContent)
                {
                    _filter.MainContent = value;
                    OnPropertyChanged(PROPERTY_MAIN_CONTENT);
                }
            }
        }

        #endregion

        #region Methods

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

/*
 * Holds the text of one custom text control and raises Data_Changed, with old and new text,
 * whenever Text is set to a different string. WriteXml stores the text as element content after
 * the Type and Name attributes.
 */
using System;
using System.Xml;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// Value of a custom text control.
    /// </summary>
    public class CustomControlValueText : ICustomControlValue
    {
        #region Constants

        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_TEXT = "Text";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion

        #region Fields

        private string _text;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the text changed.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #endregion

        #region Constructors

        public CustomControlValueText() { }

        public CustomControlValueText(string name)
        {
            Name = name;
        }

        public CustomControlValueText(CustomControlValueText copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                // The field is set directly, so copying raises no Data_Changed.
                _text = copy._text;
            }
        }

        #endregion

        #region Properties

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string Text
        {
            get { return _text; }
            set
            {
                // String comparison is by value, so setting the same text again raises nothing,
                // while going from null to an empty string counts as a change.
                if (_text != value)
                {
                    string oldValue = _text;
                    _text = value;
                    Data_Changed?.Invoke(this, new DataChangedEventArgs(this, nameof(Text), oldValue, value));
                }
            }
        }

        public CustomControlType Type
        {
            get { return CustomControlType.Text; }
        }

        public object Value
        {
            get { return Text; }
            // Any value that is not a string sets Text to null.
            set { Text = value as string; }
        }

        public bool ContainsData
        {
            get { return !string.IsNullOrEmpty(Text); }
        }

        #endregion

        #region Methods

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, XML_ATTRIBUTE_TEXT);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            // Null and empty text both write no content, so the two are not told apart in XML.
            if (!string.IsNullOrEmpty(Text))
            {
                writer.WriteString(Text);
            }
        }

        #endregion
    }
}

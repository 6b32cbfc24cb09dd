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
                Text = copy.Text;
            }
        }

        #endregion

        #region Properties

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string Text { get; set; }

        public CustomControlType Type
        {
            get { return CustomControlType.Text; }
        }

        public object Value
        {
            get { return Text; }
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
            if (!string.IsNullOrEmpty(Text))
            {
                writer.WriteString(Text);
            }
        }

        #endregion
    }
}

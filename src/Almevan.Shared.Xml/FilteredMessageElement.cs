namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class represents the message element that results from applying a filter or a report field
    /// </summary>
    public class FilteredMessageElement
    {
        /// <summary>
        /// The XPath of the message element found after applying the filter or the report field.
        /// </summary>
        public string XPath { get; set; }

        public FilteredMessageElement()
        {
            
        }

        public FilteredMessageElement(string xPath)
        {
            this.XPath = xPath;
        }
    }
}

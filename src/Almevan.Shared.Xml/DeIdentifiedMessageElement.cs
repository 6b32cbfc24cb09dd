/*
 * Links an XPath string to the DeIdentificationField it was matched with. Both are plain settable
 * properties, and the parameterless constructor leaves them null.
 */
namespace Almevan.Shared.Xml
{
    public class DeIdentifiedMessageElement
    {
        public DeIdentifiedMessageElement()
        {
            
        }

        public DeIdentifiedMessageElement(string xPath,
            DeIdentificationField deIdentificationField)
        {
            this.XPath = xPath;
            this.DeIdentificationField = deIdentificationField;
        }

        public string XPath { get; set; }

        public DeIdentificationField DeIdentificationField { get; set; }
    }
}

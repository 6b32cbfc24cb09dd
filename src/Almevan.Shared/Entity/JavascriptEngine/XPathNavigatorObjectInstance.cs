/*
 * Wraps an XPathNavigator and its XmlNamespaceManager as a Jurassic script object for querying
 * XML. selectFirst and select run XPath from the current node and wrap each result in a new
 * instance. The new instances share the same namespace manager, so prefixes resolve the same way
 * at every depth. value and toString expose the node's string value and its outer XML.
 */
using Jurassic;
using Jurassic.Library;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class XPathNavigatorObjectInstance : ObjectInstance
    {
        /// <summary>
        /// Leaves the navigator unset; WithXPathNavigator must be called before any member is used.
        /// </summary>
        public XPathNavigatorObjectInstance(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        public XPathNavigatorObjectInstance(ScriptEngine engine, XPathNavigator xPathNavigator, XmlNamespaceManager xmlNamespaceManager) : this(engine)
        {
            WithXPathNavigator(xPathNavigator, xmlNamespaceManager);
        }

        private XPathNavigator XPathNavigator { get; set; }

        private XmlNamespaceManager XmlNamespaceManager { get; set; }

        public void WithXPathNavigator(XPathNavigator xPathNavigator, XmlNamespaceManager xmlNamespaceManager)
        {
            XPathNavigator = xPathNavigator;
            XmlNamespaceManager = xmlNamespaceManager;
        }

        [JSProperty(Name = "value")]
        public string Value => XPathNavigator.Value;

        [JSFunction(Name = "selectFirst")]
        public XPathNavigatorObjectInstance SelectFirst(string xPath)
        {
            // Returns null to the script when nothing matches, while select returns an empty array
            // in that case.
            var xPathNavigator = XPathNavigator.SelectSingleNode(xPath, XmlNamespaceManager);

            if (xPathNavigator == null) return null;

            return new XPathNavigatorObjectInstance(this.Engine, xPathNavigator, XmlNamespaceManager);
        }

        [JSFunction(Name = "select")]
        public ArrayInstance Select(string xPath)
        {   
            // Each matched node becomes its own wrapper, and the .NET array is turned into a
            // JavaScript array on the next line.
            var array = XPathNavigator.Select(xPath, XmlNamespaceManager).Cast<XPathNavigator>().Select(result => result).Select(x => new XPathNavigatorObjectInstance(this.Engine, x, XmlNamespaceManager)).ToArray();
            return this.Engine.Array.New(array);
        }

        [JSFunction(Name = "toString")]
        public override string ToString()
        {
            // Overrides both .NET ToString and the script's toString, so string conversion yields
            // the node's markup.
            return XPathNavigator.OuterXml;
        }
    }
}

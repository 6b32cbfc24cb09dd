/*
 * Script-facing XML parser that turns a document string into an XPathNavigatorObjectInstance,
 * using XPathNavigatorUtil to build the navigator and namespace manager.
 */
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;
using System.Xml.XPath;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class XmlParserObjectInstance : ObjectInstance
    {
        public XmlParserObjectInstance(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        /// <summary>
        /// Both overloads are exposed as "parse"; the one-argument form first strips the empty
        /// namespace and then parses with no alias.
        /// </summary>
        [JSFunction(Name = "parse")]
        public XPathNavigatorObjectInstance Parse(string xmlDocument)
        {
            xmlDocument = XPathNavigatorUtil.RemoveEmptyNamespaceFromDocument(xmlDocument);
            return Parse(xmlDocument, null);
        }

        [JSFunction(Name = "parse")]
        public XPathNavigatorObjectInstance Parse(string xmlDocument, string emptyNamespacePrefixAlias)
        {
            var navigatorAndNamespaceManager = XPathNavigatorUtil.CreateNavigatorAndNamespaceManagerFromDocument(xmlDocument, emptyNamespacePrefixAlias);
            return new XPathNavigatorObjectInstance(Engine, navigatorAndNamespaceManager.XPathNavigator, navigatorAndNamespaceManager.XmlNamespaceManager);
        }
    }
}

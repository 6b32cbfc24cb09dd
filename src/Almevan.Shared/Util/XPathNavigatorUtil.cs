using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Navigators over XML documents given as strings (scripts, message reading).
    /// </summary>
    public static class XPathNavigatorUtil
    {
        #region Public methods

        /// <summary>
        /// Removes the default namespace declarations (xmlns="…"), so that XPaths without prefix select the elements.
        /// </summary>
        public static string RemoveEmptyNamespaceFromDocument(string xmlDocument)
        {
            if (string.IsNullOrEmpty(xmlDocument))
            {
                return xmlDocument;
            }
            return Regex.Replace(xmlDocument, @"\sxmlns\s*=\s*(""[^""]*""|'[^']*')", string.Empty);
        }

        /// <summary>
        /// Creates a navigator on the document and a namespace manager holding its namespaces;
        /// the default namespace gets the given prefix alias when there is one.
        /// </summary>
        public static (XPathNavigator XPathNavigator, XmlNamespaceManager XmlNamespaceManager) CreateNavigatorAndNamespaceManagerFromDocument(string xmlDocument, string emptyNamespacePrefixAlias)
        {
            XPathDocument document;
            using (StringReader stringReader = new StringReader(xmlDocument ?? string.Empty))
            {
                using (XmlReader reader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    document = new XPathDocument(reader);
                }
            }
            XPathNavigator navigator = document.CreateNavigator();
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(navigator.NameTable);

            XPathNodeIterator elements = navigator.Select("//*");
            while (elements.MoveNext())
            {
                foreach (var entry in elements.Current.GetNamespacesInScope(XmlNamespaceScope.Local))
                {
                    string prefix = string.IsNullOrEmpty(entry.Key) ? emptyNamespacePrefixAlias : entry.Key;
                    if (!string.IsNullOrEmpty(prefix) && !namespaceManager.HasNamespace(prefix))
                    {
                        namespaceManager.AddNamespace(prefix, entry.Value);
                    }
                }
            }
            return (navigator, namespaceManager);
        }

        #endregion
    }
}

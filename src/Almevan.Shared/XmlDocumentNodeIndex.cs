/*
 * Numbers the nodes of an XML document per depth level, in document order, so a node can later be
 * looked up by its position within its level. The constructor finds the first element under the
 * document node, gives it index 0 at level 0, and ExploreHierarchy walks down recursively; each
 * level's dictionary hands out the next index from its current count.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Almevan.Shared.Util;
namespace Almevan.Shared
{
    public class XmlDocumentNodeIndex
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public XmlDocumentNodeIndex()
        {
        }

        public XmlDocumentNodeIndex(XmlDocument document)
        {
            if (document != null)
            {
                XPathNavigator docNavigator = document.CreateNavigator();
                if (docNavigator.HasChildren)
                {
                    // Siblings are stepped over until an element is found, skipping a leading
                    // declaration, comments or processing instructions.
                    if (docNavigator.MoveToFirstChild())
                    {
                        //-- Move to first Element --//
                        do
                        {

                        } while (docNavigator.NodeType != XPathNodeType.Element && docNavigator.MoveToNext());

                        AddIndex(0, XPathUtil.GetXmlNodeFromXPathNavigator(docNavigator), GetNextIndex(0));
                        ExploreHierarchy(docNavigator, 1);
                    }
                }
            }
        }

        #endregion

        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public Dictionary<int, Dictionary<XmlNode, int>> Indexes
        {
            get
            {
                if (_indexes == null)
                {
                    _indexes = new Dictionary<int, Dictionary<XmlNode, int>>();
                }
                return _indexes;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Scans every level and returns the index from the first level containing the node, or -1
        /// when the node was never indexed.
        /// </summary>
        public int GetNodeIndex(XPathNavigator navigator)
        {
            XmlNode node = XPathUtil.GetXmlNodeFromXPathNavigator(navigator);
            foreach (KeyValuePair<int, Dictionary<XmlNode, int>> entry in Indexes)
            {
                if (entry.Value.ContainsKey(node))
                {
                    return entry.Value[node];
                }
            }
            return -1;
        }

        private int GetNextIndex(int level)
        {
            if (!Indexes.ContainsKey(level))
            {
                return 0;
            }
            else
            {
                return Indexes[level].Count;
            }
        }

        private void AddIndex(int level, XmlNode node, int index)
        {
            if (!Indexes.ContainsKey(level))
            {
                Indexes.Add(level, new Dictionary<XmlNode, int>());
            }
            Indexes[level][node] = index;
        }

        /// <summary>
        /// Attributes are filed at level - 1, the level of their owner element, after the owner
        /// itself, and children at level; e.g. for &lt;r a="1"&gt;&lt;x/&gt;&lt;y
        /// b="2"/&gt;&lt;/r&gt;, level 0 holds r=0 and a=1, and level 1 holds x=0, y=1 and b=2.
        /// </summary>
        private void ExploreHierarchy(XPathNavigator navigator, int level)
        {
            //-- Explore all attributes --//
            if (navigator.HasAttributes)
            {
                navigator.MoveToFirstAttribute();
                do
                {
                    AddIndex(level - 1, XPathUtil.GetXmlNodeFromXPathNavigator(navigator), GetNextIndex(level - 1));
                } while (navigator.MoveToNextAttribute());
                // Returns from the last attribute to the element so the child walk below starts
                // from the element.
                navigator.MoveToParent();
            }

            if (navigator.HasChildren)
            {
                // A clone is moved through the children so the navigator passed in, which the
                // caller's own sibling loop is advancing, ends on the same node it started on.
                XPathNavigator nextNavigator = navigator.Clone();

                //-- Move to first Child --//
                nextNavigator.MoveToFirstChild();
                do
                {
                    AddIndex(level, XPathUtil.GetXmlNodeFromXPathNavigator(nextNavigator), GetNextIndex(level));
                    //-- Recursive call --// 
                    ExploreHierarchy(nextNavigator, level + 1);
                } while (nextNavigator.MoveToNext());
            }
        }

        #endregion Methods

        #region class_members
        private Dictionary<int, Dictionary<XmlNode, int>> _indexes;
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Helpers for the tree nodes of the XML editors.
    /// </summary>
    public static class BaseNodeUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the path of a node: the texts of its ancestors and its own, from the root, separated by '/'.
        /// </summary>
        public static string GetPath(this BaseNode node)
        {
            List<string> texts = new List<string>();

            for (BaseNode current = node; current != null; current = current.Parent)
            {
                texts.Insert(0, current.Text);
            }

            return string.Join("/", texts);
        }

        /// <summary>
        /// Returns the nodes and, after each, the nodes below it.
        /// </summary>
        public static IEnumerable<BaseNode> GetNodes(IEnumerable<BaseNode> nodes)
        {
            foreach (BaseNode node in nodes ?? Enumerable.Empty<BaseNode>())
            {
                yield return node;
                foreach (BaseNode childNode in GetNodes(node.Nodes.OfType<BaseNode>()))
                {
                    yield return childNode;
                }
            }
        }

        /// <summary>
        /// Returns the nodes, and the nodes below them, whose text holds a search value (case ignored).
        /// </summary>
        public static List<BaseNode> Find(IEnumerable<BaseNode> nodes, string searchValue)
        {
            return string.IsNullOrEmpty(searchValue)
                ? new List<BaseNode>()
                : GetNodes(nodes).Where(node => node.Text != null && node.Text.IndexOf(searchValue, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        #endregion
    }
}

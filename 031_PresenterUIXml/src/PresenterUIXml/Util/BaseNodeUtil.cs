using System.Collections.Generic;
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

        #endregion
    }
}

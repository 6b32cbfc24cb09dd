using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Base of the XML profile and item editors, whose views show a profile as a tree.
    /// </summary>
    public class BaseEditorControlPresenter : PresenterBase
    {
        #region Public methods

        /// <summary>
        /// Returns the top-level entity (root element or item of a schema) a node belongs to: the tag of its ancestor right under the schema node.
        /// </summary>
        public static object GetRootEntity(BaseNode node)
        {
            while (node != null && node.Parent != null && !(node.Parent.Tag is SpecificationSchemaReference))
            {
                node = node.Parent;
            }

            return node != null ? node.Tag : null;
        }

        #endregion
    }
}

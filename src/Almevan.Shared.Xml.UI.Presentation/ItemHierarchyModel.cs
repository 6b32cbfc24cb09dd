using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The inheritance hierarchy of an item (type): its base types, from the top one down to the item.
    /// </summary>
    public class ItemHierarchyModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemHierarchyModel"/> class.
        /// </summary>
        public ItemHierarchyModel(Item item, SpecificationSchema specificationSchema)
        {
            Item = item;
            SpecificationSchema = specificationSchema;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The item whose hierarchy is shown.
        /// </summary>
        public Item Item { get; private set; }

        /// <summary>
        /// The schema holding the item and its base types.
        /// </summary>
        public SpecificationSchema SpecificationSchema { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the hierarchy as a chain of nodes: the top base type is the root, the item the deepest node.
        /// </summary>
        public List<BaseNode> GetItemHierarchyRepresentation()
        {
            List<Item> chain = new List<Item>();
            HashSet<Item> processed = new HashSet<Item>();

            for (Item item = Item; item != null && processed.Add(item);
                 item = SpecificationSchema != null && !string.IsNullOrEmpty(item.Base) ? SpecificationSchema.GetDefinition(item.Base) : null)
            {
                chain.Insert(0, item);
            }

            List<BaseNode> rootNodes = new List<BaseNode>();
            BaseNode parent = null;

            foreach (Item item in chain)
            {
                BaseNode node = new BaseNode { Text = item.Name, Tag = item };

                if (parent == null)
                {
                    rootNodes.Add(node);
                }
                else
                {
                    parent.AddChild(node);
                }

                parent = node;
            }

            return rootNodes;
        }

        #endregion
    }
}

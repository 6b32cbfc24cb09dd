using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// An XML profile (specification definition) shown by the profile editor as a tree: schemas, then their root elements and items.
    /// </summary>
    public class SpecificationDefinitionModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificationDefinitionModel"/> class.
        /// </summary>
        public SpecificationDefinitionModel(SpecificationDefinitionXml specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited profile.
        /// </summary>
        public SpecificationDefinitionXml SpecificationDefinition { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns one root node per schema of the profile; their children are added when a node is expanded.
        /// </summary>
        public List<BaseNode> GetSpecificationDefinitionRepresentation()
        {
            List<BaseNode> nodes = new List<BaseNode>();

            if (SpecificationDefinition != null)
            {
                foreach (SpecificationSchemaReference schemaReference in SpecificationDefinition.Schemas)
                {
                    BaseNode node = new BaseNode { Text = schemaReference.Path, Tag = schemaReference };
                    ProcessSubNodes(node);
                    nodes.Add(node);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Adds the child nodes of a node, once: the root elements and items of a schema, the children and attributes of an element or item.
        /// </summary>
        public void ProcessSubNodes(BaseNode node)
        {
            if (node == null || node.ContainsNode)
            {
                return;
            }

            if (node.Tag is SpecificationSchemaReference)
            {
                SpecificationSchema schema = ((SpecificationSchemaReference)node.Tag).SpecificationSchema;

                if (schema != null)
                {
                    foreach (Element element in schema.RootElements)
                    {
                        node.AddChild(new BaseNode { Text = element.Name, Tag = element });
                    }

                    foreach (Item item in schema.Items)
                    {
                        node.AddChild(new BaseNode { Text = item.Name, Tag = item });
                    }
                }
            }
            else if (node.Tag is Element)
            {
                Element element = (Element)node.Tag;
                AddAttributeNodes(node, element.Attributes);
                AddChildNodes(node, element.Child);
            }
            else if (node.Tag is Item)
            {
                Item item = (Item)node.Tag;
                AddAttributeNodes(node, item.Attributes);
                AddChildNodes(node, item.Child);
            }
            else if (node.Tag is Sequence || node.Tag is Choice)
            {
                AddChildNodes(node, (ElementChild)node.Tag);
            }
        }

        /// <summary>
        /// Returns the schema reference the node belongs to: the tag of its root node.
        /// </summary>
        public SpecificationSchemaReference GetSpecificationSchemaReference(BaseNode node)
        {
            while (node != null && !(node.Tag is SpecificationSchemaReference))
            {
                node = node.Parent;
            }

            return node != null ? (SpecificationSchemaReference)node.Tag : null;
        }

        #endregion

        #region Private methods

        private static void AddAttributeNodes(BaseNode node, List<Attribute> attributes)
        {
            foreach (Attribute attribute in attributes)
            {
                node.AddChild(new BaseNode { Text = "@" + attribute.Name, Tag = attribute });
            }
        }

        private static void AddChildNodes(BaseNode node, ElementChild child)
        {
            if (child is Element)
            {
                node.AddChild(new BaseNode { Text = ((Element)child).Name, Tag = child });
            }
            else if (child is Sequence)
            {
                foreach (ElementChild entry in ((Sequence)child).Children)
                {
                    AddChildNodes(node, entry);
                }
            }
            else if (child is Choice)
            {
                foreach (ElementChild entry in ((Choice)child).Choices)
                {
                    AddChildNodes(node, entry);
                }
            }
            else if (child != null)
            {
                node.AddChild(new BaseNode { Text = child is ElementGroupReference ? ((ElementGroupReference)child).Ref : child.GetType().Name, Tag = child });
            }
        }

        #endregion
    }
}

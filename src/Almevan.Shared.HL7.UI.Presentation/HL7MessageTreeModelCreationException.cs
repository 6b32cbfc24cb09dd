using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Error while building the tree of a message: the tree model being built, the kind and the element that failed.
    /// </summary>
    public class HL7MessageTreeModelCreationException : Exception
    {
        public HL7MessageTreeModelCreationException(string message, Exception innerException, HL7MessageTreeModel treeModel, Type elementType, object element)
            : base(message, innerException)
        {
            TreeModel = treeModel;
            ElementType = elementType;
            Element = element;
        }

        public HL7MessageTreeModel TreeModel { get; private set; }

        /// <summary>
        /// Gets the type of the element that failed (message, segment, field, component).
        /// </summary>
        public Type ElementType { get; private set; }

        public object Element { get; private set; }
    }
}

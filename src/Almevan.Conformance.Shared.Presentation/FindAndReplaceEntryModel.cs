using System.Collections.Generic;
using System.Linq;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// One element found by the find and replace of the profile editor: the element (segment link, field link),
    /// where it was found (message, segment or data type) and its position there.
    /// </summary>
    public class FindAndReplaceEntryModel
    {
        #region Constructors

        public FindAndReplaceEntryModel(object elementObject, FindObjectType elementType, string parent, FindObjectParentType parentType, string element, string position)
        {
            ElementObject = elementObject;
            ElementType = elementType;
            Parent = parent;
            ParentType = parentType;
            Element = element;
            Position = position;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The object found, changed by a replace.
        /// </summary>
        public object ElementObject { get; private set; }

        public FindObjectType ElementType { get; private set; }

        /// <summary>
        /// The name of the message, segment or data type holding the element.
        /// </summary>
        public string Parent { get; private set; }

        public FindObjectParentType ParentType { get; private set; }

        public string ParentTypeDisplayValue
        {
            get { return ParentType.GetDisplayName(); }
        }

        public string Element { get; private set; }

        /// <summary>
        /// The position in the parent, dotted through segment groups ("2.1.3").
        /// </summary>
        public string Position { get; private set; }

        /// <summary>
        /// Whether the entry is selected for the replace.
        /// </summary>
        public bool Selected { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The position as the index in its parent's tree node of each level (the positions are 1-based).
        /// </summary>
        public List<int> GetPositionHierarchy()
        {
            if (string.IsNullOrEmpty(Position))
            {
                return new List<int>();
            }
            return Position.Split('.').Select(part => int.TryParse(part, out var value) ? value - 1 : 0).ToList();
        }

        /// <summary>
        /// The position prefixed with the parent ("PID.3").
        /// </summary>
        public string GetPositionWithParent()
        {
            return string.Format("{0}.{1}", Parent, Position);
        }

        #endregion
    }
}

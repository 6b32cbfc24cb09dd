using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class implements search element.
    /// </summary>
    public class SearchElementEntry
    {
        private List<ElementChild> _hierarchy = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public SearchElementEntry()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="specificationSchema">SpecificationSchema of the element</param>
        /// <param name="item">Item of the element</param>
        /// <param name="element">Element</param>
        /// <param name="hierarchy">Hierarchy tree of element</param>
        public SearchElementEntry(SpecificationSchema specificationSchema, Item item, Element element, List<ElementChild> hierarchy)
        {
            SpecificationSchema = specificationSchema;
            Item = item;
            Element = element;
            Hierarchy = hierarchy;
        }

        /// <summary>
        /// Get or Set SpecificationSchema of the element
        /// </summary>
        public SpecificationSchema SpecificationSchema { get; set; }

        /// <summary>
        /// Get or Set Item of the element
        /// </summary>
        public Item Item { get; set; }

        /// <summary>
        /// Get or Set Element
        /// </summary>
        public Element Element { get; set; }

        /// <summary>
        /// Get or Set Hierarchy tree of element
        /// </summary>
        public List<ElementChild> Hierarchy
        {
            get
            {
                if (_hierarchy == null)
                {
                    _hierarchy = new List<ElementChild>();
                }
                return _hierarchy;
            }

            set
            {
                _hierarchy = value;
            }
        }

        /// <summary>
        /// Get if Hierarchy if not null and not empty
        /// </summary>
        public bool ContainsHierarchy
        {
            get
            {
                return _hierarchy != null && Hierarchy.Count > 0;
            }
        }
    }
}

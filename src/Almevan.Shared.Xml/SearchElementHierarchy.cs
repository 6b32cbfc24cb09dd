/*
 * Bundles a schema, an element definition, an optional item and the list of ElementChild parents
 * that lead to the element. Parents is created on first read, so passing or assigning null yields
 * an empty list rather than null.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class SearchElementHierarchy
    {
        private List<ElementChild> _parents;

        public SearchElementHierarchy(SpecificationSchema specificationSchema, Element element, List<ElementChild> parents)
        {
            SpecificationSchema = specificationSchema;
            Element = element;
            Parents = parents;
        }

        public SearchElementHierarchy(SpecificationSchema specificationSchema, Item item, Element element, List<ElementChild> parents)
            : this(specificationSchema, element, parents)
        {
            Item = item;
        }

        public SpecificationSchema SpecificationSchema { get; set; }

        public Item Item { get; set; }

        public Element Element { get; set; }

        public List<ElementChild> Parents
        {
            get { return _parents ?? (_parents = new List<ElementChild>()); }
            set { _parents = value; }
        }
    }
}

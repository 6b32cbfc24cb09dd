/*
 * Represents a node of an in-memory XML message tree. Each node has a name, namespace, original
 * and generated prefixes, a text value, attributes, child elements and a Parent link, which is
 * null at the root. The copy constructor clones the subtree recursively, passing the new node as
 * parent so the copied tree's links stay inside the copy. FindDefinition maps a node onto a
 * SpecificationSchema by first resolving its parent, recursing up to the root, then searching the
 * parent definition's content model for a child element with the same name. GetDefinition turns
 * that match into display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class MessageElement
    {
        private List<MessageAttribute> _attributes;
        private List<MessageElement> _elements;

        public MessageElement()
        {
        }

        /// <summary>
        /// Only sets the link; the caller must still add the new element to the parent's Elements.
        /// </summary>
        public MessageElement(MessageElement parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// A null copy leaves everything unset, Parent included.
        /// </summary>
        public MessageElement(MessageElement copy, MessageElement parent)
        {
            if (copy != null)
            {
                Parent = parent;

                XPath = copy.XPath;
                OriginalPrefix = copy.OriginalPrefix;
                GeneratedPrefix = copy.GeneratedPrefix;
                Name = copy.Name;
                Namespace = copy.Namespace;
                Value = copy.Value;

                if (copy.ContainsAttribute)
                {
                    foreach (MessageAttribute attribute in copy.Attributes)
                    {
                        Attributes.Add(new MessageAttribute(attribute));
                    }
                }
                if (copy.ContainsElement)
                {
                    foreach (MessageElement element in copy.Elements)
                    {
                        // Passing this makes each cloned child's Parent point at the new node
                        // rather than at the source's.
                        Elements.Add(new MessageElement(element, this));
                    }
                }
            }
        }

        public MessageElement Parent { get; set; }

        public String XPath { get; set; }

        public String Name { get; set; }

        public String Value { get; set; }

        public String OriginalPrefix { get; set; }

        public String GeneratedPrefix { get; set; }

        /// <summary>
        /// With GeneratedPrefix "ns1" and Name "Order" this gives "ns1:Order"; a null or empty
        /// prefix gives just "Order". OriginalPrefix plays no part.
        /// </summary>
        public String GeneratedPrefixAndName
        {
            get
            {
                String prefixAndName;
                if (String.IsNullOrEmpty(GeneratedPrefix))
                {
                    prefixAndName = Name;
                }
                else
                {
                    prefixAndName = String.Format("{0}:{1}", GeneratedPrefix, Name);
                }
                return prefixAndName;
            }
        }

        public String Namespace { get; set; }

        public List<MessageAttribute> Attributes
        {
            get { return _attributes ?? (_attributes = new List<MessageAttribute>()); }
            set { _attributes = value; }
        }

        public Boolean ContainsAttribute
        {
            // Tests the field first so the check does not allocate a list.
            get { return _attributes != null && Attributes.Count > 0; }
        }

        public List<MessageElement> Elements
        {
            get { return _elements ?? (_elements = new List<MessageElement>()); }
            set { _elements = value; }
        }

        public Boolean ContainsElement
        {
            get { return _elements != null && Elements.Count > 0; }
        }

        /// <summary>
        /// True when Value has non-whitespace text or, with a blank Value, when some child is a
        /// MessageTextElement; a whitespace-only Value counts as no value.
        /// </summary>
        public Boolean ContainsValueOrTextElement
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Value))
                {
                    if (ContainsElement)
                    {
                        return Elements.Any(element => element is MessageTextElement);
                    }
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Null input counts as empty; with Value "ab", AppendValue("cd") leaves "abcd".
        /// </summary>
        public void AppendValue(String value)
        {
            value = value ?? String.Empty;
            if (!String.IsNullOrEmpty(Value))
            {
                Value += value;
            }
            else
            {
                Value = value;
            }
        }

        /// <summary>
        /// Moves the text into a MessageTextElement added after any existing children, then clears
        /// Value; a null or empty Value leaves the element unchanged.
        /// </summary>
        public void TransformValueIntoTextElement()
        {
            if (!String.IsNullOrEmpty(Value))
            {
                var textElement = new MessageTextElement(this, Value);
                Elements.Add(textElement);
                Value = null;
            }
        }

        /// <summary>
        /// Fills the outputs from the schema element matched by FindDefinition and returns true
        /// only when one is found. Every output starts as an empty string, so with no schema or no
        /// match false comes back with empty strings, while Default, Fixed and Description are
        /// copied as they are and may be null.
        /// </summary>
        public Boolean GetDefinition(SpecificationSchema specificationSchema,
                                     out String type, out String minOccurs, out String maxOccurs,
                                     out String defaultValue, out String fixedValue, out String description)
        {
            type = String.Empty;
            minOccurs = String.Empty;
            maxOccurs = String.Empty;
            defaultValue = String.Empty;
            fixedValue = String.Empty;
            description = String.Empty;
            if (specificationSchema != null)
            {
                Element element;
                Item item;
                FindDefinition(specificationSchema, out element, out item);
                if (element != null)
                {
                    // Falls back to Base when the element has no Type.
                    type = !String.IsNullOrEmpty(element.Type) ? element.Type : element.Base;
                    // Missing MinOccurs or MaxOccurs is reported as "1", the XML Schema default
                    // for both.
                    minOccurs = !String.IsNullOrEmpty(element.MinOccurs) ? element.MinOccurs : "1";
                    maxOccurs = !String.IsNullOrEmpty(element.MaxOccurs) ? element.MaxOccurs : "1";
                    defaultValue = element.Default;
                    fixedValue = element.Fixed;
                    description = element.Description;
                    return true;
                }
                if (item != null)
                {
                    type = item.Name;
                    description = item.Documentation;
                }
            }
            return false;
        }

        public void FindDefinition(SpecificationSchema specificationSchema,
                                   out Element element, out Item item)
        {
            Element parentElement;
            Item parentItem;
            FindDefinition(specificationSchema, out element, out item, out parentElement, out parentItem);
        }

        /// <summary>
        /// For a message path Root/A/B, B asks A, which asks Root. Root is looked up among the
        /// schema's RootElements, A is searched in Root's content model, and then B in A's. Each
        /// item is the schema definition for the found element's Type.
        /// </summary>
        public void FindDefinition(SpecificationSchema specificationSchema,
                                   out Element element, out Item item,
                                   out Element parentElement, out Item parentItem)
        {
            if (Parent != null)
            {
                Parent.FindDefinition(specificationSchema, out parentElement, out parentItem);
                // Matching is by Name alone; Namespace and prefixes play no part.
                element = FindElement(parentElement, parentItem, Name, specificationSchema);
                item = element != null ? specificationSchema.GetDefinition(element.Type) : null;
            }
            else
            {
                parentElement = null;
                parentItem = null;
                // Takes the first root element whose Name matches; with no root elements in the
                // schema the element stays null.
                element = specificationSchema.ContainsRootElement
                              ? specificationSchema.RootElements.FirstOrDefault(p => p.Name == Name)
                              : null;
                item = element != null ? specificationSchema.GetDefinition(element.Type) : null;
            }
        }

        /// <summary>
        /// Returns the chain root first and ending with this element: for C under B under A the
        /// list is [A, B, C].
        /// </summary>
        public List<MessageElement> GetHierarchy()
        {
            var hierarchy = new List<MessageElement>();
            for (var parent = this; parent != null; parent = parent.Parent)
            {
                hierarchy.Insert(0, parent);
            }
            return hierarchy;
        }

        /// <summary>
        /// Returns this when the element has no parent.
        /// </summary>
        public MessageElement GetRootElement()
        {
            var parent = this;
            while (parent.Parent != null)
            {
                parent = parent.Parent;
            }
            return parent;
        }

        /// <summary>
        /// Uses the content model of the parent Element when one is known, otherwise that of the
        /// Item.
        /// </summary>
        private static Element FindElement(Element element, Item item, String elementName,
                                           SpecificationSchema specificationSchema)
        {
            ElementChild elementChild = element != null
                                            ? specificationSchema.GetElementChild(element)
                                            : specificationSchema.GetElementChild(item);
            return FindElement(elementChild, elementName);
        }

        /// <summary>
        /// Searches depth-first through Sequence children and Choice branches, so the first match
        /// in order wins. A null child or any other ElementChild kind yields null.
        /// </summary>
        private static Element FindElement(ElementChild elementChild, String elementName)
        {
            if (elementChild is Sequence)
            {
                var sequence = elementChild as Sequence;
                if (sequence.ContainsChild)
                {
                    foreach (var child in sequence.Children)
                    {
                        var foundElement = FindElement(child, elementName);
                        if (foundElement != null)
                        {
                            return foundElement;
                        }
                    }
                }
            }
            else if (elementChild is Choice)
            {
                var choice = elementChild as Choice;
                if (choice.ContainsChoice)
                {
                    foreach (var child in choice.Choices)
                    {
                        var foundElement = FindElement(child, elementName);
                        if (foundElement != null)
                        {
                            return foundElement;
                        }
                    }
                }
            }
            else if (elementChild is Element)
            {
                // Only the Element node itself is compared; its own content is not entered, so
                // matches stay one level below the parent definition however deeply sequences and
                // choices are nested.
                if ((elementChild as Element).Name == elementName)
                {
                    return elementChild as Element;
                }
            }
            return null;
        }
    }
}

/*
 * Models one item definition as an XML-serializable object. It holds a name, an optional base item
 * with an extension or restriction relationship, one content-model child, one restricting child,
 * and lists of attributes, attribute-group references and restricted attributes. ReadXml reads
 * attributes first and then routes each child element by local name through ReadXmlElements.
 * WriteXml writes attributes before elements and picks element names from each child's runtime
 * type, so reading them back gives the same concrete classes. GetPossibilities walks the content
 * model and forks a separate possibility for each alternative of every choice, while
 * GetInheritanceType and CreateItemFromBase classify or build derived items from Base and the
 * restriction fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Linq;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// The list properties create their list on first read, so callers can add to them without null
    /// checks. The Contains* properties report whether a list has entries without forcing that
    /// allocation.
    /// </summary>
    public class Item : IXmlSerializable
    {
        /// <summary>
        /// These attribute names are shared by ReadXmlAttributes and WriteXmlAttributes, so
        /// renaming one changes the stored format in both directions.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DOCUMENTATION = "Documentation";
        public const string XML_ATTRIBUTE_BASE = "Base";
        public const string XML_ATTRIBUTE_BASE_TYPE = "BaseType";
        public const string XML_ATTRIBUTE_DIFF = "Diff";
        public const string XML_ATTRIBUTE_ABSTRACT = "Abstract";
        public const string XML_ATTRIBUTE_MIXED = "Mixed";

        /// <summary>
        /// The plain and Restriction-suffixed names of Choice, Sequence and Element decide whether
        /// a parsed node lands in Child or in ChildRestriction.
        /// </summary>
        public const string XML_ELEMENT_SCHEMATRON_PATTERN = "SchematronPattern";
        public const string XML_ELEMENT_CHOICE = "Choice";
        public const string XML_ELEMENT_CHOICE_RESTRICTION = "ChoiceRestriction";
        public const string XML_ELEMENT_SEQUENCE = "Sequence";
        public const string XML_ELEMENT_SEQUENCE_RESTRICTION = "SequenceRestriction";
        public const string XML_ELEMENT_ELEMENT = "Element";
        public const string XML_ELEMENT_ELEMENT_RESTRICTION = "ElementRestriction";
        public const string XML_ELEMENT_ELEMENT_GROUP_REFERENCE = "ElementGroupReference";
        public const string XML_ELEMENT_ATTRIBUTE = "Attribute";
        public const string XML_ELEMENT_ATTRIBUTE_RESTRICTION = "AttributeRestriction";
        public const string XML_ELEMENT_ATTRIBUTE_GROUP_REFERENCE = "AttributeGroupReference";
        
        private List<AttributeGroupReference> _attributeGroupReferences;
        private List<Attribute> _attributes;
        private List<Attribute> _attributeRestrictions;

        #region Constructors

        public Item()
        {
        }

        /// <summary>
        /// Copies scalar values directly. The nested pattern, both children and each list entry are
        /// rebuilt through their own copy constructors or ElementChild.CopyOf instead of reusing
        /// the source references. A null argument leaves an empty item.
        /// </summary>
        public Item(Item copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Documentation = copy.Documentation;
                Base = copy.Base;
                BaseType = copy.BaseType;
                Diff = copy.Diff;
                Abstract = copy.Abstract;
                Mixed = copy.Mixed;

                if (copy.SchematronPattern != null)
                {
                    SchematronPattern = new SchematronPattern(copy.SchematronPattern);
                }

                if (copy.Child != null)
                {
                    Child = ElementChild.CopyOf(copy.Child);
                }

                if (copy.ChildRestriction != null)
                {
                    ChildRestriction = ElementChild.CopyOf(copy.ChildRestriction);
                }

                // Checking ContainsAttributeGroupReference first avoids creating empty lists on
                // either object when the source has none.
                if (copy.ContainsAttributeGroupReference)
                {
                    foreach (AttributeGroupReference newAttributeGroupReference in copy.AttributeGroupReferences)
                    {
                        AttributeGroupReferences.Add(new AttributeGroupReference(newAttributeGroupReference));
                    }
                }

                if (copy.ContainsAttribute)
                {
                    foreach (Attribute newAttribute in copy.Attributes)
                    {
                        Attributes.Add(new Attribute(newAttribute));
                    }
                }

                if (copy.ContainsAttributeRestriction)
                {
                    foreach (Attribute newAttribute in copy.AttributeRestrictions)
                    {
                        AttributeRestrictions.Add(new Attribute(newAttribute));
                    }
                }
            }
        }

        #endregion

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public string Documentation
        {
            get;
            set;
        }

        public string Base
        {
            get;
            set;
        }

        /// <summary>
        /// Only written together with Base, and GetInheritanceType never looks at it when Base is
        /// empty.
        /// </summary>
        public BaseType BaseType
        {
            get;
            set;
        }

        public string Diff
        {
            get;
            set;
        }

        public bool Abstract
        {
            get;
            set;
        }

        public bool Mixed
        {
            get;
            set;
        }

        public SchematronPattern SchematronPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Holds a single Choice, Sequence, Element or ElementGroupReference as filled by
        /// ReadXmlElements. ChildRestriction is a separate slot of the same kind, and
        /// CreateItemFromBase seeds it for restricted items.
        /// </summary>
        public ElementChild Child
        {
            get;
            set;
        }

        public ElementChild ChildRestriction
        {
            get;
            set;
        }

        /// <summary>
        /// A null assignment is allowed; the next read replaces it with a new empty list.
        /// </summary>
        public List<AttributeGroupReference> AttributeGroupReferences
        {
            get
            {
                if (_attributeGroupReferences == null)
                {
                    _attributeGroupReferences = new List<AttributeGroupReference>();
                }
                return _attributeGroupReferences;
            }
            set
            {
                _attributeGroupReferences = value;
            }
        }

        /// <summary>
        /// Tests the backing field before Count so the lazy getter does not create a list just to
        /// answer.
        /// </summary>
        public Boolean ContainsAttributeGroupReference
        {
            get
            {
                return _attributeGroupReferences != null && AttributeGroupReferences.Count > 0;
            }
        }

        public List<Attribute> Attributes
        {
            get
            {
                if (_attributes == null)
                {
                    _attributes = new List<Attribute>();
                }
                return _attributes;
            }
            set
            {
                _attributes = value;
            }
        }

        public Boolean ContainsAttribute
        {
            get
            {
                return _attributes != null && Attributes.Count > 0;
            }
        }

        public List<Attribute> AttributeRestrictions
        {
            get
            {
                if (_attributeRestrictions == null)
                {
                    _attributeRestrictions = new List<Attribute>();
                }
                return _attributeRestrictions;
            }
            set
            {
                _attributeRestrictions = value;
            }
        }

        public Boolean ContainsAttributeRestriction
        {
            get
            {
                return _attributeRestrictions != null && AttributeRestrictions.Count > 0;
            }    
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty Base means Local. Otherwise any restriction marker (a restricting child,
        /// restricted attributes, or BaseType set to Restriction) gives LocalRestriction, and
        /// everything else gives LocalExtension. For example, Base "X" with BaseType Extension but
        /// one entry in AttributeRestrictions still yields LocalRestriction.
        /// </summary>
        public InheritanceType GetInheritanceType()
        {
            if (String.IsNullOrEmpty(Base))
            {
                return InheritanceType.Local;
            }

            if (ChildRestriction != null || ContainsAttributeRestriction || BaseType == BaseType.Restriction)
            {
                return InheritanceType.LocalRestriction;
            }

            return InheritanceType.LocalExtension;
        }

        /// <summary>
        /// Starts from one empty possibility and lets the recursive overload add and remove entries
        /// in allPossibilities as choices fork. That list, not the recursive return value, is the
        /// result. With a null specificationSchema the element child is null, so the result is just
        /// the empty starting possibility.
        /// </summary>
        public List<ItemDefinitionPossibility> GetPossibilities(SpecificationSchema specificationSchema, Element parentElement)
        {
            var elementChild = specificationSchema?.GetElementChild(parentElement, this);
            var initialPossibility = new ItemDefinitionPossibility();
            var allPossibilities = new List<ItemDefinitionPossibility> { initialPossibility };

            GetPossibilities(elementChild, initialPossibility, allPossibilities, specificationSchema);

            return allPossibilities;
        }

        /// <summary>
        /// Dereferences baseItem, so it must not be null. LocalRestriction gives BaseType
        /// Restriction and a copy of the base's Child, or of its ChildRestriction when Child is
        /// null. Any other value, Local included, gives Extension with no restriction child.
        /// Attributes and documentation are not carried over.
        /// </summary>
        public static Item CreateItemFromBase(string itemName, Item baseItem, InheritanceType inheritanceType)
        {
            var newItem = new Item
            {
                Name = itemName,
                Base = baseItem.Name,
                BaseType = inheritanceType == InheritanceType.LocalRestriction ? BaseType.Restriction : BaseType.Extension,
                ChildRestriction = inheritanceType == InheritanceType.LocalRestriction ? ElementChild.CopyOf(baseItem.Child ?? baseItem.ChildRestriction) : null
            };

            return newItem;
        }

        /// <summary>
        /// Compares by Name only, so distinct objects with equal names match, and two items whose
        /// names are both null also match.
        /// </summary>
        public bool IsSameItem(object otherObject)
        {
            return otherObject is Item otherItem && otherItem.Name == Name;
        }

        /// <summary>
        /// Adds elementChild to currentPossibility and returns the possibilities that later
        /// siblings in an enclosing sequence must extend. A null or unrecognized child, or a
        /// sequence or choice without children, returns none. Example: Sequence[A, Choice[B, C]] on
        /// P0 records the sequence and A on P0. The choice then removes P0 and adds P1 and P2, both
        /// built from P0, which receive B and C respectively. The result is allPossibilities = [P1,
        /// P2].
        /// </summary>
        private List<ItemDefinitionPossibility> GetPossibilities(ElementChild elementChild, ItemDefinitionPossibility currentPossibility,
            List<ItemDefinitionPossibility> allPossibilities, SpecificationSchema specificationSchema)
        {
            var resultPossibilities = new List<ItemDefinitionPossibility>();

            if (elementChild is Sequence sequence)
            {
                if (sequence.ContainsChild)
                {
                    currentPossibility.SequencesAndChoices.Add(sequence);
                    resultPossibilities.Add(currentPossibility);
                    foreach (var child in sequence.Children)
                    {
                        // Snapshot the open possibilities before this child, because a choice can
                        // turn one input into several outputs. Each of them must then be extended
                        // by the next child.
                        var currentPossibilities = new List<ItemDefinitionPossibility>(resultPossibilities);
                        resultPossibilities = new List<ItemDefinitionPossibility>();

                        foreach (var currentMultiPossibility in currentPossibilities)
                        {
                            resultPossibilities.AddRange(GetPossibilities(child, currentMultiPossibility, allPossibilities, specificationSchema));
                        }
                    }
                }
            }
            else if (elementChild is Choice choice)
            {
                if (choice.ContainsChoice)
                {
                    //First remove possibility from collection (the subPossibility wont be valid)
                    allPossibilities.Remove(currentPossibility);

                    // Every alternative starts from its own copy of the possibility as it stood
                    // before the choice, and each copy records the choice.
                    foreach (var child in choice.Choices)
                    {
                        //Create a copy
                        var newPossibility = new ItemDefinitionPossibility(currentPossibility);

                        // Add this new copy to our list
                        allPossibilities.Add(newPossibility);

                        newPossibility.SequencesAndChoices.Add(choice);

                        resultPossibilities.AddRange(GetPossibilities(child, newPossibility, allPossibilities, specificationSchema));
                    }
                }
            }
            else if (elementChild is Element)
            {
                currentPossibility.Elements.Add((Element)elementChild);
                resultPossibilities.Add(currentPossibility);
            }
            else if (elementChild is ElementGroupReference elementGroupReference)
            {
                // here we need to get the ElementGroup object and in recursion call it child element
                var elementGroup = specificationSchema.GetElementGroup(elementGroupReference.Ref);
                // An unresolved reference leaves elementGroup null, so the recursion gets a null
                // child and adds nothing. specificationSchema is used without a null check, so a
                // group reference needs a schema.
                var child = elementGroup?.Child;
                resultPossibilities.AddRange(GetPossibilities(child, currentPossibility, allPossibilities, specificationSchema));
            }

            return resultPossibilities;
        }

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// IsEmptyElement is captured before ReadStartElement moves past the tag, because a
        /// self-closing element has no end tag for ReadEndElement to consume. The loop advances
        /// only because each nested ReadXml, or Skip for unknown names, moves the reader past the
        /// current child element.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attributes
                ReadXmlAttributes(reader);

                // Go to content
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (!ReadXmlElements(reader))
                        {
                            // Skip element
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and content; under IXmlSerializable the caller writes the
        /// enclosing tags. Attributes must come first because XmlWriter cannot add attributes once
        /// element content has started.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            // Write attributes
            WriteXmlAttributes(writer);

            // Write elements
            WriteXmlElements(writer);
        }

        #endregion

        /// <summary>
        /// Read XML attributes
        /// </summary>
        /// <param name="reader"></param>
        protected void ReadXmlAttributes(XmlReader reader)
        {
            // The reader indexer returns null for an absent attribute, so missing attributes reset
            // these properties to null.
            Name = reader[XML_ATTRIBUTE_NAME];
            Documentation = reader[XML_ATTRIBUTE_DOCUMENTATION];
            Base = reader[XML_ATTRIBUTE_BASE];
            // Extension is the default value handed to EnumUtil.TryParse.
            BaseType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_BASE_TYPE], BaseType.Extension);
            Diff = reader[XML_ATTRIBUTE_DIFF];
            Abstract = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ABSTRACT]);
            Mixed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_MIXED]);
        }

        /// <summary>
        /// Read XML elements
        /// </summary>
        /// <param name="reader"></param>
        protected bool ReadXmlElements(XmlReader reader)
        {
            // Checks the local name against each known element and lets the matching object's
            // ReadXml consume the element. Returns false for unknown names so ReadXml skips them.
            // Child and ChildRestriction hold one value each, so a later content-model element
            // replaces an earlier one. Attribute-type elements, by contrast, accumulate in their
            // lists.
            if (reader.LocalName == XML_ELEMENT_SCHEMATRON_PATTERN)
            {
                SchematronPattern = new SchematronPattern();
                SchematronPattern.ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_CHOICE)
            {
                Child = new Choice();
                (Child as Choice).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_SEQUENCE)
            {
                Child = new Sequence();
                (Child as Sequence).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ELEMENT)
            {
                Child = new Element();
                (Child as Element).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ELEMENT_GROUP_REFERENCE)
            {
                Child = new ElementGroupReference();
                (Child as ElementGroupReference).ReadXml(reader);
                return true;
            }

            // Restriction-suffixed names fill ChildRestriction with the same concrete classes, so
            // one item can carry both Child and ChildRestriction.
            if (reader.LocalName == XML_ELEMENT_CHOICE_RESTRICTION)
            {
                ChildRestriction = new Choice();
                (ChildRestriction as Choice).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_SEQUENCE_RESTRICTION)
            {
                ChildRestriction = new Sequence();
                (ChildRestriction as Sequence).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ELEMENT_RESTRICTION)
            {
                ChildRestriction = new Element();
                (ChildRestriction as Element).ReadXml(reader);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_GROUP_REFERENCE)
            {
                var attributeGroupReference = new AttributeGroupReference();
                attributeGroupReference.ReadXml(reader);
                AttributeGroupReferences.Add(attributeGroupReference);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ATTRIBUTE)
            {
                var attribute = new Attribute();
                attribute.ReadXml(reader);
                Attributes.Add(attribute);
                return true;
            }

            if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_RESTRICTION)
            {
                var attribute = new Attribute();
                attribute.ReadXml(reader);
                AttributeRestrictions.Add(attribute);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Write XML attributes
        /// </summary>
        /// <param name="writer"></param>
        protected void WriteXmlAttributes(XmlWriter writer)
        {
            // Name is always written; every other attribute is left out when it is empty or false.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (!String.IsNullOrEmpty(Documentation))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DOCUMENTATION, Documentation);
            }

            if (!String.IsNullOrEmpty(Base))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_BASE, Base);
                // BaseType is only written next to Base, matching GetInheritanceType, which
                // ignores it when Base is empty.
                writer.WriteAttributeString(XML_ATTRIBUTE_BASE_TYPE, BaseType.ToString());
            }

            if (!String.IsNullOrEmpty(Diff))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DIFF, Diff);
            }

            if (Abstract)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_ABSTRACT, Abstract.ToString());
            }

            if (Mixed)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIXED, Mixed.ToString());
            }
  
        }

        /// <summary>
        /// Write XML elements
        /// </summary>
        /// <param name="writer"></param>
        protected void WriteXmlElements(XmlWriter writer)
        {
            // SchematronPattern
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_SCHEMATRON_PATTERN, SchematronPattern);

            // Child
            if (Child != null)
            {
                // The wrapper name follows the runtime type of Child so that ReadXmlElements can
                // recreate the same concrete class.
                if (Child is Choice)
                {
                    writer.WriteStartElement(XML_ELEMENT_CHOICE);
                }
                else if (Child is Sequence)
                {
                    writer.WriteStartElement(XML_ELEMENT_SEQUENCE);
                }
                else if (Child is Element)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT);
                }
                else if (Child is ElementGroupReference)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT_GROUP_REFERENCE);
                }

                Child.WriteXml(writer);

                // Close element
                writer.WriteEndElement();
            }

            // ChildRestriction
            if (ChildRestriction != null)
            {
                // Choice, Sequence and Element restrictions use the Restriction-suffixed names,
                // which ReadXmlElements routes into ChildRestriction.
                if (ChildRestriction is Choice)
                {
                    writer.WriteStartElement(XML_ELEMENT_CHOICE_RESTRICTION);
                }
                else if (ChildRestriction is Sequence)
                {
                    writer.WriteStartElement(XML_ELEMENT_SEQUENCE_RESTRICTION);
                }
                else if (ChildRestriction is Element)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT_RESTRICTION);
                }
                else if (ChildRestriction is ElementGroupReference)
                {
                    writer.WriteStartElement(XML_ELEMENT_ELEMENT_GROUP_REFERENCE);
                }

                ChildRestriction.WriteXml(writer);

                // Close element
                writer.WriteEndElement();
            }

            // AttributeGroups
            if (ContainsAttributeGroupReference)
            {
                // Each list is written only when it has entries, under the element name that
                // ReadXmlElements maps back to that list.
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE_GROUP_REFERENCE, AttributeGroupReferences);
            }

            // Attributes
            if (ContainsAttribute)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE, Attributes);
            }   
            
            // AttributeRestrictions
            if (ContainsAttributeRestriction)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE_RESTRICTION, AttributeRestrictions);
            }
        }

        #endregion
    }
}

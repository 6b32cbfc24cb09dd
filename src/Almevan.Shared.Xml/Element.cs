/*
 * Models one element definition that is stored as XML: its name, type, description, base and base
 * kind, default and fixed values, one content particle, one restricting particle, and lists of
 * attribute group references, attributes and attribute restrictions. ReadXml fills these from a
 * reader, and WriteXml emits them again. Each particle is wrapped in a tag that names its concrete
 * kind, and the particle's own ReadXml or WriteXml handles its content. The copy constructor
 * deep-copies the tree through ElementChild.CopyOf. GetInheritanceType classifies the element, and
 * it consults a SpecificationSchema when Type names a definition.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class Element : ElementChild, IXmlSerializable
    {
        /* Constants */
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_BASE = "Base";
        public const string XML_ATTRIBUTE_BASE_TYPE = "BaseType";
        public const string XML_ATTRIBUTE_DEFAULT = "Default";
        public const string XML_ATTRIBUTE_FIXED = "Fixed";

        /// <summary>
        /// These are the child tag names. On reading, the plain particle names fill Child, the
        /// names ending in Restriction fill ChildRestriction, and the three attribute tags add to
        /// their lists instead of replacing a value.
        /// </summary>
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

        /* Variables */
        private List<AttributeGroupReference> _attributeGroupReferences;
        /// <summary>
        /// These backing fields stay null until the matching list property is first read, so an
        /// element that never had attributes carries no lists at all.
        /// </summary>
        private List<Attribute> _attributes;
        private List<Attribute> _attributeRestrictions;

        /* Properties */
        public string Name { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string Base { get; set; }

        public BaseType BaseType { get; set; }

        public string Default { get; set; }

        public string Fixed { get; set; }

        /// <summary>
        /// This is the single content slot. ReadXml overwrites it for every Choice, Sequence,
        /// Element or ElementGroupReference tag it meets, so only the last such tag survives.
        /// </summary>
        public ElementChild Child { get; set; }

        /// <summary>
        /// This holds separate restricting content. GetInheritanceType takes any non-null value
        /// here as a sign that a Base is being restricted rather than extended.
        /// </summary>
        public ElementChild ChildRestriction { get; set; }

        /// <summary>
        /// The getter creates the list on first read. Assigning null through the setter simply
        /// makes the next read create a fresh empty list.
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
            set { _attributeGroupReferences = value; }
        }

        /// <summary>
        /// It reads the field first, so asking whether there are entries never allocates the list
        /// as a side effect.
        /// </summary>
        public bool ContainsAttributeGroupReference
        {
            get { return _attributeGroupReferences != null && AttributeGroupReferences.Count > 0; }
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
            set { _attributes = value; }
        }

        public bool ContainsAttribute
        {
            get { return _attributes != null && Attributes.Count > 0; }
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
            set { _attributeRestrictions = value; }
        }

        public bool ContainsAttributeRestriction
        {
            get { return _attributeRestrictions != null && AttributeRestrictions.Count > 0; }
        }

        /* Constructors */
        public Element()
        {
        }

        /// <summary>
        /// Builds a deep copy. base(copy) carries over MinOccurs and MaxOccurs, the strings and
        /// BaseType are assigned, both particles are cloned through CopyOf, and every list entry is
        /// rebuilt through its own copy constructor into lists owned by this instance. A null copy
        /// leaves a default element.
        /// </summary>
        public Element(Element copy)
            : base(copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Type = copy.Type;
                Description = copy.Description;

                Base = copy.Base;
                BaseType = copy.BaseType;

                Default = copy.Default;
                Fixed = copy.Fixed;

                // CopyOf returns null for a particle that is none of its four known kinds, so such
                // a Child would not be carried over.
                if (copy.Child != null)
                {
                    Child = CopyOf(copy.Child);
                }

                if (copy.ChildRestriction != null)
                {
                    ChildRestriction = CopyOf(copy.ChildRestriction);
                }

                if (copy.ContainsAttributeGroupReference)
                {
                    foreach (var attributeGroupReference in copy.AttributeGroupReferences)
                    {
                        AttributeGroupReferences.Add(new AttributeGroupReference(attributeGroupReference));
                    }
                }

                if (copy.ContainsAttribute)
                {
                    foreach (var attribute in copy.Attributes)
                    {
                        Attributes.Add(new Attribute(attribute));
                    }
                }

                if (copy.ContainsAttributeRestriction)
                {
                    foreach (var attributeRestriction in copy.AttributeRestrictions)
                    {
                        AttributeRestrictions.Add(new Attribute(attributeRestriction));
                    }
                }
            }
        }

        /* Tools */
        public override bool ContainsElementChild(ElementChild elementChild)
        {
            return (Child == elementChild || ChildRestriction == elementChild);
        }

        public override void AddElementChild(ElementChild elementChild)
        {
        }

        /// <summary>
        /// Either slot counts as position 0, and any other particle gives -1.
        /// </summary>
        public override int IndexOfElementChild(ElementChild elementChild)
        {
            return (Child == elementChild || ChildRestriction == elementChild) ? 0 : -1;
        }

        /// <summary>
        /// Child is tested first. When the same object sits in both slots, only Child is cleared
        /// and the call returns true.
        /// </summary>
        public override bool RemoveElementChild(ElementChild elementchild)
        {
            if (Child == elementchild)
            {
                Child = null;
                return true;
            }
            if (ChildRestriction == elementchild)
            {
                ChildRestriction = null;
                return true;
            }
            return false;
        }
        
        public override void InsertElementChild(int index, ElementChild elementChild)
        {
        }

        /// <summary>
        /// Matches only this element's own Name and does not look inside Child or ChildRestriction.
        /// </summary>
        public override Element GetElementFromName(string name)
        {
            return this.Name == name ? this : null;
        }

        /// <summary>
        /// When Type is empty or no schema is given, the result comes from this element's own Base
        /// fields: Local, LocalRestriction or LocalExtension. Otherwise it comes from the
        /// definition the schema finds for Type: Derived, DerivedRestriction or DerivedExtension.
        /// For example, an empty Type with Base "x" and BaseType Restriction gives
        /// LocalRestriction. The same element with BaseType Extension and no restrictions gives
        /// LocalExtension.
        /// </summary>
        public InheritanceType GetInheritanceType(SpecificationSchema specificationSchema)
        {
            InheritanceType inheritanceType;

            // Local element. 
            if (string.IsNullOrEmpty(Type) || specificationSchema == null)
            {
                // No extension/restriction.
                if (string.IsNullOrEmpty(Base))
                {
                    inheritanceType = InheritanceType.Local;
                }

                // Local restriction.
                else if (ChildRestriction != null || ContainsAttributeRestriction ||
                         BaseType == BaseType.Restriction)
                {
                    // Reached when Base is set together with any one of three restriction signs: a
                    // restricting particle, at least one attribute restriction, or BaseType
                    // Restriction. With none of them, a set Base falls through to LocalExtension.
                    inheritanceType = InheritanceType.LocalRestriction;
                }

                // Local extension.
                else
                {
                    inheritanceType = InheritanceType.LocalExtension;
                }
            }

                // Derived element.
            else
            {
                // Type is looked up as a definition name. The classification then depends only on
                // that definition's Base fields, not on this element's own.
                var itemDef = specificationSchema.GetDefinition(Type);

                if (itemDef != null)
                {
                    // Standard Element.
                    if (string.IsNullOrEmpty(itemDef.Base))
                    {
                        inheritanceType = InheritanceType.Derived;
                    }

                    // Derived restriction.
                    else if (itemDef.ChildRestriction != null || itemDef.ContainsAttributeRestriction ||
                             itemDef.BaseType == BaseType.Restriction)
                    {
                        inheritanceType = InheritanceType.DerivedRestriction;
                    }

                    // Derived extension.
                    else
                    {
                        inheritanceType = InheritanceType.DerivedExtension;
                    }
                }
                else
                {
                    // A Type the schema does not resolve yields plain Local, even when this
                    // element's own Base is set.
                    inheritanceType = InheritanceType.Local;
                }
            }

            return inheritanceType;
        }

        /// <summary>
        /// Builds a new element that refers to baseItem according to inheritanceType. Only
        /// LocalExtension and LocalRestriction put baseItem.Name into Base, and only Derived puts
        /// it into Type. The remaining kinds never touch baseItem and leave a named element with
        /// neither Base nor Type.
        /// </summary>
        public static Element CreateElementFromItem(string elementName, Item baseItem,
            InheritanceType inheritanceType)
        {
            // LocalRestriction gets BaseType Restriction and a copy of baseItem's Child, or of its
            // ChildRestriction when Child is null. Every other kind gets BaseType Extension and no
            // restricting particle. For example, LocalRestriction with an item whose Child is a
            // Sequence yields Base set to the item name and a fresh Sequence copy in
            // ChildRestriction. GetInheritanceType classifies that result as LocalRestriction
            // again.
            var newElem = new Element
            {
                Name = elementName,
                Base = inheritanceType == InheritanceType.LocalExtension ||
                       inheritanceType == InheritanceType.LocalRestriction
                    ? baseItem.Name
                    : null,
                Type = inheritanceType == InheritanceType.Derived
                    ? baseItem.Name
                    : null,
                BaseType = inheritanceType == InheritanceType.LocalRestriction ? BaseType.Restriction : BaseType.Extension,
                ChildRestriction = inheritanceType == InheritanceType.LocalRestriction
                    ? ElementChild.CopyOf(baseItem.Child ?? baseItem.ChildRestriction)
                    : null
            };
            return newElem;
        }

        /// <summary>
        /// Matches by kind and Name only, so two Element objects with the same Name match even when
        /// their types, attributes or content differ.
        /// </summary>
        public bool IsSameElement(object otherObject)
        {
            return otherObject is Element && ((Element) otherObject).Name == Name;
        }

        /* Implementation of IXmlSerializable */
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the current element: its attributes first, then its child tags one by one, and
        /// finally its end tag. When MoveToContent does not land on an element start, the object is
        /// left unchanged.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This is captured before ReadStartElement, because afterwards the reader has
                // moved on. An empty tag such as <Element/> has no end tag for ReadEndElement to
                // consume.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes
                ReadXmlAttributes(reader);
                // Attributes must be read while the reader still sits on the start tag. Any
                // attribute that is absent comes back as null.
                Name = reader[XML_ATTRIBUTE_NAME];
                Type = reader[XML_ATTRIBUTE_TYPE];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];

                Base = reader[XML_ATTRIBUTE_BASE];
                BaseType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_BASE_TYPE], BaseType.Extension);

                Default = reader[XML_ATTRIBUTE_DEFAULT];
                Fixed = reader[XML_ATTRIBUTE_FIXED];

                // Read element start.
                reader.ReadStartElement();

                // Read content.
                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, so the loop runs once per child
                    // element. It stops at the first node that is not an element start, normally
                    // this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Names are matched case-sensitively on LocalName alone, ignoring any
                        // namespace prefix.
                        if (reader.LocalName == XML_ELEMENT_CHOICE)
                        {
                            // Read choice.
                            Child = new Choice();
                            ((Choice) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEQUENCE)
                        {
                            // Read sequence.
                            Child = new Sequence();
                            ((Sequence) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT)
                        {
                            // Read element.
                            Child = new Element();
                            ((Element) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT_GROUP_REFERENCE)
                        {
                            // Read element group reference.
                            Child = new ElementGroupReference();
                            ((ElementGroupReference) Child).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHOICE_RESTRICTION)
                        {
                            // Read choice restriction.
                            ChildRestriction = new Choice();
                            ((Choice) ChildRestriction).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEQUENCE_RESTRICTION)
                        {
                            // Read sequence restriction.
                            ChildRestriction = new Sequence();
                            ((Sequence) ChildRestriction).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT_RESTRICTION)
                        {
                            // Read element restriction.
                            ChildRestriction = new Element();
                            ((Element) ChildRestriction).ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_GROUP_REFERENCE)
                        {
                            // Read attribute group reference.
                            var attributeGroupReference = new AttributeGroupReference();
                            attributeGroupReference.ReadXml(reader);
                            AttributeGroupReferences.Add(attributeGroupReference);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ATTRIBUTE)
                        {
                            // Read attribute.
                            var attribute = new Attribute();
                            attribute.ReadXml(reader);
                            Attributes.Add(attribute);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_RESTRICTION)
                        {
                            // Read attribute restriction.
                            var attributeRestriction = new Attribute();
                            attributeRestriction.ReadXml(reader);
                            AttributeRestrictions.Add(attributeRestriction);
                        }
                        else
                        {
                            // Unknown child tags are skipped with their whole subtree, so the loop
                            // still advances.
                            reader.Skip();
                        }
                    }
                    // Consumes this element's end tag. This happens only for a non-empty tag,
                    // since only that kind has an end tag.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes and content into an element the caller has already opened, as
        /// IXmlSerializable expects. The caller also closes it.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            // Attributes
            WriteXmlAttributes(writer);
            // Name and Type are written even when empty. The other string attributes below are
            // omitted when null or empty.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);
            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            }

            // Extension/Restriction
            if (!string.IsNullOrEmpty(Base))
            {
                // BaseType is written only alongside a non-empty Base, so a BaseType set without
                // Base is not kept. ReadXml then gets null for that attribute.
                writer.WriteAttributeString(XML_ATTRIBUTE_BASE, Base);
                writer.WriteAttributeString(XML_ATTRIBUTE_BASE_TYPE, BaseType.ToString());
            }

            // Default/Fixed value
            if (!string.IsNullOrEmpty(Default))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DEFAULT, Default);
            }
            if (!string.IsNullOrEmpty(Fixed))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FIXED, Fixed);
            }

            // Write content.
            if (Child != null)
            {
                // The wrapper tag is chosen from the particle's runtime type and matches a name
                // ReadXml dispatches on. The particle then writes its own attributes and content
                // inside it.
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
                writer.WriteEndElement();
            }
            if (ChildRestriction != null)
            {
                // Choice, Sequence and Element restrictions use the tag names that ReadXml routes
                // back into ChildRestriction.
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
                writer.WriteEndElement();
            }
            // Each list is written only when it holds entries. The call passes the tag name that
            // ReadXml recognises for that list.
            if (ContainsAttributeGroupReference)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE_GROUP_REFERENCE,
                    AttributeGroupReferences);
            }
            if (ContainsAttribute)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE, Attributes);
            }
            if (ContainsAttributeRestriction)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE_RESTRICTION,
                    AttributeRestrictions);
            }
        }
    }
}

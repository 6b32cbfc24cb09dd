/*
 * Models one field of a conformance-profile segment, with optional components, and converts it in
 * both directions. GetFieldDefinition turns a parsed field into a BaseFieldDefinition whose links
 * describe its components, and registers unseen component datatypes in the shared specification
 * through Component.GetFieldDefinition. GetFromFieldDefinition goes the other way, building
 * components through Component.GetFromFieldDefinition and passing the subcomponent cache down.
 * ReadXml and WriteXml map the attributes and child elements, and the enclosing Field tag is
 * written by the segment.
 */
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class Field : IXmlSerializable
    {
        /// <summary>
        /// These strings name the XML attributes and child elements in both directions; Min and Max
        /// exist here but not on Component.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_USAGE = "Usage";
        public const string XML_ATTRIBUTE_MIN = "Min";
        public const string XML_ATTRIBUTE_MAX = "Max";
        public const string XML_ATTRIBUTE_DATA_TYPE = "Datatype";
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ATTRIBUTE_TABLE = "Table";
        public const string XML_ELEMENT_REFERENCE = "Reference";
        public const string XML_ELEMENT_DATA_VALUES = "DataValues";
        public const string XML_ELEMENT_IMP_NOTE = "ImpNote";
        public const string XML_ELEMENT_COMPONENT = "Component";

        /// <summary>
        /// Null until Components is read or assigned.
        /// </summary>
        private List<Component> _components;

        public string Name { get; set; }

        public string Usage { get; set; }

        public string Min { get; set; }

        public string Max { get; set; }

        public string Datatype { get; set; }

        public string Length { get; set; }

        public string Table { get; set; }

        public string Reference { get; set; }

        public DataValues DataValues { get; set; }

        public ImpNote ImpNote { get; set; }

        /// <summary>
        /// A null backing list is replaced by a new empty one on every read, so callers can add to
        /// it directly.
        /// </summary>
        public List<Component> Components
        {
            get
            {
                if (_components == null)
                {
                    _components = new List<Component>();
                }
                return _components;
            }
            set { _components = value; }
        }

        /// <summary>
        /// Reads the backing field first, so asking for this on a field with no components does not
        /// create a list.
        /// </summary>
        public bool ContainsComponent
        {
            get { return _components != null && Components.Count > 0; }
        }

        /// <summary>
        /// Returns a definition with an empty name and this field's datatype. Each component
        /// becomes one link, and any component datatype missing from the specification is built and
        /// added to it, recursing as deep as the components go. A field without components only
        /// gets BasicType, derived from Datatype. Adding this definition itself is left to the
        /// caller.
        /// </summary>
        public BaseFieldDefinition GetFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            var fieldDefinition = new BaseFieldDefinition();
            fieldDefinition.DataType = Datatype;
            fieldDefinition.Name = string.Empty;

            if (ContainsComponent)
            {
                foreach (Component component in Components)
                {
                    BaseFieldLink fieldLink = new BaseFieldLink();
                    fieldLink.DataType = component.Datatype;
                    fieldLink.Name = component.Name;
                    fieldLink.Table = component.Table;
                    fieldLink.Reference = component.Reference;

                    int lengthValue;
                    // The length is copied only when it parses as an integer: "5" gives 5, while a
                    // blank or non-numeric value keeps the link's default.
                    if (!string.IsNullOrEmpty(component.Length) && int.TryParse(component.Length, out lengthValue))
                    {
                        fieldLink.Length = lengthValue;
                    }

                    // A usage is parsed only if it equals the name of a BaseUsageType value
                    // exactly; anything else, including null or another casing, becomes Required.
                    var validUsages = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator())
                        .Select(p => p.ToString());
                    fieldLink.Usage = !string.IsNullOrEmpty(component.Usage) && validUsages.Contains(component.Usage)
                        ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), component.Usage)
                        : BaseUsageType.Required;

                    if (component.ImpNote != null)
                    {
                        fieldLink.ImpNote = new BaseImpNote(component.ImpNote.Value);
                    }

                    // The reference list is created with the first component, so a field without
                    // components keeps it null.
                    if (fieldDefinition.FieldReferences == null)
                    {
                        fieldDefinition.FieldReferences = new List<BaseFieldLink>();
                    }

                    fieldDefinition.FieldReferences.Add(fieldLink);

                    // Checking the specification before recursing builds each component datatype
                    // once, however many fields use it.
                    if (!specificationDefinition.ContainsField(component.Datatype))
                    {
                        BaseFieldDefinition childFieldDefinition = component.GetFieldDefinition(specificationDefinition);
                        if (childFieldDefinition != null)
                        {
                            specificationDefinition.AddField(childFieldDefinition);
                        }
                    }
                }
            }
            else
            {
                // No components: the field is a leaf, and its basic type comes from the datatype
                // name.
                fieldDefinition.BasicType = DefinitionUtil.GetBasicType(Datatype);
            }

            return fieldDefinition;
        }

        /// <summary>
        /// Builds a field from a link and the specification entry for its datatype, returning an
        /// empty Field when the link, the specification or that entry is missing. fieldChildren
        /// caches component lists by datatype, and componentChildren is handed to every Component
        /// built, so a datatype's children are built once and then shared by reference. Either
        /// cache may be null, which disables reuse at that level.
        /// </summary>
        public static Field GetFromFieldDefinition(BaseFieldLink fieldLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, ref Dictionary<string, List<Component>> fieldChildren, ref Dictionary<string, List<SubComponent>> componentChildren)
        {
            var field = new Field();
            if (fieldLink != null && specificationDefinition != null)
            {
                var fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);

                if (fieldDefinition != null)
                {
                    // The name and implementation note are cleaned with SanitizeForUTF8; Min and
                    // Max are copied unchanged.
                    field.Name = XmlUtil.SanitizeForUTF8(fieldLink.Name);
                    field.Datatype = fieldLink.DataType;
                    field.Usage = fieldLink.Usage.ToString();
                    field.Length = fieldLink.Length.ToString();
                    field.Max = fieldLink.Max;
                    field.Min = fieldLink.Min;

                    if (!string.IsNullOrEmpty(fieldLink.Table))
                    {
                        // With no filter every table is kept; with one, only tables it selects are
                        // kept, and Table otherwise stays null and is not exported.
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table))
                        {
                            field.Table = fieldLink.Table;
                        }
                    }

                    if (fieldLink.ImpNote != null)
                    {
                        field.ImpNote = new ImpNote(XmlUtil.SanitizeForUTF8(fieldLink.ImpNote.Value));
                    }

                    if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                    {
                        // A cached list is shared, not copied, so every field of this datatype
                        // holds the same component objects.
                        if (fieldChildren != null && fieldChildren.ContainsKey(fieldLink.DataType))
                        {
                            field.Components = fieldChildren[fieldLink.DataType];
                        }
                        else
                        {
                            List<Component> components = new List<Component>();
                            foreach (BaseFieldLink component in fieldDefinition.FieldReferences)
                            {
                                components.Add(Component.GetFromFieldDefinition(component, specificationDefinition, simpleSpecificationFilter, ref componentChildren));
                            }
                            // The list is cached only after all its components are built.
                            if (fieldChildren != null)
                            {
                                fieldChildren.Add(fieldLink.DataType, components);
                            }
                            field.Components = components;
                        }
                    }
                    else if (!DefinitionUtil.IsPossibleDataType(field.Datatype))
                    {
                        //To make sure the Datatype exported is possible, 
                        //if the definition is badly set but can be derived from a BasicType, use it.

                        field.Datatype = DefinitionUtil.GetDataType(fieldDefinition.BasicType);
                    }
                }
            }

            return field;
        }

        /// <summary>
        /// Returns no schema, so serialization goes through ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The empty-element flag is captured and the attributes are read while the reader
                // is still on the start tag; ReadStartElement then moves past it, and a
                // self-closing Field has no end tag to read.
                var isEmptyElement = reader.IsEmptyElement;
                Name = reader[XML_ATTRIBUTE_NAME];
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Min = reader[XML_ATTRIBUTE_MIN];
                Max = reader[XML_ATTRIBUTE_MAX];
                Datatype = reader[XML_ATTRIBUTE_DATA_TYPE];
                Length = reader[XML_ATTRIBUTE_LENGTH];
                Table = reader[XML_ATTRIBUTE_TABLE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Child elements may come in any order: a later Reference, DataValues or
                    // ImpNote overwrites an earlier one, and each Component element adds to the
                    // list.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REFERENCE)
                        {
                            Reference = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_VALUES)
                        {
                            DataValues = new DataValues();
                            DataValues.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                        {
                            ImpNote = new ImpNote();
                            ImpNote.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_COMPONENT)
                        {
                            var component = new Component();
                            component.ReadXml(reader);
                            Components.Add(component);
                        }
                        else
                        {
                            // Unrecognised elements are skipped together with their content.
                            reader.Skip();
                        }
                    }

                    // Reads the closing tag, leaving the reader past this element.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes then children into an element the caller has opened. Name, Datatype,
        /// Table and Reference are sanitized with GetSanitizedName; Usage, Min, Max and Length are
        /// written as stored.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DefinitionUtil.GetSanitizedName(Datatype));
            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length);
            // Optional values: Table and Reference are written only when non-empty.
            if (!string.IsNullOrEmpty(Table))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE, DefinitionUtil.GetSanitizedName(Table));
            }

            if (!string.IsNullOrEmpty(Reference))
            {
                writer.WriteElementString(XML_ELEMENT_REFERENCE, DefinitionUtil.GetSanitizedName(Reference));
            }

            if (DataValues != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DATA_VALUES);
                DataValues.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (ImpNote != null)
            {
                writer.WriteStartElement(XML_ELEMENT_IMP_NOTE);
                ImpNote.WriteXml(writer);
                writer.WriteEndElement();
            }

            // Each component is wrapped in its own Component element, written after the other
            // children.
            if (ContainsComponent)
            {
                foreach (Component component in Components)
                {
                    writer.WriteStartElement(XML_ELEMENT_COMPONENT);
                    component.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}

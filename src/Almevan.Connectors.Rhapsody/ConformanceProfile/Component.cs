/*
 * Models one component of an HL7 conformance profile field and converts it two ways: to and from
 * XML through IXmlSerializable, and to and from the field definitions of a
 * BaseSpecificationDefinition. ReadXml takes the attributes first, then Reference, DataValues,
 * ImpNote and SubComponent children in any order. WriteXml writes the same shape into an element
 * the caller opens, passing names through DefinitionUtil.GetSanitizedName. GetFieldDefinition
 * turns the component into an unnamed field definition and adds the definitions of new
 * subcomponent data types to the specification. GetFromFieldDefinition builds a component from a
 * field link, gives it a unique name and reuses subcomponent lists already built for the same data
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared.Util;

// ReSharper disable VirtualMemberNeverOverridden.Global - For a base class exposed in an internal API, we don't need to worry about overriding.

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
    public class Component : IXmlSerializable
    {
        /// <summary>
        /// Attribute and element names shared by ReadXml and WriteXml, so changing one changes both
        /// the read and the written format.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";

        public const string XML_ATTRIBUTE_USAGE = "Usage";

        public const string XML_ATTRIBUTE_DATA_TYPE = "Datatype";

        public const string XML_ATTRIBUTE_LENGTH = "Length";

        public const string XML_ATTRIBUTE_TABLE = "Table";

        public const string XML_ELEMENT_REFERENCE = "Reference";

        public const string XML_ELEMENT_DATA_VALUES = "DataValues";

        public const string XML_ELEMENT_IMP_NOTE = "ImpNote";

        public const string XML_ELEMENT_SUB_COMPONENT = "SubComponent";

        /// <summary>
        /// Backing list for SubComponents; it stays null until that getter runs or a list is
        /// assigned.
        /// </summary>
        private List<SubComponent> _subComponents;

        //just for deserialization
        public Component() { }

        public Component(string name, string datatype, string usage, string length, string table)
        {
            Name = name;
            Datatype = datatype;
            Usage = usage;
            Length = length;
            Table = table;
        }

        public string Name { get; set; }

        public string Usage { get; set; }

        public string Datatype { get; set; }

        public string Length { get; set; }

        public string Table { get; set; }

        public string Reference { get; set; }

        public DataValues DataValues { get; set; }

        public ImpNote ImpNote { get; set; }

        /// <summary>
        /// The getter never returns null: on first access it creates and keeps an empty list, so
        /// merely reading the property allocates one.
        /// </summary>
        public List<SubComponent> SubComponents
        {
            get
            {
                if (_subComponents == null)
                {
                    _subComponents = new List<SubComponent>();
                }
                return _subComponents;
            }
            set
            {
                _subComponents = value;
            }
        }

        /// <summary>
        /// Checks the field before touching SubComponents, so asking does not create the list; the
        /// result is false for a null or empty list.
        /// </summary>
        public bool ContainsSubComponent
        {
            get { return _subComponents != null && SubComponents.Count > 0; }
        }
        #region IXmlSerializable methods
        public XmlSchema GetSchema()
        { return null; }

        /// <summary>
        /// Works on the component element at or after the reader's position, and leaves the reader
        /// past the element's end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Captured before ReadStartElement moves off the start tag; a self-closing element has
            // no children and no end tag to read.
            var isEmptyElement = reader.IsEmptyElement;

            // Attributes must be read while the reader is on the start tag; a missing attribute
            // gives null.
            Name = reader[XML_ATTRIBUTE_NAME];
            Usage = reader[XML_ATTRIBUTE_USAGE];
            Datatype = reader[XML_ATTRIBUTE_DATA_TYPE];
            Length = reader[XML_ATTRIBUTE_LENGTH];
            Table = reader[XML_ATTRIBUTE_TABLE];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            // MoveToContent steps over whitespace and comments, so the loop runs once per child
            // element and stops at the end tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_REFERENCE)
                {
                    // A repeated Reference overwrites the earlier one, and so does a repeated
                    // DataValues or ImpNote; SubComponent elements accumulate instead.
                    Reference = reader.ReadElementString();
                }
                else if (reader.LocalName == XML_ELEMENT_DATA_VALUES)
                {
                    DataValues = new DataValues();
                    // DataValues.ReadXml consumes the whole child element, leaving the reader on
                    // the next sibling or on the end tag.
                    DataValues.ReadXml(reader);
                }
                else if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                {
                    ImpNote = new ImpNote();
                    ImpNote.ReadXml(reader);
                }
                else if (reader.LocalName == XML_ELEMENT_SUB_COMPONENT)
                {
                    SubComponent subComponent = new SubComponent();
                    subComponent.ReadXml(reader);
                    // Each SubComponent is appended in document order.
                    SubComponents.Add(subComponent);
                }
                else
                {
                    // Unknown children are skipped whole, with all their content.
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only attributes and children into an element the caller has already started; the
        /// attributes come first because they must precede any child element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Name, Datatype, Table and Reference go through GetSanitizedName; Usage and Length
            // are written as stored.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));

            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);

            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DefinitionUtil.GetSanitizedName(Datatype));

            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length);

            // Table and Reference are left out when null or empty, while Name, Usage, Datatype and
            // Length are written unconditionally.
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
                // The wrapper element is opened here, because DataValues.WriteXml adds only its
                // ExValue attribute.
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

            if (ContainsSubComponent)
            {
                foreach (SubComponent subComponent in SubComponents)
                {
                    writer.WriteStartElement(XML_ELEMENT_SUB_COMPONENT);
                    subComponent.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a field definition for this component's data type. With subcomponents, it lists
        /// one BaseFieldLink per subcomponent and registers the definition of any subcomponent data
        /// type the specification lacks. Without subcomponents, it records only a basic type
        /// derived from Datatype.
        /// </summary>
        public BaseFieldDefinition GetFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            BaseFieldDefinition baseFieldDefinition = new BaseFieldDefinition();
            baseFieldDefinition.DataType = Datatype;
            // The definition carries no name; only DataType describes it.
            baseFieldDefinition.Name = string.Empty;

            if (ContainsSubComponent)
            {
                foreach (SubComponent subComponent in SubComponents)
                {
                    BaseFieldLink baseFieldLink = new BaseFieldLink();
                    baseFieldLink.DataType = subComponent.Datatype;
                    baseFieldLink.Name = subComponent.Name;
                    baseFieldLink.Table = subComponent.Table;
                    baseFieldLink.Reference = subComponent.Reference;

                    int lengthInt;
                    // A Length that is empty or not an integer, such as "20a", leaves the link's
                    // Length at its default.
                    if (!string.IsNullOrEmpty(subComponent.Length) && int.TryParse(subComponent.Length, out lengthInt))
                    {
                        baseFieldLink.Length = lengthInt;
                    }

                    // Usage is kept only if it equals a BaseUsageType member name exactly;
                    // anything else becomes BaseUsageType.N. A numeric string such as "1" is not a
                    // name, so it falls back to N as well. The name list is rebuilt for every
                    // subcomponent.
                    var usageList = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator()).Select(p => p.ToString());
                    baseFieldLink.Usage = !string.IsNullOrEmpty(subComponent.Usage) && usageList.Contains(subComponent.Usage) ?
                        (BaseUsageType) Enum.Parse(typeof (BaseUsageType), subComponent.Usage) : BaseUsageType.N;

                    if (subComponent.ImpNote != null)
                    {
                        baseFieldLink.ImpNote = new BaseImpNote(subComponent.ImpNote.Value);
                    }

                    // Created only when a first subcomponent is added, so a definition without
                    // subcomponents keeps FieldReferences null.
                    if (baseFieldDefinition.FieldReferences == null)
                    {
                        baseFieldDefinition.FieldReferences = new List<BaseFieldLink>();
                    }

                    baseFieldDefinition.FieldReferences.Add(baseFieldLink);

                    // Adds a subcomponent's own definition only when its data type is new to the
                    // specification, so a shared data type is defined once; this recursion runs
                    // through SubComponent.GetFieldDefinition.
                    if (!specificationDefinition.ContainsField(subComponent.Datatype))
                    {
                        var newDef = subComponent.GetFieldDefinition(specificationDefinition);
                        if (newDef != null)
                        {
                            specificationDefinition.AddField(newDef);
                        }
                    }
                }
            }
            else
            {
                // No subcomponents: the field is a leaf described by the basic type mapped from
                // Datatype.
                baseFieldDefinition.BasicType = DefinitionUtil.GetBasicType(Datatype);
            }
            return baseFieldDefinition;
        }

        /// <summary>
        /// Builds a component by looking up the link's data type in the specification. It returns
        /// an empty Component when the link or the specification is null, or when the type is not
        /// defined there. usedComponentNames is shared across calls to keep sibling names unique.
        /// When componentChildren is not null, it caches subcomponent lists by data type.
        /// </summary>
        public static Component GetFromFieldDefinition(BaseFieldLink componentLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, ref Dictionary<string, List<SubComponent>> componentChildren, ref HashSet<string> usedComponentNames)
        {
            Component component = new Component();
            if (componentLink != null && specificationDefinition != null)
            {
                var componentFieldDefinition = specificationDefinition.GetField(componentLink.DataType);
                if (componentFieldDefinition != null)
                {
                    var name = componentLink.Name;
                    int inc = 1;
                    // Duplicate names get a counter suffix: if "Id" and "Id_1" are both taken, the
                    // loop tries "Id_1" and then settles on "Id_2".
                    while (usedComponentNames.Contains(name))
                    {
                        name = string.Format("{0}_{1}", componentLink.Name, inc++);
                    }

                    // The name is recorded before sanitizing, so uniqueness is checked on the
                    // unsanitized names.
                    usedComponentNames.Add(name);

                    component.Name = name.SanitizeForUTF8();
                    component.Datatype = componentLink.DataType;
                    component.Usage = componentLink.Usage.ToString();
                    // Length is the link's number as text, so a link with Length 0 yields "0"
                    // rather than no value.
                    component.Length = componentLink.Length.ToString();

                    //table can be omitted (filtered), in this case we are showing segment 
                    if (!string.IsNullOrEmpty(componentLink.Table))
                    {
                        // With no filter, every table is kept; with a filter, only the tables it
                        // has selected are kept, and any other table leaves Table null.
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(componentLink.Table))
                        {
                            component.Table = componentLink.Table;
                        }
                    }

                    if (componentLink.ImpNote != null)
                    {
                        component.ImpNote = new ImpNote(componentLink.ImpNote.Value.SanitizeForUTF8());
                    }

                    // Data types that have field references get subcomponents; the others are
                    // treated as leaves.
                    if (componentFieldDefinition.FieldReferences != null && componentFieldDefinition.FieldReferences.Count > 0)
                    {
                        //create subcomponent
                        if (componentChildren != null && componentChildren.ContainsKey(componentLink.DataType))
                        {
                            // The cached list object is assigned as it is, so every component of
                            // this data type shares it; changing one component's SubComponents
                            // changes them all.
                            component.SubComponents = componentChildren[componentLink.DataType];
                        }
                        else
                        {
                            var subComponents = new List<SubComponent>();
                            // Subcomponent names are made unique within this one component only.
                            var usedSubComponentNames = new HashSet<string>();
                            foreach (var subComponentLink in componentFieldDefinition.FieldReferences)
                            {
                                subComponents.Add(SubComponent.GetFromFieldDefinition(subComponentLink, specificationDefinition, simpleSpecificationFilter, ref usedSubComponentNames));
                            }

                            if (componentChildren != null)
                            {
                                // Cached under the data type, so later components of the same type
                                // reuse this list instead of building it again.
                                componentChildren.Add(componentLink.DataType, subComponents);
                            }
                            component.SubComponents = subComponents;
                        }
                    }
                    else if (!DefinitionUtil.IsPossibleDataType(component.Datatype))
                    {
                        // A leaf whose data type is not a recognized one takes the data type that
                        // matches its basic type instead.
                        component.Datatype = DefinitionUtil.GetDataType(componentFieldDefinition.BasicType);
                    }
                }
            }

            return component;
        }
    }
}

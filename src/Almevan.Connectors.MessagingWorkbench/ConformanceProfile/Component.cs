/*
 * Models one component of a conformance-profile field, with optional subcomponents, and converts
 * it in both directions. GetFieldDefinition turns a parsed component into a BaseFieldDefinition
 * and registers, in the shared specification, the definitions of subcomponent datatypes it does
 * not yet hold. GetFromFieldDefinition builds a component from a field link and the specification,
 * reusing subcomponent lists cached by datatype. ReadXml and WriteXml handle the element's
 * attributes and children, while the parent element opens and closes the Component tag itself.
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
    public class Component : IXmlSerializable
    {
        /// <summary>
        /// ReadXml and WriteXml both use these names, and reading compares local names exactly, so
        /// renaming one stops existing files from reading back.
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
        /// Stays null until the SubComponents getter runs or a list is assigned.
        /// </summary>
        private List<SubComponent> _subComponents;

        public Component()
        {
        }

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
        /// The getter creates an empty list whenever the field is null, so it never returns null,
        /// even after null was assigned.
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
            set { _subComponents = value; }
        }

        public bool ContainsSubComponent
        {
            // Checks the field before the getter so that the check itself does not allocate a
            // list; true only when there is at least one subcomponent.
            get { return _subComponents != null && SubComponents.Count > 0; }
        }

        /// <summary>
        /// Builds an unnamed definition for this component's datatype. With subcomponents, it adds
        /// one link per subcomponent and recursively builds and registers each datatype the
        /// specification lacks. Without subcomponents, it only sets BasicType from Datatype. The
        /// returned definition is not added to the specification here; the caller does that.
        /// </summary>
        public BaseFieldDefinition GetFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            BaseFieldDefinition fieldDefinition = new BaseFieldDefinition();
            fieldDefinition.DataType = Datatype;
            fieldDefinition.Name = string.Empty;

            if (ContainsSubComponent)
            {
                foreach (SubComponent subComponent in SubComponents)
                {
                    BaseFieldLink fieldLink = new BaseFieldLink();
                    fieldLink.DataType = subComponent.Datatype;
                    fieldLink.Name = subComponent.Name;
                    fieldLink.Table = subComponent.Table;
                    fieldLink.Reference = subComponent.Reference;

                    int lengthValue;
                    // Only a parseable length is copied: "20" gives 20, while an empty string or
                    // "abc" leaves the link's Length at its default.
                    if (!string.IsNullOrEmpty(subComponent.Length) && int.TryParse(subComponent.Length, out lengthValue))
                    {
                        fieldLink.Length = lengthValue;
                    }

                    // Holds the name of every BaseUsageType value, so only an exact,
                    // case-sensitive name is parsed: "Required" parses, while an empty, unknown or
                    // differently cased usage falls back to Required.
                    var validUsages = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BaseUsageType)).GetEnumerator())
                        .Select(p => p.ToString());
                    fieldLink.Usage = !string.IsNullOrEmpty(subComponent.Usage) && validUsages.Contains(subComponent.Usage)
                        ? (BaseUsageType)Enum.Parse(typeof(BaseUsageType), subComponent.Usage)
                        : BaseUsageType.Required;

                    if (subComponent.ImpNote != null)
                    {
                        fieldLink.ImpNote = new BaseImpNote(subComponent.ImpNote.Value);
                    }

                    // FieldReferences stays null unless at least one subcomponent exists.
                    if (fieldDefinition.FieldReferences == null)
                    {
                        fieldDefinition.FieldReferences = new List<BaseFieldLink>();
                    }

                    fieldDefinition.FieldReferences.Add(fieldLink);

                    // A datatype is defined at most once here, so later subcomponents with a
                    // datatype already in the specification reuse that definition.
                    if (!specificationDefinition.ContainsField(subComponent.Datatype))
                    {
                        BaseFieldDefinition childFieldDefinition = subComponent.GetFieldDefinition(specificationDefinition);
                        if (childFieldDefinition != null)
                        {
                            specificationDefinition.AddField(childFieldDefinition);
                        }
                    }
                }
            }
            else
            {
                // Leaf component: the basic type is derived from the datatype name.
                fieldDefinition.BasicType = DefinitionUtil.GetBasicType(Datatype);
            }

            return fieldDefinition;
        }

        /// <summary>
        /// Builds a component from a link and the specification entry for its datatype. A null
        /// link, a null specification or an unknown datatype yields an empty Component, not null.
        /// componentChildren caches subcomponent lists by datatype, so components of the same
        /// datatype share one list instance and each datatype's children are built once. A null
        /// cache turns caching off.
        /// </summary>
        public static Component GetFromFieldDefinition(BaseFieldLink componentLink, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, ref Dictionary<string, List<SubComponent>> componentChildren)
        {
            var component = new Component();
            if (componentLink != null && specificationDefinition != null)
            {
                var fieldDefinition = specificationDefinition.GetField(componentLink.DataType);

                if (fieldDefinition != null)
                {
                    component.Name = XmlUtil.SanitizeForUTF8(componentLink.Name);
                    component.Datatype = componentLink.DataType;
                    component.Usage = componentLink.Usage.ToString();
                    // Usage becomes the enum name and Length its number as text, so an unset
                    // length is exported as its numeric value rather than left out.
                    component.Length = componentLink.Length.ToString();

                    if (!string.IsNullOrEmpty(componentLink.Table))
                    {
                        // A table is kept when there is no filter or the filter selects it;
                        // otherwise Table stays null and WriteXml leaves the attribute out.
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(componentLink.Table))
                        {
                            component.Table = componentLink.Table;
                        }
                    }

                    if (componentLink.ImpNote != null)
                    {
                        // The name and note are passed through SanitizeForUTF8 before being stored
                        // for export.
                        component.ImpNote = new ImpNote(XmlUtil.SanitizeForUTF8(componentLink.ImpNote.Value));
                    }

                    if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                    {
                        // On a cache hit the stored list is assigned as is, not copied, so
                        // changing it affects every component of this datatype.
                        if (componentChildren != null && componentChildren.ContainsKey(componentLink.DataType))
                        {
                            component.SubComponents = componentChildren[componentLink.DataType];
                        }
                        else
                        {
                            List<SubComponent> subComponents = new List<SubComponent>();
                            foreach (BaseFieldLink subcomponent in fieldDefinition.FieldReferences)
                            {
                                subComponents.Add(SubComponent.GetFromFieldDefinition(subcomponent, specificationDefinition, simpleSpecificationFilter));
                            }
                            if (componentChildren != null)
                            {
                                // Stored only after the list is complete, so later components of
                                // this datatype find it whole.
                                componentChildren.Add(componentLink.DataType, subComponents);
                            }
                            component.SubComponents = subComponents;
                        }
                    }
                    else if (!DefinitionUtil.IsPossibleDataType(component.Datatype))
                    {
                        //To make sure the Datatype exported is possible, 
                        //if the definition is badly set but can be derived from a BasicType, use it.

                        component.Datatype = DefinitionUtil.GetDataType(fieldDefinition.BasicType);
                    }
                }
            }

            return component;
        }

        /// <summary>
        /// No schema is provided; serialization goes through ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement and the attributes are read before ReadStartElement, because that
                // call moves past the start tag, and a self-closing element has no end tag to
                // consume.
                var isEmptyElement = reader.IsEmptyElement;
                Name = reader[XML_ATTRIBUTE_NAME];
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Datatype = reader[XML_ATTRIBUTE_DATA_TYPE];
                Length = reader[XML_ATTRIBUTE_LENGTH];
                Table = reader[XML_ATTRIBUTE_TABLE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Child elements are read in any order while the next content node is an
                    // element. A repeated Reference, DataValues or ImpNote replaces the earlier
                    // one, while SubComponent entries accumulate.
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
                        else if (reader.LocalName == XML_ELEMENT_SUB_COMPONENT)
                        {
                            var subComponent = new SubComponent();
                            subComponent.ReadXml(reader);
                            SubComponents.Add(subComponent);
                        }
                        else
                        {
                            // Unknown children are skipped whole, subtree included, so extra
                            // elements do not stop parsing.
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag, leaving the reader just past this element for the
                    // caller.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and children; the caller opens the Component element before this
        /// call and closes it after, as this method does around each SubComponent. Name, Datatype,
        /// Table and Reference go through GetSanitizedName, while Usage and Length are written
        /// unchanged.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DefinitionUtil.GetSanitizedName(Datatype));
            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length);
            // Table and Reference are written only when non-empty.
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

            // Subcomponents come last, each wrapped in its own SubComponent element.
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
    }
}

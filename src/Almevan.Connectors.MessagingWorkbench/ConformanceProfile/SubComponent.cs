namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    using Almevan.Connectors.HL7;
    using Almevan.Connectors.Rhapsody.Util;
    using Almevan.Shared.Util;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// A message's sub component.
    /// </summary>
    public class SubComponent : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// XML attribute Name constant
        /// </summary>
        public const String XML_ATTRIBUTE_NAME = "Name";

        /// <summary>
        /// XML attribute Usage constant
        /// </summary>
        public const String XML_ATTRIBUTE_USAGE = "Usage";
                
        /// <summary>
        /// XML attribute Datatype constant
        /// </summary>
        public const String XML_ATTRIBUTE_DATA_TYPE = "Datatype";

        /// <summary>
        /// XML attribute Length constant
        /// </summary>
        public const String XML_ATTRIBUTE_LENGTH = "Length";

        /// <summary>
        /// XML attribute Table constant
        /// </summary>
        public const String XML_ATTRIBUTE_TABLE = "Table";

        /// <summary>
        /// XML element Reference constant
        /// </summary>
        public const String XML_ELEMENT_REFERENCE = "Reference";

        /// <summary>
        /// XML element DataValues constant
        /// </summary>
        public const String XML_ELEMENT_DATA_VALUES = "DataValues";

        /// <summary>
        /// XML element ImpNote constant
        /// </summary>
        public const String XML_ELEMENT_IMP_NOTE = "ImpNote";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public SubComponent()
        { }

        /// <summary>
        /// Constructor using properties.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="datatype">The data type.</param>
        /// <param name="usage">The usage.</param>
        /// <param name="length">The length.</param>
        /// <param name="table">The table.</param>
        public SubComponent(String name, String datatype, String usage, String length, String table)
        {
            Name = name;
            Datatype = datatype;
            Usage = usage;
            Length = length;
            Table = table;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the sub component name.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the sub component usage.
        /// </summary>
        public String Usage { get; set; }

        /// <summary>
        /// Gets or sets the sub component data type.
        /// </summary>
        public String Datatype { get; set; }

        /// <summary>
        /// Gets or sets the sub component length.
        /// </summary>
        public String Length { get; set; }

        /// <summary>
        /// Gets or sets the sub component table.
        /// </summary>
        public String Table { get; set; }

        /// <summary>
        /// Gets or sets the sub component reference.
        /// </summary>
        public String Reference { get; set; }

        /// <summary>
        /// Gets or sets the data values.
        /// </summary>
        public DataValues DataValues { get; set; }

        /// <summary>
        /// Gets or sets the ImpNote.
        /// </summary>
        public ImpNote ImpNote { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get from Feild Definition.
        /// </summary>
        /// <param name="specificationDefinition">The specification Definition.</param>
        /// <returns>The default <see cref="BaseFieldDefinition"/>.</returns>
        /// <remarks>
        /// For the moment we cannot associate it with the subcomponent definition.
        /// </remarks>
        public BaseFieldDefinition GetFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            // NOTE SubComponents are treated like fields.
            // For the moment we cannot associate it with the subcomponent definition.

            return new BaseFieldDefinition()
            {
                DataType = Datatype,
                Name = String.Empty,
                BasicType = DefinitionUtil.GetBasicType(Datatype)
            };
        }
     
        /// <summary>
        /// Gets the sub component based on the field definition.
        /// </summary>
        /// <param name="subComponentLink">The sub component link.</param>
        /// <param name="specificationDefinition">The specification definition.</param>
        /// <param name="simpleSpecificationFilter">The simple specification filter object.</param>
        /// <returns>
        /// The associated <see cref="SubComponent"/>.
        /// </returns>
        public static SubComponent GetFromFieldDefinition(BaseFieldLink subComponentLink,
                                                          BaseSpecificationDefinition specificationDefinition,
                                                          BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            var subComponent = new SubComponent();

            if (subComponentLink != null)
            {
                // Set the static properties
                subComponent.Name = subComponentLink.Name.SanitizeForUTF8();
                subComponent.Datatype = subComponentLink.DataType;
                subComponent.Usage = subComponentLink.Usage.ToString();
                subComponent.Length = subComponentLink.Length.ToString();

                // NOTE Table might not stay that way, the table used by the message is associated to a message,
                // while in message editor the table is associated with its component.
                if (!String.IsNullOrEmpty(subComponentLink.Table))
                {
                    // Set the selected table
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(subComponentLink.Table))
                    {
                        subComponent.Table = subComponentLink.Table;
                    }
                }

                if (subComponentLink.ImpNote != null)
                {
                    subComponent.ImpNote = new ImpNote(subComponentLink.ImpNote.Value.SanitizeForUTF8());
                }

                if (!DefinitionUtil.IsPossibleDataType(subComponent.Datatype))
                {
                    // Check if the data type is basic or custom.
                    var fieldDefinition = specificationDefinition.GetField(subComponentLink.DataType);
                    if (fieldDefinition != null)
                    {
                        subComponent.Datatype = DefinitionUtil.GetDataType(fieldDefinition.BasicType);
                    }
                }
            }

            return subComponent;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// XmlSchema GetSchema
        /// </summary>
        /// <returns>
        /// An XmlSchema
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                Name = reader[XML_ATTRIBUTE_NAME];
                Usage = reader[XML_ATTRIBUTE_USAGE];
                Datatype = reader[XML_ATTRIBUTE_DATA_TYPE];
                Length = reader[XML_ATTRIBUTE_LENGTH];
                Table = reader[XML_ATTRIBUTE_TABLE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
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
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Write the XML
        /// </summary>
        /// <param name="writer">XmlWriter writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, DefinitionUtil.GetSanitizedName(Name));
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage);
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DefinitionUtil.GetSanitizedName(Datatype));
            writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length);

            if (!String.IsNullOrEmpty(Table))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE, DefinitionUtil.GetSanitizedName(Table));
            }

            if (!String.IsNullOrEmpty(Reference))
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
        }

        #endregion
    }
}

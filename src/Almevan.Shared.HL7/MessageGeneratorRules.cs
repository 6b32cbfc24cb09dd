/*
 * Holds the rules applied when generating HL7 messages: field generators keyed by segment and
 * field, and data type generators keyed by data type and component.
 * CreateDefaultMessageGeneratorRules picks a version-specific builder by exact version string and
 * falls back to the v2.6 builder for anything unlisted. For XML, WriteXml emits a settings Version
 * attribute and then one wrapper element per field generator, followed by one per data type
 * generator; each generator writes its own inner content. ReadXml passes the reader to
 * MessageGeneratorRulesReaderUtil and adopts the two lists from the object it returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// This class contains all the generation rules that are applied when the Qualifier generates a message.
    /// </summary>
    public partial class MessageGeneratorRules : IMessageGeneratorRules, IXmlSerializable
    {
        #region Public Constants

        /// <summary>
        /// .NET Xml Settings file patches are annotated with a Version, this string is that Version
        /// </summary>
        public const string VERSION = "3.6";

        #endregion Public Constants

        #region XML Constants

        /// <summary>
        /// The name shared by valid attributes used to denote Version for a <see cref="MessageGeneratorRules"/> object
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// Element name written around each field generator. ReadXml leaves parsing to
        /// MessageGeneratorRulesReaderUtil, so any rename here has to be kept in step with what
        /// that reader expects, or saved rules will no longer load.
        /// </summary>
        private const string XML_ELEMENT_FIELD_GENERATOR = "FieldGenerator";
        /// <summary>
        /// Element name written around each data type generator. In the output, every
        /// DataTypeGenerator element comes after the last FieldGenerator element, because WriteXml
        /// writes the two lists one after the other.
        /// </summary>
        private const string XML_ELEMENT_DATA_TYPE_GENERATOR = "DataTypeGenerator";

        #endregion XML Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGeneratorRules"/> class.
        /// </summary>
        public MessageGeneratorRules()
        {
            // Both lists start empty rather than null, so a new instance can be filled with Add or
            // written to XML at once. The default builders' object initializers replace these
            // lists outright.
            Fields = new List<IFieldGenerator>();
            // XmlSerializer builds IXmlSerializable types through this parameterless constructor
            // before calling ReadXml. If the reader utility yields null, these empty lists are
            // what the instance keeps.
            DataTypes = new List<IDataTypeGenerator>();
        }

        #endregion Constructors

        #region Interface Properties

        /// <summary>
        /// Gets the Fields
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        public IList<IFieldGenerator> Fields { get; set; }

        /// <summary>
        /// Gets the data types.
        /// </summary>
        /// <value>
        /// The data types.
        /// </value>
        public IList<IDataTypeGenerator> DataTypes { get; set; }

        #endregion Interface Properties

        #region Public Methods

        /// <summary>
        /// Creates the default message generator rules.
        /// </summary>
        /// <param name="hL7Version">The hl7 version.</param>
        /// <returns></returns>
        public static MessageGeneratorRules CreateDefaultMessageGeneratorRules(String hL7Version)
        {
            // The string switch compares the whole value exactly and case-sensitively. A value
            // such as 2.6.1, one with surrounding spaces, or null matches no case and falls to the
            // default branch.
            switch (hL7Version)
            {
                // Each listed version delegates to a private static builder for that version, and
                // the caller receives that builder's result as is.
                case "2.1":
                    return CreateDefaultMessageGeneratorRulesV21();
                case "2.2":
                    return CreateDefaultMessageGeneratorRulesV22();
                case "2.3":
                    return CreateDefaultMessageGeneratorRulesV23();
                // 2.3.1 and 2.5.1 are separate cases, so these dotted sub-versions get their own
                // builders instead of the 2.3 or 2.5 ones.
                case "2.3.1":
                    return CreateDefaultMessageGeneratorRulesV231();
                case "2.4":
                    return CreateDefaultMessageGeneratorRulesV24();
                case "2.5":
                    return CreateDefaultMessageGeneratorRulesV25();
                case "2.5.1":
                    return CreateDefaultMessageGeneratorRulesV251();
                case "2.6":
                    return CreateDefaultMessageGeneratorRulesV26();
                // 2.7 has its own case, but its builder returns the v2.6 rules, so the result
                // matches the 2.6 branch.
                case "2.7":
                    return CreateDefaultMessageGeneratorRulesV27();
                // Any unrecognised string, including null, gets the v2.6 rules instead of an
                // exception. Those rules include the fixed MSH-12 text 2.6, so the generated
                // version number may differ from what was requested.
                default:
                    return CreateDefaultMessageGeneratorRulesV26();

            }
        }

        #region V21

        /// <summary>
        /// Builds the v2.1 defaults. Its field entries set no Component, and every generator uses
        /// GeneratorValueType.VARIABLES. Its data type entries cover AD, CN, PN and TN, and most of
        /// these join several variables through a Format string instead of using one entry per
        /// component as v2.6 does.
        /// </summary>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV21()
        {
            // Same pattern as the v2.6 builder: the initializer replaces the constructor's empty
            // lists, and every object below is created anew on each call.
            var rules = new MessageGeneratorRules
            {
                Fields = new List<IFieldGenerator>
                {
                    #region MSH

                    new FieldGenerator
                    {
                        // MSH-7, the message date/time. The Generator Id string is identical to
                        // the one on the v2.6 MSH-7 entry, while the variable Id beneath it
                        // differs.
                        Enabled = true,
                        Segment = "MSH",
                        Field = 7,
                        Generator = new Generator
                        {
                            Id = "0b94b508-fca7-4a5f-af1e-bab0904defab",
                            ValueType = GeneratorValueType.VARIABLES,

                            #region Timestamp (V2.1)

                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Date based on now, with Hour as DateModifier, bounds 1 and
                                    // 24, and the 14-character yyyyMMddHHmmss format on both
                                    // sides. The increment unit is Year, where the v2.6 entry uses
                                    // Millisecond.
                                    Id = "7106c928-0135-49c9-9375-acaafa7f3018", //random guid
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Year,
                                    LimitationMin = 1,
                                    LimitationMax = 24,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }

                            #endregion Timestamp (V2.1)
                        }
                    },

                    #region MSH.10 : Control ID

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 10,
                        Generator = new Generator
                        {
                            Id = "e66b0c38-de1b-40c3-b795-c28b3f05cea1",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Ten-character, digits-only settings, identical to the v2.6
                                    // control ID and to PID-3 below.
                                    Id = "e9b48028-b90d-4d00-9cdc-9c259983bdde", //random guid
                                    AllowNull = false,
                                    LimitationMin = 10,
                                    LimitationMax = 10,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false
                                }
                            }
                        }
                    },

                    #endregion MSH.10 : Control ID

                    #region MSH.11

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 11,
                        Generator = new Generator
                        {
                            Id = "a8d37765-c6ee-4947-9d99-bdee945dc871",
                            ValueType = GeneratorValueType.VARIABLES,

                            #region MSH.11.1 : Processing ID (V2.1)
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // Fixed processing ID text D. This field entry sets no
                                    // Component, while the v2.6 entry for MSH-11 sets component 1.
                                    Id = "6db2bcd1-f316-474e-87bd-e3bf32f57729", //random guid
                                    ValueContent = "D"
                                }
                            }
                            #endregion MSH.11.1 : Proceesing ID (V2.1)
                        }
                    },

                    #endregion MSH.11

                    #region MSH.12

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 12,
                        Generator = new Generator
                        {
                            Id = "07fbc33c-b39a-4c1b-823d-98af4e4ab606",
                            ValueType = GeneratorValueType.VARIABLES,

                            #region MSH.12.1 : Version ID (V2.1)

                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // Fixed version text 2.1, matching the version string that
                                    // selects this builder in CreateDefaultMessageGeneratorRules.
                                    Id = "fdc1c6c1-d09e-494f-82d2-d62127078b59", //random guid
                                    ValueContent = "2.1"
                                }
                            }

                            #endregion MSH.12.1 : Version ID (V2.1)
                        }
                    },

                    #endregion MSH.12

                    #endregion MSH

                    #region PID.3 : Patient Identifier List

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 3,
                        Generator = new Generator
                        {
                            Id = "442bf4cd-0d70-4004-bb6a-e5aa3693ab9c",
                            ValueType = GeneratorValueType.VARIABLES,

                            #region PID.3.1 : MRN

                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Ten-digit identifier for PID-3. As with the MSH entries
                                    // here, the field entry carries no Component.
                                    Id = "fab14183-20cf-4e0f-be5b-48e32dd1b3d5", //random guid
                                    AllowNull = false,
                                    LimitationMin = 10,
                                    LimitationMax = 10,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false
                                },
                            }

                            #endregion PID.3.1 : MRN
                        }
                    },

                    #endregion PID.3 : Patient Identifier List

                    #region PID.7

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 7,
                        Generator = new Generator
                        {
                            Id = "eb80c32b-8afb-4791-ad50-0af2bf3c13ba",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                #region PID.7.1 : Birth date (V2.1)

                                new DateTimeVariable
                                {
                                    // Birth date uses Year as DateModifier with bounds -65 and 0
                                    // from now, the same as v2.6. The difference is
                                    // DateInputFormat, which is the 8-character yyyyMMdd here
                                    // instead of the 14-character stamp.
                                    Id = "39521b92-03e5-4633-aa70-416333b9db02", //random guid
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Year,
                                    LimitationMin = -65,
                                    LimitationMax = 0,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMdd",
                                    DateOutputFormat = ""
                                }

                                #endregion PID.7.1 : Birth date (V2.1)
                            }
                        }
                    },

                    #endregion PID.7

                    #region PID.8

                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 8,
                        Generator = new Generator
                        {
                            Id = "e1bb00e0-83b1-4fed-863f-bfc7975e2195",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                #region PID.8.1 : Sex

                                new TableVariable
                                {
                                    // Table 0001 comes from the v2.1 reference library, so v2.1
                                    // rules draw the sex code from that version's table file, not
                                    // the v2.6 one.
                                    Id = "2d1ab8a0-cf7d-45c5-8e95-181096c1ab8a",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    LibraryFilePath = "HL7Reference/HL7 v2.1.cxp",
                                    TableId = "0001"
                                }

                                #endregion PID.8.1 : Sex
                            }
                        }
                    },

                    #endregion PID.8
                },

                #region Data Type Generators

                DataTypes = new List<IDataTypeGenerator>
                {
                    #region AD

                    new DataTypeGenerator
                    {
                        // AD is generated as one string with no Component set. Format {0}, {1} {2}
                        // {3} combines four Excel columns of Demographics2, so column values A, B,
                        // C and D, in list order, give A, B C D. v2.6 instead spreads columns 7 to
                        // 9 of another sheet across separate XAD components.
                        Enabled = true,
                        DataType = "AD",
                        Generator = new Generator
                        {
                            Id = "0838034c-b3e5-4322-b57e-629419feefb4",
                            Name = String.Empty,
                            Format = "{0}, {1} {2} {3}",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // First of four variables reading columns 6, 7, 8 and 9 of
                                    // Demographics2. Their order in this list decides which Format
                                    // placeholder each one fills.
                                    Id = "cda4de84-fa7b-44a9-b27c-eeb7058bb821", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 6
                                },
                                new ExcelFileVariable
                                {
                                    Id = "744908be-de07-4154-a77e-866fafbc414a", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 7
                                },
                                new ExcelFileVariable
                                {
                                    Id = "73a6c1cc-17f6-40e2-8fa0-b52a07a0dce6", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 8
                                },
                                new ExcelFileVariable
                                {
                                    Id = "d73daf90-4d81-46a8-b6bb-ddf82f2ff641", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 9
                                }
                            }
                        }
                    },

                    #endregion AD

                    #region CN

                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "CN",
                        Generator = new Generator
                        {
                            Id = "94b7b949-e64d-4a03-9992-1f75d8a6a904",
                            Name = String.Empty,
                            Format = "{0} {1} {2}",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                #region CN.1 : ID Number
                                new StringVariable
                                {
                                    // CN joins a four-digit ID number, a family name from column 2
                                    // and a given name from column 1 of Demographics3 through
                                    // Format {0} {1} {2}. The result is three parts separated by
                                    // single spaces, for example 0427 followed by the two names.
                                    Id = "f47e1563-f5a4-4cd2-8fb7-d2a6a184c8b2", //random guid
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false,
                                },
                                #endregion CN.1 : ID Number

                                #region CN.2 : Family Name
                                new ExcelFileVariable
                                {
                                    Id = "52df8fd4-be7d-419e-8139-720bf1075b26", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics3",
                                    ColumnId = 2
                                },
                                #endregion CN.2 : Family Name

                                #region CN.3 : Given Name
                                new ExcelFileVariable
                                {
                                    Id = "90f314d4-e288-4228-a38e-d46fe42be0a9", //random guid
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                    WorksheetName = "Demographics3",
                                    ColumnId = 1
                                },
                                #endregion CN.3 : Given Name
                            }
                        }
                    },

                    #endregion CN

                    #region PN

                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "PN",
                        Component = -1, //this datatype generator generates the whole datatype's values, not just the first component
                        Generator =
                            new Generator
                            {
                                Id = "bb78ff76-39cc-40e6-9772-95dee4219d68",
                                Name = String.Empty,
                                Format = "{0} {1}",
                                ValueType = GeneratorValueType.VARIABLES,
                                Variables = new List<Variable>
                                {
                                    #region PN.1: Family Name
                                    new ExcelFileVariable
                                    {
                                        // The family name comes from column 2, and in the next
                                        // variable the given name from column 1, both of
                                        // Demographics4, joined by Format {0} {1}. The same
                                        // worksheet and column 2 feed the v2.6 FN generator.
                                        Id = "8e93f3d5-f353-4108-bb0a-15cac97d87f0", //random guid
                                        LimitationMin = 0,
                                        LimitationMax = 0,
                                        AllowNull = false,
                                        IsSequence = false,
                                        IsSequenceRecycling = false,
                                        FilePath = @"C:\ProgramData\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                        WorksheetName = "Demographics4",
                                        ColumnId = 2
                                    },
                                    #endregion PN.1: Family Name

                                    #region PN.2: Given Name
                                    new ExcelFileVariable
                                    {
                                        Id = "8c07bcdb-6808-4b47-8f58-7226f4df494e", //random guid
                                        LimitationMin = 0,
                                        LimitationMax = 0,
                                        AllowNull = false,
                                        IsSequence = false,
                                        IsSequenceRecycling = false,
                                        FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                        WorksheetName = "Demographics4",
                                        ColumnId = 1
                                    },
                                    #endregion PN.2: Given Name
                                }
                            }
                    },

                    #endregion PN

                    #region TN

                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "TN",
                        Generator = new Generator
                        {
                            Id = "2576e42f-a231-4c59-a89c-a02fae5172b0",
                            Name = String.Empty,
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.VARIABLES,
                            Variables = new List<Variable>
                            {
                                #region TN.1 : Area Code
                                new StaticVariable
                                {
                                    // TN joins the static area code 555 with a four-digit local
                                    // number through Format {0}{1}, so a draw of 0427 yields
                                    // 5550427. v2.6 produces the same shape for XTN component 7.
                                    Id = "578ab8eb-8416-4503-acb6-ff2d9c216fac", //random guid
                                    ValueContent = "555"
                                },
                                #endregion TN.1 : Area Code

                                #region TN.2 : Local Number
                                new StringVariable
                                {
                                    Id = "9aed186c-4269-4bd6-bbb4-afd86d17a0f7", //random guid
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false,
                                }
                                #endregion TN.2 : Local Number
                            }
                        }
                    },

                    #endregion TN
                }

                #endregion Data Type Generators
            };
            // Returns the graph built above, which is not shared with any other call.
            return rules;
        }

        #endregion V21

        #region V27

        /// <summary>
        /// Default rules of HL7 v2.7: the fields and data types generated are those of v2.6.
        /// </summary>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV27()
        {
            // Because of this delegation, any edit to the v2.6 builder also changes 2.7 results,
            // including the fixed MSH-12 text 2.6.
            return CreateDefaultMessageGeneratorRulesV26();
        }

        #endregion V27

        #endregion Public Methods

        #region IXmlSerializable

        /// <summary>
        /// IXmlSerializable implementations return null here; XmlSerializer then relies on ReadXml
        /// and WriteXml alone to shape the XML.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Parsing is left entirely to MessageGeneratorRulesReaderUtil, which returns a separate
        /// rules object. Only that object's two lists are taken over by this instance.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            MessageGeneratorRules copy = MessageGeneratorRulesReaderUtil.ReadMessageGeneratorRules(reader);
            // A null result leaves the current lists as they were; for an instance just built by
            // XmlSerializer, that means the two empty lists from the constructor.
            if (copy != null)
            {
                // The lists are adopted by reference and replace, rather than merge with, anything
                // already held in Fields.
                Fields = copy.Fields;
                // DataTypes is replaced the same way, so after a successful read both lists come
                // from the same parsed object.
                DataTypes = copy.DataTypes;
            }
        }

        /// <summary>
        /// XmlSerializer has already opened the wrapper element when this runs, and this method
        /// writes only attributes and child elements inside it. The order matters: XmlWriter
        /// accepts attributes only before any child content is written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Writes the settings format version 3.6, which is unrelated to the HL7 version
            // strings handled by CreateDefaultMessageGeneratorRules.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            // Fields has a public setter and can be set to null. A null list is skipped and writes
            // nothing, the same as an empty one.
            if (Fields != null)
            {
                foreach (IFieldGenerator field in Fields)
                {
                    // Each generator gets its own FieldGenerator element, and field.WriteXml fills
                    // in only its inside. Two entries therefore produce two sibling FieldGenerator
                    // elements in list order.
                    writer.WriteStartElement(XML_ELEMENT_FIELD_GENERATOR);
                    field.WriteXml(writer);
                    // Closing the element here keeps each generator's content separate from the
                    // next one's.
                    writer.WriteEndElement();
                }
            }
            // Data type generators are written only after every field generator, and the same null
            // rule applies to this list.
            if (DataTypes != null)
            {
                foreach (IDataTypeGenerator dataType in DataTypes)
                {
                    // Same wrapping pattern as for fields, now with DataTypeGenerator elements;
                    // each data type generator writes its own content inside.
                    writer.WriteStartElement(XML_ELEMENT_DATA_TYPE_GENERATOR);
                    dataType.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion IXmlSerializable
    }
}

/*
 * Builds the default HL7 v2.6 generation rules as one newly allocated MessageGeneratorRules object
 * graph. CreateDefaultMessageGeneratorRules reaches it for "2.6", for "2.7" by way of
 * CreateDefaultMessageGeneratorRulesV27, and for any version string its switch does not list.
 * Fields holds FieldGenerator entries keyed by segment, field and, for some, component, and
 * DataTypes holds DataTypeGenerator entries keyed by data type and component. Each entry wraps a
 * Generator whose Variables produce the value, mixing date, random-string, static, table and
 * Excel-workbook variables. The method keeps no reference to what it returns, so callers may edit
 * the result without affecting later calls.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public partial class MessageGeneratorRules : IMessageGeneratorRules, IXmlSerializable
    {
        /// <summary>
        /// Create a device default message generator rules associated to Excel sample file paths on the current machine
        /// </summary>            
        /// <returns>An Excel message generator.</returns>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV26()
        {
            // The object initializer runs after the parameterless constructor, so the empty lists
            // that constructor creates are replaced by these populated lists, not appended to.
            // Every generator in this builder uses GeneratorValueType.String, where the v2.1
            // builder uses GeneratorValueType.VARIABLES. Several field entries here also set an
            // explicit Component that the v2.1 field entries leave unset.
            MessageGeneratorRules defaultMessageGeneratorRulesV26 = new MessageGeneratorRules
            {
                Fields = new List<IFieldGenerator>
                {
                    #region MSH
                    new FieldGenerator
                    {
                        // MSH-7, the message date/time field in HL7 v2. No Component is set here,
                        // unlike the MSH-11 and MSH-12 entries below. The Generator Id string is
                        // the same one the v2.1 MSH-7 entry carries, while the variable Id beneath
                        // it differs.
                        Enabled = true,
                        Segment = "MSH",
                        Field = 7,
                        Generator = new Generator
                        {
                            Id = "0b94b508-fca7-4a5f-af1e-bab0904defab",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Anchored on DateReferenceBase.Now with Hour as DateModifier
                                    // and bounds 1 and 24, the same settings as the v2.1 entry.
                                    // Both formats are yyyyMMddHHmmss: a four-digit year followed
                                    // by two digits each for month, day, hour, minute and second,
                                    // 14 characters in all. IsSequence is false, and the increment
                                    // unit is Millisecond where v2.1 uses Year.
                                    Id = "ded08b2a-67a2-4b94-922c-856af9e4ab32",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    LimitationMin = 1,
                                    LimitationMax = 24,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled=true,
                        Segment="MSH",
                        Field=10,
                        Generator = new Generator
                        {
                            Id = "90c8044b-76e8-438f-b5fd-2b7623c0278e",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Only IncludeDigit is true and both length bounds are 10, so
                                    // the control ID is configured as a ten-character, digits-only
                                    // string. The same settings reappear below for PID-3 and in
                                    // the v2.1 defaults.
                                    Id="e740d504-d86d-4c47-ba08-aeb86af1eae6",
                                    AllowNull=false,
                                    LimitationMin=10,
                                    LimitationMax=10,
                                    IncludeLowercaseLetter=false,
                                    IncludeUppercaseLetter=false,
                                    IncludeDigit=true,
                                    IncludeSpecialCharacter=false
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 11,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "1f25ecc0-a3a8-4d69-986c-883809e0b85f",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // A StaticVariable carries a fixed ValueContent, so every
                                    // generated message gets the same processing ID text.
                                    // Component 1 above targets the first component of MSH-11,
                                    // whereas the v2.1 entry sets no Component.
                                    Id="9b6f0f9b-321b-4ff9-89d7-6a38923673cd",
                                    ValueContent="D"
                                }
                            }
                        }
                    },
                    new FieldGenerator {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 12,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "9817dc4d-9baa-4618-a5cf-9509fd7a279f",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // Fixed version text 2.6 for MSH-12 component 1.
                                    // CreateDefaultMessageGeneratorRulesV27 returns this method's
                                    // output unchanged, so rules requested for 2.7 also stamp 2.6
                                    // here unless a caller edits this variable.
                                    Id = "68ddfc26-8979-420b-b075-e886f216d851",
                                    ValueContent = "2.6"
                                }
                            }
                        }
                    },
                    #endregion MSH
                    #region PID
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 3,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "6949b53a-3705-4a95-b484-233e91329b0f",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // PID-3 component 1, the patient identifier, uses the same
                                    // ten-digit settings as MSH-10. It has its own Generator and
                                    // variable Ids, so the two values are configured independently
                                    // of each other.
                                    Id = "2f858e27-ac85-4ba7-9743-fd1f16eb8a3e",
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
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 7,
                        Generator = new Generator
                        {
                            Id = "a8e33434-938c-4d4f-85b6-e87fd7b38c86",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // PID-7, the date of birth in HL7 v2. It uses the same
                                    // reference base and formats as MSH-7, but with Year as
                                    // DateModifier and bounds -65 and 0, the pairing the v2.1
                                    // birth-date entry also uses. Unlike v2.1, whose input format
                                    // is the 8-character yyyyMMdd, both formats here carry the
                                    // time of day.
                                    Id = "cbc2545a-5178-4eb9-a294-0e0495878040",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    LimitationMin = -65,
                                    LimitationMax = 0,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 8,
                        Generator = new Generator
                        {
                            Id = "86b11559-5213-4e00-a7c5-a0942d1a1992",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new TableVariable
                                {
                                    // Values come from table 0001, administrative sex in HL7,
                                    // inside the v2.6 reference library file. The v2.1 builder
                                    // points at the v2.1 file with the same table Id.
                                    // LibraryFilePath is a relative path, unlike the Excel
                                    // FilePath strings below, and both limits are 0.
                                    Id = "faaea9dc-9629-4331-b18c-a16f7fed5c0d",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    LibraryFilePath = "HL7Reference/HL7 v2.6.cxp",
                                    TableId = "0001"
                                }
                            }
                        }
                    }
                    #endregion PID
                },
                DataTypes = new List<IDataTypeGenerator>
                {
                    #region FN
                    new DataTypeGenerator
                    {
                        // From here on, entries are keyed by HL7 data type and component instead
                        // of segment and field. Name and Format are empty strings on each of these
                        // generators except XTN, which needs a Format to join its two variables.
                        Enabled = true,
                        DataType = "FN",
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "83efbd25-e325-4496-b96d-33cf8e855ae7",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // FN component 1 reads column 2 of worksheet Demographics4 in
                                    // the PatientProfile.xlsx sample, the same worksheet and
                                    // column the v2.1 PN generator uses for its family name.
                                    // FilePath keeps the %AllUsersProfile% token as literal text,
                                    // and nothing in this file expands it.
                                    Id = "db0d1ace-83aa-4b56-9212-b75b19a6afcd",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics4",
                                    ColumnId = 2
                                }
                            }
                        }
                    },
                    #endregion FN
                    #region SAD
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "SAD",
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "b4fca5ba-e1d5-4f6a-ab04-5fb0c2cb6f2d",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // SAD component 1 reads column 6 of worksheet Demographics8 in
                                    // the same workbook. Column 6 is also the first of the four
                                    // columns the v2.1 AD generator joins, though that one reads
                                    // Demographics2.
                                    Id = "2de1770a-e0ab-41de-ba95-e4cd1ee2461c",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics8",
                                    ColumnId = 6
                                }
                            }
                        }
                    },
                    #endregion SAD
                    #region XAD
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XAD",
                        Component = 3,
                        Generator = new Generator
                        {
                            Id = "920fef3b-ada3-406d-af49-9feed0c504be",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XAD is split over three entries, each reading one column of
                                    // Demographics9: component 3 takes column 7, component 4 takes
                                    // column 8, and component 5 takes column 9. These are the same
                                    // column numbers, 7 to 9, that v2.1 folds into a single AD
                                    // string, here kept as separate components.
                                    Id = "a0629b77-5654-4b46-9307-eb4fa160a846",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics9",
                                    ColumnId = 7
                                }
                            }
                        }
                    },
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XAD",
                        Component = 4,
                        Generator = new Generator
                        {
                            Id = "004305e2-3f21-4ca5-9c6c-99ee9cfe07ce",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Component 4, column 8 of Demographics9. If the worksheet's
                                    // column layout changes, these three entries must be shifted
                                    // together so each component keeps reading the matching
                                    // column.
                                    Id = "deb7154e-f5be-46dc-832d-854b9d13792f",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics9",
                                    ColumnId = 8
                                }
                            }
                        }
                    },
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XAD",
                        Component = 5,
                        Generator = new Generator
                        {
                            Id = "8747089f-0d34-4d98-a490-ac007e86d64b",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Component 5, column 9, the last XAD entry. The shown list
                                    // sets no defaults for XAD components 1, 2 or any beyond 5.
                                    Id = "17a04ef8-1d95-4358-a58e-c57ee83b49ee",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics9",
                                    ColumnId = 9
                                }
                            }
                        }
                    },
                    #endregion XAD
                    #region XCN
                    new DataTypeGenerator
                    {
                        Enabled= true,
                        DataType= "XCN",
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "cd10cdd8-943c-4295-a46f-dc27cd9b8bda",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // XCN component 1 is a four-character, digits-only string, the
                                    // same settings v2.1 uses for the CN ID number. Here AllowNull
                                    // is listed last, but it is still false.
                                    Id="3c59a985-0e68-488b-a112-fa3b8e0a38b8",
                                    LimitationMin=4,
                                    LimitationMax=4,
                                    IncludeLowercaseLetter=false,
                                    IncludeUppercaseLetter=false,
                                    IncludeDigit=true,
                                    IncludeSpecialCharacter=false,
                                    AllowNull=false
                                }
                            }
                        }
                    },
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XCN",
                        Component = 3,
                        Generator = new Generator
                        {
                            Id = "2ea76a9f-2182-4d3f-a099-2c040d1bc5a4",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XCN component 3 reads column 1 of Demographics10. The v2.1
                                    // CN generator takes its given name from column 1 as well, but
                                    // from Demographics3.
                                    Id = "86acd404-589d-4285-b7cb-da82bf46ea51",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics10",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    #endregion XCN
                    #region XPN
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XPN",
                        Component = 2,
                        Generator = new Generator
                        {
                            Id = "04ee0fd9-4345-44a2-9558-c52685634940",
                            Name = string.Empty,
                            Format = string.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XPN component 2 reads column 1 of Demographics1, the column
                                    // that the v2.1 entries label Given Name on their own
                                    // worksheets.
                                    Id = "dc46cd35-022e-47e4-9e43-c9bc8a35dd05",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    #endregion XPN
                    #region XTN
                    new DataTypeGenerator
                    {
                        Enabled = true,
                        DataType = "XTN",
                        Component = 7,
                        Generator = new Generator
                        {
                            Id = "1adbb382-dec2-4ff8-b7ad-27567bdbe0d1",
                            Name = string.Empty,
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // Format {0}{1} has one placeholder per variable. Taken in
                                    // list order, {0} is the static 555 and {1} is a four-digit
                                    // random string, so a draw of 0427 yields 5550427 with no
                                    // separator. Swapping the two variables would put the random
                                    // digits first.
                                    Id = "b65a0fac-affe-460c-b18d-ec22ccc8ccb7",
                                    ValueContent = "555"
                                },
                                new StringVariable
                                {
                                    Id = "efc09ff1-1b17-49c8-aff1-7df76c6f71f0",
                                    LimitationMin=4,
                                    LimitationMax=4,
                                    IncludeLowercaseLetter=false,
                                    IncludeUppercaseLetter=false,
                                    IncludeDigit=true,
                                    IncludeSpecialCharacter=false,
                                    AllowNull=false
                                }
                            }
                        }
                    }
                    #endregion XTN
                }
            };

            // Returns the populated graph. Each call builds new lists, generators and variables,
            // so two callers never share mutable rules.
            return defaultMessageGeneratorRulesV26;
        }
    }
}

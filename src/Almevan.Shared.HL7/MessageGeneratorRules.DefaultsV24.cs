/*
 * Builds the built-in generator rule set for HL7 version 2.4 messages, in the same shape as
 * CreateDefaultMessageGeneratorRulesV231. The Fields list targets fixed segment, field and
 * component positions. The DataTypes list targets components of named data types wherever those
 * types appear. Each rule's Generator draws on Variables for fixed text, digit strings, dates, a
 * code table from a reference library file, or a column of an Excel workbook. Every generator here
 * uses GeneratorValueType.Variable, and each call returns a new object with new lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Almevan.Shared.HL7;

namespace Almevan.Shared.HL7
{
    public partial class MessageGeneratorRules : IMessageGeneratorRules, IXmlSerializable
    {
        /// <summary>
        /// A private static factory that takes no input and only builds objects in memory. Files
        /// named in the rules are not opened here.
        /// </summary>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV24()
        {

            // Fields is filled inside the object initializer, and DataTypes is assigned afterwards
            // on the same instance. Both lists are in place before the object is returned, so the
            // split between the two steps has no effect on the result.
            var rules = new MessageGeneratorRules
            {
                Fields = new List<IFieldGenerator>
                {
                    new FieldGenerator
                    {
                        // Targets MSH-7 component 1, the message date/time.
                        Enabled = true,
                        Segment = "MSH",
                        Field = 7,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "0b94b508-fca7-4a5f-af1e-bab0904defab",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Here DateModifier is Hour and the sequence increment
                                    // modifier is Day, while the bounds stay at 1.0 and 24.0 with
                                    // the reference base Now. Both sequence flags are false. The
                                    // output pattern yyyyMMddHHmmsszz00 is a .NET custom date
                                    // format: zz prints the signed offset hours, such as +02, and
                                    // 00 is literal, giving +0200 at the end.
                                    Id = "7106c928-0135-49c9-9375-acaafa7f3018",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1.0,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    LimitationMin = 1.0,
                                    LimitationMax = 24.0,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmsszz00"
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 10,
                        Generator = new Generator
                        {
                            Id = "e66b0c38-de1b-40c3-b795-c28b3f05cea1",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Targets MSH-10, the message control ID, with no Component
                                    // set. The minimum and maximum are both 10.0 and only digits
                                    // are allowed, so the result is always 10 digits long.
                                    Id = "e9b48028-b90d-4d00-9cdc-9c259983bdde",
                                    AllowNull = false,
                                    LimitationMin = 10.0,
                                    LimitationMax = 10.0,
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
                        Segment = "MSH",
                        Field = 11,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "a8d37765-c6ee-4947-9d99-bdee945dc871",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // Targets MSH-11, the processing ID. It is set to the fixed D,
                                    // the HL7 code for debugging.
                                    Id = "6db2bcd1-f316-474e-87bd-e3bf32f57729",
                                    ValueContent = "D"
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "MSH",
                        Field = 12,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "07fbc33c-b39a-4c1b-823d-98af4e4ab606",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // Targets MSH-12, the version ID, with the fixed text 2.4. It
                                    // matches the HL7 v2.4.cxp library that PID-8 reads its table
                                    // from.
                                    Id = "fdc1c6c1-d09e-494f-82d2-d62127078b59",
                                    ValueContent = "2.4"
                                }
                            }
                        }
                    },
                    new FieldGenerator
                    {
                        Enabled = true,
                        Segment = "PID",
                        Field = 3,
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "442bf4cd-0d70-4004-bb6a-e5aa3693ab9c",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Targets PID-3 component 1, the patient identifier. It uses a
                                    // 10-digit, digits-only string, in its own Variable object
                                    // apart from the MSH-10 rule.
                                    Id = "fab14183-20cf-4e0f-be5b-48e32dd1b3d5",
                                    AllowNull = false,
                                    LimitationMin = 10.0,
                                    LimitationMax = 10.0,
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
                        Component = 1,
                        Generator = new Generator
                        {
                            Id = "eb80c32b-8afb-4791-ad50-0af2bf3c13ba",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Targets PID-7, the date of birth. The bounds are -65.0 to
                                    // 0.0 with DateModifier Year and the reference base Now. Input
                                    // is parsed as yyyyMMdd.
                                    Id = "39521b92-03e5-4633-aa70-416333b9db02",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1.0,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    LimitationMin = -65.0,
                                    LimitationMax = 0.0,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    DateInputFormat = "yyyyMMdd",
                                    DateOutputFormat = string.Empty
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
                            Id = "e1bb00e0-83b1-4fed-863f-bfc7975e2195",
                            ValueType = GeneratorValueType.Variable,
                            Variables = new List<Variable>
                            {
                                new TableVariable
                                {
                                    // Targets PID-8, administrative sex, with no Component set.
                                    // Codes come from table 0001 of the relative library path
                                    // HL7Reference/HL7 v2.4.cxp. Both limitation bounds are 0.0.
                                    Id = "2d1ab8a0-cf7d-45c5-8e95-181096c1ab8a",
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    LimitationMin = 0.0,
                                    LimitationMax = 0.0,
                                    LibraryFilePath = @"HL7Reference/HL7 v2.4.cxp",
                                    TableId = "0001"
                                }
                            }
                        }
                    }
                }
            };

            // The data type rules differ in shape from the Fields list. There is an SAD rule and
            // no XAD component 1 rule. In HL7 2.4 the first XAD component is itself of type SAD,
            // so the street value reaches addresses through the SAD entry. Removing the SAD rule
            // would leave that part without a rule here.
            rules.DataTypes = new List<IDataTypeGenerator>
            {
                new DataTypeGenerator
                {
                    // Targets FN component 1, the surname.
                    Enabled = true,
                    DataType = "FN",
                    Component = 1,
                    Generator = new Generator
                    {
                        Id = "ccb60448-bafb-4a7e-933a-84f771c985b0",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Reads column 2 of worksheet Demographics4 in the PatientProfile
                                // workbook. The path begins with the %AllUsersProfile% token,
                                // which must be expanded before it names a real folder.
                                Id = "484e17cf-fdbb-4c00-876c-929e3ab8bd3a",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics4",
                                ColumnId = 2
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "SAD",
                    Component = 1,
                    Generator = new Generator
                    {
                        Id = "c8028d2b-9d14-44b9-bf8b-8e3e4386c243",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets SAD component 1, the street or mailing address. It reads
                                // column 6 of worksheet Demographics8, while the other XAD parts
                                // below read columns 7 to 9 of Demographics9.
                                Id = "f18b6e69-a292-4ba7-8172-1cf692761334",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics8",
                                ColumnId = 6
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "TN",
                    Component = -1,
                    Generator = new Generator
                    {
                        Id = "b3c8ee86-3f2e-4253-9a8b-e9a8a15f3051",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new StaticVariable
                            {
                                // Component is -1 here, whereas every other entry uses a positive
                                // component number. The Format {0}{1} joins the fixed 555 with a
                                // 4-digit string drawn from digits only. Taking the variables in
                                // list order, 555 and 0381 give 5550381. The static Variable
                                // reuses the Id of the TN static variable in
                                // CreateDefaultMessageGeneratorRulesV231.
                                Id = "f26ffb36-d2e8-495c-a342-8f23117083d0",
                                ValueContent = @"555"
                            },
                            new StringVariable
                            {
                                Id = "476d0487-64c4-470e-8bbd-85ce45c1e9c2",
                                LimitationMin = 4.0,
                                LimitationMax = 4.0,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "XAD",
                    Component = 3,
                    Generator = new Generator
                    {
                        Id = "b0c8f2d5-47fd-4bcf-8539-18bdb2aa4431",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets XAD component 3, the city. It reads column 7 of
                                // worksheet Demographics9, and its Variable Id is the same string
                                // as the XAD component 3 variable in the 2.3.1 rules.
                                Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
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
                        Id = "e3cfad72-8736-4ac9-9c58-0031315fd6eb",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets XAD component 4, the state or province. It reads column
                                // 8 of worksheet Demographics9.
                                Id = "374858fc-4bc1-472a-933a-11a5868ed534",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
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
                        Id = "6a315f23-dcf1-4284-a917-3ae623675ef2",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets XAD component 5, the postal code. It reads column 9 of
                                // worksheet Demographics9.
                                Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics9",
                                ColumnId = 9
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "XCN",
                    Component = 1,
                    Generator = new Generator
                    {
                        Id = "9b4d70fa-ed2b-4578-87bb-1a4cd54af64e",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new StringVariable
                            {
                                // Targets XCN component 1, the ID number. Both bounds are 4.0 and
                                // only digits are allowed, giving a value such as 7310.
                                Id = "0b467b8e-7ed6-4259-9349-ca4e69d4dac5",
                                LimitationMin = 4.0,
                                LimitationMax = 4.0,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false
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
                        Id = "481260c7-514a-4f11-a2ce-1a828e1182b7",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets XCN component 3, the given name. It reads column 1 of
                                // worksheet Demographics10.
                                Id = "00c5ad04-ab1e-41cd-ba2e-563362b2ab94",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics10",
                                ColumnId = 1
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "XPN",
                    Component = 2,
                    Generator = new Generator
                    {
                        Id = "77230d60-a4f3-471e-ad20-f84207e1ee75",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Targets XPN component 2, the given name. It reads column 1 of
                                // worksheet Demographics1, and its Variable Id matches the XPN
                                // variable in the 2.3.1 rules.
                                Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
                                LimitationMin = 0.0,
                                LimitationMax = 0.0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 1
                            }
                        }
                    }
                },
                new DataTypeGenerator
                {
                    Enabled = true,
                    DataType = "XTN",
                    Component = 7,
                    Generator = new Generator
                    {
                        Id = "919ba29d-cf92-4961-a856-d5fe97f9d13a",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Variable,
                        Variables = new List<Variable>
                        {
                            new StaticVariable
                            {
                                // Targets XTN component 7, the phone number. The fixed 555 fills
                                // {0} and a 4-digit string fills {1}, giving a 7-character result
                                // such as 5552468.
                                Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f",
                                ValueContent = @"555"
                            },
                            new StringVariable
                            {
                                Id = "9b9ee430-79d4-446e-8947-df1f4636d522",
                                LimitationMin = 4.0,
                                LimitationMax = 4.0,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false
                            }
                        }
                    }
                }
            };

            // Returns the object holding both lists. No path, worksheet, column or table in it is
            // checked before it is handed back.
            return rules;
        }
    }
}

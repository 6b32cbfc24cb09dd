/*
 * Builds the default message generator rules for HL7 version 2.3.1. The rules come in two lists:
 * one targets specific segment fields, and the other targets data types by name and component.
 * Each rule pairs a position with a Generator whose variables produce the value. Every rule is
 * enabled and uses the Random value type, and draws its values from fixed text, random digit
 * strings, date offsets from the current time, a code table of the 2.3.1 reference library, or
 * columns of a sample spreadsheet. The factory keeps no state and builds a new object graph on
 * each call, and because every id is a literal, repeated calls give rules with the same generator
 * and variable ids.
 */
namespace Almevan.Shared.HL7
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;

    public partial class MessageGeneratorRules : IMessageGeneratorRules, System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Create default message generator rules. (Version 2.3.1)
        /// </summary>
        /// <returns>
        /// Return MessageGeneratorRules instance.
        /// </returns>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV231()
        {
            // Starts from a parameterless instance and fills only the Fields and DataTypes lists
            // below; every other member keeps whatever the constructor gives it.
            var messageGeneratorRules = new MessageGeneratorRules();

            #region Fields

            // Seven field rules, four on the MSH header and three on PID, each locating its target
            // by segment name, field number and, where set, component number; the MSH-10 and PID-8
            // rules set no Component, so they keep the FieldGenerator default for it.
            messageGeneratorRules.Fields = new List<IFieldGenerator>
            {
                new FieldGenerator
                {
                    // MSH-7 component 1 is the message date and time in HL7. Its one
                    // DateTimeVariable starts from the current time (DateReferenceBase Now) and
                    // moves it by 1 to 24 units of DateModifier Hour. A generated header is
                    // therefore stamped between one hour and one day after the moment of
                    // generation; a draw of 3 gives a time three hours ahead.
                    Enabled = true,
                    Segment = "MSH",
                    Field = 7,
                    Component = 1,                                        
                    Generator = new Generator
                    {
                        Id = "0b94b508-fca7-4a5f-af1e-bab0904defab",
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable
                            {
                                // The output pattern yyyyMMddHHmmsszz00 writes fourteen digits of
                                // date and time, then the signed UTC offset in whole hours from
                                // zz, then a literal 00. For an offset of two hours ahead the tail
                                // is +0200, and the minutes of the offset are always written as 00
                                // whatever the real offset is.
                                Id = "7106c928-0135-49c9-9375-acaafa7f3018",
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Hour,
                                LimitationMin = 1,
                                LimitationMax = 24,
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
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new StringVariable
                            {
                                // MSH-10, the message control ID in HL7, gets exactly ten
                                // characters because LimitationMin and LimitationMax are both 10.
                                // Digits are the only character class switched on, so a value
                                // looks like 4071925836.
                                Id = "e9b48028-b90d-4d00-9cdc-9c259983bdde",
                                AllowNull = false,
                                LimitationMin = 10,
                                LimitationMax = 10,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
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
                         ValueType = GeneratorValueType.Random,
                         Variables = new List<Variable>
                         {
                             new StaticVariable
                             {
                                 // MSH-11 component 1, the processing ID, is always the fixed text
                                 // D, taken from a StaticVariable that carries no limits or null
                                 // option.
                                 Id = "6db2bcd1-f316-474e-87bd-e3bf32f57729",
                                 ValueContent = "D",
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
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new StaticVariable
                            {
                                // MSH-12 component 1 holds the version ID. The static 2.3.1
                                // matches the version this factory is built for, so it has to
                                // change together with the table library path further down if
                                // these rules are adapted to another version.
                                Id = "fdc1c6c1-d09e-494f-82d2-d62127078b59",
                                ValueContent = "2.3.1",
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
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new StringVariable
                            {
                                // PID-3 component 1, the patient identifier, uses the same
                                // ten-digit, digits-only settings as MSH-10, but with its own
                                // generator and variable ids.
                                Id = "fab14183-20cf-4e0f-be5b-48e32dd1b3d5",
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
                    Component = 1,                    
                    Generator = new Generator
                    {
                        Id = "eb80c32b-8afb-4791-ad50-0af2bf3c13ba",
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable
                            {
                                // PID-7, the date of birth, offsets the current time by -65 to 0
                                // in units of DateModifier Year. A generated birth date therefore
                                // lies up to 65 years in the past and never in the future; a draw
                                // of -30 gives a date thirty years before now. DateInputFormat
                                // yyyyMMdd is the date-only pattern set on this variable.
                                Id = "39521b92-03e5-4633-aa70-416333b9db02",
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Hour,
                                LimitationMin = -65,
                                LimitationMax = 0,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                DateInputFormat = "yyyyMMdd",
                                DateOutputFormat = ""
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
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new TableVariable
                            {
                                // PID-8 draws a code from table 0001 of the 2.3.1 reference
                                // library named by the relative LibraryFilePath; in HL7 that table
                                // lists administrative sex values. LimitationMin and LimitationMax
                                // are both 0 here, as on the spreadsheet variables below.
                                Id = "2d1ab8a0-cf7d-45c5-8e95-181096c1ab8a",
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                LimitationMin = 0,
                                LimitationMax = 0,
                                LibraryFilePath = @"HL7Reference/HL7 v2.3.1.cxp",
                                TableId = "0001"
                            }
                        }
                    }
                }
            };

            #endregion

            #region DataTypes

            // Ten data type rules, matched by HL7 data type name and component rather than by
            // segment and field. Several entries share a data type, as the four XAD and two XCN
            // rules do, each covering a different component. Unlike the field rules, these
            // generators also set Name to an empty string.
            messageGeneratorRules.DataTypes = new List<IDataTypeGenerator>() 
            {
                new DataTypeGenerator
                {
                    // FN component 1 is the family name in HL7. Its value comes from column 2 of
                    // the Demographics4 sheet of a sample workbook.
                    Enabled = true,
                    DataType = "FN",
                    Component = 1,                    
                    Generator = new Generator
                    {
                        Id = "c900c408-a1e5-4880-bb20-713b94e508e4",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // The workbook path begins with the %AllUsersProfile% environment
                                // variable reference, so where the file is looked for depends on
                                // the machine's all-users profile folder. WorksheetName and
                                // ColumnId together select the column that supplies values.
                                Id = "237c62cf-c67c-45d7-9566-7f56b635cdb2",
                                LimitationMin = 0,
                                LimitationMax = 0,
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
                    DataType = "TN",                    
                    Generator = new Generator
                    {
                        Id = "dc9e956f-713b-4f3f-9537-96c414858cd5",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new StaticVariable
                            {
                                // TN sets no Component and joins its two variables through Format
                                // {0}{1}. If the placeholders take the variables in list order,
                                // the fixed 555 is followed by exactly four random digits, giving
                                // a seven-character value such as 5550142.
                                Id = "f26ffb36-d2e8-495c-a342-8f23117083d0",
                                ValueContent = "555",
                            },
                            new StringVariable
                            {
                                Id = "836938c6-8166-4de5-9642-3bcf82414ce3",
                                LimitationMin = 4,
                                LimitationMax = 4,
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
                    Component = 1,                    
                    Generator = new Generator
                    {
                        Id = "e92bbac4-5dbf-4dd5-aa2e-c8c70c6a25c5",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                           
                            new ExcelFileVariable
                            {
                                // XAD components 1, 3, 4 and 5 (in HL7 the street address, city,
                                // state or province, and postal code) read columns 6, 7, 8 and 9
                                // of the Demographics8 sheet. Each component names its own column,
                                // so editing one ColumnId moves only that component.
                                Id = "5537a3de-c8f9-4fc3-b312-77d8947e734b",
                                LimitationMin = 0,
                                LimitationMax = 0,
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
                    DataType = "XAD",
                    Component = 3,                    
                    Generator = new Generator
                    {
                        Id = "c57f6484-1e32-4b24-926e-360052ec4b09",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new ExcelFileVariable
                            {
                                // Component 3, the city, reads column 7 of the same Demographics8
                                // sheet that the street address rule uses.
                                Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics8",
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
                        Id = "c18e0606-2fdf-40ff-899f-2d7045c3b83c",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable
                            {
                                // Component 4, the state or province, reads column 8 of
                                // Demographics8.
                                Id = "a1916473-1dcc-4134-a647-1415afffd80e",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics8",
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
                        Id = "0591f74e-d78e-4f38-8297-f6b7678f2532",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new ExcelFileVariable
                            {
                                // Component 5, the postal code, reads column 9, the last of the
                                // four Demographics8 columns used by the address rules.
                                Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics8",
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
                        Id = "79230ac2-c7a7-4170-b098-38b71876cd9e",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {
                            new StringVariable
                            {
                                // XCN component 1, the ID number in HL7, is exactly four random
                                // digits. These are the same string settings as the digit suffix
                                // of the phone rules.
                                Id = "fa412f93-9a69-4054-b732-08de6bda3cfc",
                                LimitationMin = 4,
                                LimitationMax = 4,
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
                        Id = "a63acff5-7b4d-45cf-a62e-9a272d950acf",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new ExcelFileVariable
                            {
                                // XCN component 3, the given name, comes from column 1 of the
                                // Demographics9 sheet.
                                Id = "de5dfdfe-b4c2-4d7e-8487-5fa3a7dbaa4c",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics9",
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
                        Id = "cbb01db8-1eb3-4d50-b34d-dacb364f6e0d",
                        Name = string.Empty,
                        Format = string.Empty,                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new ExcelFileVariable
                            {
                                // XPN component 2 is also a given name in HL7 and also reads
                                // column 1, but of Demographics10. XPN and XCN names therefore
                                // come from different sheets, and changing one sheet leaves the
                                // other rule untouched.
                                Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
                                LimitationMin = 0,
                                LimitationMax = 0,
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
                    DataType = "XTN",
                    Component = 7,                    
                    Generator = new Generator
                    {
                        Id = "741cf08d-6351-4aaa-be94-e02dd8cff7c1",
                        Name = string.Empty,
                        Format = @"{0}{1}",                        
                        ValueType = GeneratorValueType.Random,
                        Variables = new List<Variable>
                        {                            
                            new StaticVariable
                            {
                                // XTN component 7, the phone number in version 2.3.1, is built
                                // exactly like the TN rule: the fixed 555 followed by a four-digit
                                // random string through Format {0}{1}. The generator and variable
                                // ids differ from those of TN.
                                Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f",
                                ValueContent = "555",
                            },
                            new StringVariable
                            {
                                Id = "61936a00-8eda-4c31-b37e-b532cf0836c5",
                                LimitationMin = 4,
                                LimitationMax = 4,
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

            #endregion

            // Returns the freshly built instance. Nothing is cached, so edits a caller makes to it
            // do not reach later calls.
            return messageGeneratorRules;
        }
    }
}

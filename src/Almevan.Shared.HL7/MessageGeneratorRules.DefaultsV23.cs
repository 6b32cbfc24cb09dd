/*
 * Builds the built-in default rule set for generating HL7 v2.3 test messages. One private static
 * factory creates a new MessageGeneratorRules, fills its Fields list with generators aimed at
 * exact segment, field and component positions, then fills its DataTypes list with generators
 * aimed at HL7 data types and their components, and returns the object. Each generator wraps one
 * or more variables that produce values: static text, random digit strings, dates set relative to
 * now, HL7 table lookups, or columns read from a spreadsheet worksheet. Nothing is cached, so
 * every call yields fresh lists that the caller can change without touching any other result.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Message generator rules.
    /// </summary>
    public partial class MessageGeneratorRules : IMessageGeneratorRules, System.Xml.Serialization.IXmlSerializable
    {
        #region Private methods

        /// <summary>
        /// Creates the default message generator rules v2.3.
        /// </summary>
        /// <returns>MessageGeneratorRules.</returns>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV23()
        {
            // Every call constructs a new rules object, so callers share no state with each other
            // or with earlier results. The two bare brace blocks that follow only limit the scope
            // of the locals fields and dataTypes. Each block builds one list and stores it on this
            // object before the method moves on.
            MessageGeneratorRules messageGeneratorRules = new MessageGeneratorRules();
            {
                // Field generators address an exact spot: Segment and Field, plus Component in
                // some entries. MSH-10 and PID-3 draw strings with LimitationMin and LimitationMax
                // both 10 and only IncludeDigit set, so each value is exactly ten digits. MSH-7
                // pairs an hour modifier and a range of 1 to 24 with Now as its base and the
                // format yyyyMMddHHmmss, which gives 14 digits: year, month, day, hour, minute and
                // second. PID-7 instead uses years from -65 to 0 with input format yyyyMMdd and an
                // empty output format. MSH-11 and MSH-12 are fixed text, and the 2.3 in MSH-12
                // matches this method's name. PID-8 takes its value from table 0001 in the
                // reference library file.
                List<IFieldGenerator> fields = new List<IFieldGenerator>
                {
                    // MSH - Time
                    new FieldGenerator { Enabled = true, Segment = "MSH", Field = 7, Component = 1, Generator = new Generator { Id = "0b94b508-fca7-4a5f-af1e-bab0904defab", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new DateTimeVariable { Id = "7106c928-0135-49c9-9375-acaafa7f3018", AllowNull = false, IsSequence = false, IsSequenceRecycling = false, IncrementSequenceValue = 1, IncrementSequenceDateModifier = DateGeneratorInterval.Minute, LimitationMin = 1, LimitationMax = 24, DateModifier = DateGeneratorInterval.Hour, DateReferenceBase = DateGeneratorReferenceBase.Now, DateInputFormat = "yyyyMMddHHmmss", DateOutputFormat = "yyyyMMddHHmmss" }
                        }
                    } },
                    // MSH - message control id
                    new FieldGenerator { Enabled = true, Segment = "MSH", Field = 10, Generator = new Generator { Id = "e66b0c38-de1b-40c3-b795-c28b3f05cea1", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StringVariable { Id = "e9b48028-b90d-4d00-9cdc-9c259983bdde", AllowNull = false, LimitationMin = 10, LimitationMax = 10, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false }
                        }
                    } },
                    // MSH - processing type
                    new FieldGenerator { Enabled = true, Segment = "MSH", Field = 11, Component = 1, Generator = new Generator { Id = "a8d37765-c6ee-4947-9d99-bdee945dc871", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StaticVariable { Id = "6db2bcd1-f316-474e-87bd-e3bf32f57729", ValueContent = "D" }
                        }
                    } },
                    // MSH - HL7 version
                    new FieldGenerator { Enabled = true, Segment = "MSH", Field = 12, Generator = new Generator { Id = "07fbc33c-b39a-4c1b-823d-98af4e4ab606", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StaticVariable { Id = "fdc1c6c1-d09e-494f-82d2-d62127078b59", ValueContent = "2.3" }
                        }
                    } },

                    // PID - patient identifier list
                    new FieldGenerator { Enabled = true, Segment = "PID", Field = 3, Component = 1, Generator = new Generator { Id = "442bf4cd-0d70-4004-bb6a-e5aa3693ab9c", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StringVariable { Id = "fab14183-20cf-4e0f-be5b-48e32dd1b3d5", AllowNull = false, LimitationMin = 10, LimitationMax = 10, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false }
                        }
                    } },
                    // PID - date/time of birth
                    new FieldGenerator { Enabled = true, Segment = "PID", Field = 7, Component = 1, Generator = new Generator { Id = "eb80c32b-8afb-4791-ad50-0af2bf3c13ba", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new DateTimeVariable { Id = "39521b92-03e5-4633-aa70-416333b9db02", AllowNull = false, IsSequence = false, IsSequenceRecycling = false, IncrementSequenceValue = 1, IncrementSequenceDateModifier = DateGeneratorInterval.Minute, LimitationMin = -65, LimitationMax = 0, DateModifier = DateGeneratorInterval.Year, DateReferenceBase = DateGeneratorReferenceBase.Now, DateInputFormat = "yyyyMMdd", DateOutputFormat = "" }
                        }
                    } },
                    // PID - administrative sex
                    new FieldGenerator { Enabled = true, Segment = "PID", Field = 8, Generator = new Generator { Id = "e1bb00e0-83b1-4fed-863f-bfc7975e2195", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new TableVariable { Id = "2d1ab8a0-cf7d-45c5-8e95-181096c1ab8a", AllowNull = false, IsSequence = false, IsSequenceRecycling = false, LimitationMin = 0, LimitationMax = 0, LibraryFilePath = @"HL7Reference/HL7 v2.3.cxp", TableId = "0001" }
                        }
                    } }
                };
                // Fields now holds seven entries: four for MSH (fields 7, 10, 11 and 12) and three
                // for PID (fields 3, 7 and 8). No two of them target the same segment and field.
                // Every entry has Enabled set to true and a single Generator of value type
                // Generated. MSH-7, MSH-11, PID-3 and PID-7 also name component 1, while the other
                // three leave Component unset.
                messageGeneratorRules.Fields = fields;
            }
            {
                // Data type generators are keyed by DataType and Component rather than by a
                // position in a segment. TN is the only entry with Component -1; every other entry
                // names a component number. TN and XTN component 7 are built the same way: Format
                // {0}{1} joins the variables in list order, first the static 555 and then a
                // four-digit random string, giving a seven-character value such as 5553172. XCN
                // component 1 is four random digits on their own. The remaining entries each read
                // one column of a worksheet in a spreadsheet file, with limits of 0 and 0 and
                // AllowNull off.
                List<IDataTypeGenerator> dataTypes = new List<IDataTypeGenerator>
                {
                    // TN datatype generator
                    new DataTypeGenerator { Enabled = true, DataType = "TN", Component = -1, Generator = new Generator { Id = "0e0c197d-f815-43ec-a84a-0612e4cc08bc", Name = string.Empty, Format = "{0}{1}", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StaticVariable { Id = "f26ffb36-d2e8-495c-a342-8f23117083d0", ValueContent = "555" },
                            new StringVariable { Id = "745f174d-791a-4930-8810-50c48b859d1c", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }
                        }
                    } },
                    // XAD - street address
                    new DataTypeGenerator { Enabled = true, DataType = "XAD", Component = 1, Generator = new Generator { Id = "83592da5-5453-4f2d-9d98-fd135a0dd77b", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "5537a3de-c8f9-4fc3-b312-77d8947e734b", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 6 }
                        }
                    } },
                    // XAD - city
                    new DataTypeGenerator { Enabled = true, DataType = "XAD", Component = 3, Generator = new Generator { Id = "09140e90-addb-4491-a8fb-0249f375ff00", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 7 }
                        }
                    } },
                    // XAD - state or province
                    new DataTypeGenerator { Enabled = true, DataType = "XAD", Component = 4, Generator = new Generator { Id = "548c1219-d54c-45d9-9565-6bbb209e033b", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "5cd1a001-3ea9-4bde-9011-fe670719cebf", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 8 }
                        }
                    } },
                    // XAD - zip or postal code
                    new DataTypeGenerator { Enabled = true, DataType = "XAD", Component = 5, Generator = new Generator { Id = "a86e07be-0833-4f92-bc4d-87acbd0c500d", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics3", ColumnId = 9 }
                        }
                    } },
                    // XCN - xcn.1
                    new DataTypeGenerator { Enabled = true, DataType = "XCN", Component = 1, Generator = new Generator { Id = "28ec741a-0097-4e73-9592-8a21e71bbc90", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StringVariable { Id = "bf2f1bbe-edca-4d1f-b255-2a0172985baa", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }
                        }
                    } },
                    // XCN - xcn.2
                    new DataTypeGenerator { Enabled = true, DataType = "XCN", Component = 2, Generator = new Generator { Id = "1984a172-614d-40ae-b57f-a7e4c603cb6c", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "d57f030c-6c29-4d5d-8364-37b92f9b3e86", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 2 }
                        }
                    } },
                     // XCN - xcn.3
                    new DataTypeGenerator { Enabled = true, DataType = "XCN", Component = 3, Generator = new Generator { Id = "e6355019-8553-4dc3-afde-2934528b2461", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "85b1ce7d-0f4a-431b-8e1c-0c93954b2df0", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics4", ColumnId = 1 }
                        }
                    } },
                    // XPN - xpn.1
                    new DataTypeGenerator { Enabled = true, DataType = "XPN", Component = 1, Generator = new Generator { Id = "d5be44a0-56dd-401b-937a-9afac2ce2115", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "8c1b72dc-5d99-4a7f-bf61-cbf301a749f3", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics5", ColumnId = 2 }
                        }
                    } },
                    // XPN - xpn.2
                    new DataTypeGenerator { Enabled = true, DataType = "XPN", Component = 2, Generator = new Generator { Id = "55db8520-02db-49bd-9b35-c56e1ad1b1f9", Name = string.Empty, Format = string.Empty, ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new ExcelFileVariable { Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5", LimitationMin = 0, LimitationMax = 0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false, FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx", WorksheetName = "Demographics5", ColumnId = 1 }
                        }
                    } },
                    // XTN - xtn.7
                    new DataTypeGenerator { Enabled = true, DataType = "XTN", Component = 7, Generator = new Generator { Id = "9b937243-0bd9-4810-8573-d7b41c079650", Name = string.Empty, Format = "{0}{1}", ValueType = GeneratorValueType.Generated, Variables =
                        new List<Variable>
                        {
                            new StaticVariable { Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f", ValueContent = "555" },
                            new StringVariable { Id = "a2ff3efe-5ea3-413c-8fe5-f7865c5a0310", LimitationMin = 4, LimitationMax = 4, IncludeLowercaseLetter = false, IncludeUppercaseLetter = false, IncludeDigit = true, IncludeSpecialCharacter = false, AllowNull = false }
                        }
                    } }
                };
                // DataTypes now holds eleven entries: one TN, four XAD, three XCN, two XPN and one
                // XTN. XAD components 1, 3, 4 and 5 read columns 6, 7, 8 and 9 of Demographics3,
                // so XAD component 2 has no generator in this list. XCN components 2 and 3 read
                // columns 2 and 1 of Demographics4, and XPN components 1 and 2 read columns 2 and
                // 1 of Demographics5. In those two sheets, column order runs opposite to component
                // order, so changing a ColumnId there changes which value lands in which
                // component.
                messageGeneratorRules.DataTypes = dataTypes;
            }

            // Only Fields and DataTypes are assigned here, so every other member of the returned
            // object keeps whatever the parameterless constructor leaves it with. Each Generator
            // and Variable in both lists carries a fixed Id string. Two calls therefore return
            // separate objects whose generators and variables still share the same Id values.
            return messageGeneratorRules;
        }

        #endregion Private methods
    }
}

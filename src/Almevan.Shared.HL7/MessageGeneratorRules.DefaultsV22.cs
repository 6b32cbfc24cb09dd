/*
 * Builds the rule set the message generator starts from for HL7 version 2.2. A single private
 * factory creates a new MessageGeneratorRules and fills two lists. Fields holds generators
 * addressed by segment, field and component (MSH-7, 10, 11 and 12, and PID-3, 7 and 8). DataTypes
 * holds generators keyed by a data type name (AD, CN_PERSON, CN_PHYSICIAN, PN, TN) and a component
 * number instead of a message position. Each entry wraps a Generator whose Variables supply dates,
 * digit strings, fixed text, a code table or a spreadsheet column, and every call builds a fresh
 * object graph that shares nothing with earlier results.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public partial class MessageGeneratorRules : IMessageGeneratorRules, IXmlSerializable
    {
        #region Methods V2.2
        /// <summary>
        /// Builds the whole graph with object and collection initializers and returns it, with no
        /// lookup, cache or file access, so two calls yield equal but separate rule sets. Every
        /// entry here is created with Enabled = true. Version 2.2 is written out in only two
        /// places: the static MSH-12 text and the PID-8 table library path. The data type entries
        /// carry no version marker of their own. Defaults for another HL7 version would need their
        /// own copies of those two values.
        /// </summary>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV22()
        {
            // The object starts from its parameterless constructor, and both lists are then
            // assigned as new lists. The result therefore holds exactly the entries written in
            // this method: seven field generators and thirteen data type generators.
            var mgeneratorRule = new MessageGeneratorRules();

            // Each field-level generator is addressed by segment name, field number and, for some
            // entries, a component number. This follows the same segment.field.component scheme
            // that SubComponent names use, such as PID.3.1. The list follows message order, with
            // the MSH header fields first and then the PID patient fields in ascending field
            // number. Each block differs from its neighbours only in its address, its Ids and its
            // variable, so a new entry is a copy of a nearby block with new Ids. Each Id literal
            // in this method differs from all the others.
            mgeneratorRule.Fields = new List<IFieldGenerator>()
                                    {
                                            new FieldGenerator()
                                            {
                                                // MSH-7 is the message date/time. Component 1 is set
                                                // explicitly, so this entry addresses the first
                                                // component of the field. Its generator holds a
                                                // single DateTimeVariable, which is therefore the
                                                // only source of the text. MSH-10, MSH-11 and MSH-12
                                                // leave Component unset, which makes MSH-7 and the
                                                // PID-3 and PID-7 entries the only field entries
                                                // with an explicit component.
                                                Enabled = true,
                                                Segment = "MSH",
                                                Field = 7,
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "343dd0db-cf2e-4034-8c32-71c963d60130",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new DateTimeVariable
                                                                    {
                                                                        // The MSH-7 date settings are a reference base of
                                                                        // Now, a modifier of Hour, and bounds of 1 to 24.
                                                                        // The input and output formats are both
                                                                        // yyyyMMddHHmmss, the 14-character HL7 timestamp
                                                                        // layout: a four-digit year, then two digits each
                                                                        // for month, day, hour, minute and second. AllowNull
                                                                        // is false, and IsSequence and IsSequenceRecycling
                                                                        // are both false. The increment settings (1, with a
                                                                        // Second modifier) are filled in all the same, with
                                                                        // the same values the PID-7 variable uses.
                                                                        Id = "afe6c8d7-35c9-45a2-99c1-7e13504b095d",
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        IncrementSequenceValue = 1,
                                                                        IncrementSequenceDateModifier = DateGeneratorInterval.Second,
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
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment = "MSH",
                                                Field = 10,
                                                Generator = new Generator()
                                                {
                                                    Id = "c17d0089-ad20-49b7-af01-ff12edecb394",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StringVariable
                                                                    {
                                                                        // MSH-10 is the message control ID. Its
                                                                        // StringVariable has LimitationMin and LimitationMax
                                                                        // both set to 10. Digits are the only character
                                                                        // class switched on; lowercase, uppercase and
                                                                        // special characters are all off. Component is left
                                                                        // unset, unlike MSH-7, so the FieldGenerator keeps
                                                                        // whatever Component value it starts with. The
                                                                        // PID-3.1 entry further down uses exactly these
                                                                        // string settings, so a change meant for both
                                                                        // identifiers has to be made in both places.
                                                                        Id = "d34fbf3d-fe0e-40d2-898e-00dd34a4b12e",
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
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment = "MSH",
                                                Field = 11,
                                                Generator = new Generator()
                                                {
                                                    Id = "a2f781b1-2452-464e-9fb6-fea0d42ea171",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StaticVariable
                                                                    {
                                                                        // MSH-11 is the processing ID. The StaticVariable
                                                                        // supplies the fixed text D, which the HL7
                                                                        // processing ID table defines as debugging, as
                                                                        // opposed to P for production and T for training. A
                                                                        // static variable here carries only an Id and
                                                                        // ValueContent, with none of the null, sequence or
                                                                        // limitation settings the other variable kinds set.
                                                                        // The value is therefore the same every time this
                                                                        // default rule is used.
                                                                        Id = "1532e938-a317-4035-93f0-c2ec8bf7bac7",
                                                                        ValueContent = "D"
                                                                    }
                                                                }
                                                }
                                            },
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment = "MSH",
                                                Field = 12,
                                                Generator = new Generator()
                                                {
                                                    Id = "5d8384f4-da1f-45ad-849d-dc9c4726e59a",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StaticVariable
                                                                    {
                                                                        // MSH-12 is the version ID. Its static text 2.2 is
                                                                        // what marks generated headers as HL7 v2.2. The
                                                                        // value is held as a string rather than a number, so
                                                                        // it reaches the rule exactly as written, with no
                                                                        // numeric formatting that could alter it. Defaults
                                                                        // for another HL7 version would change this text
                                                                        // together with the PID-8 table library path.
                                                                        Id = "3bf11bc0-32b8-4bbb-9781-b3f37c7db05b",
                                                                        ValueContent = "2.2"
                                                                    }
                                                                }
                                                }
                                            },
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment = "PID",
                                                Field = 3,
                                                Component= 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "93c35b59-d633-4631-bef7-947e838e78a4",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StringVariable
                                                                    {
                                                                        // Component 1 of PID-3 is the patient identifier.
                                                                        // CreateDefaultMessageFlowIdentification uses this
                                                                        // same position (segment PID, field 3, component 1)
                                                                        // as the default field for grouping messages into
                                                                        // flows. Its string settings match MSH-10: bounds of
                                                                        // 10 and 10, and digits as the only character class.
                                                                        // Changing the character classes or bounds here
                                                                        // changes the values that this default flow grouping
                                                                        // compares between messages.
                                                                        Id = "a18acc4f-9bb4-4ea1-a51a-0b9f4eed5063",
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
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment = "PID",
                                                Field = 7,
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "f0949537-698a-4f68-8172-61cf1da1a90a",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new DateTimeVariable
                                                                    {
                                                                        // PID-7 is the date/time of birth. Its variable is
                                                                        // set up like the MSH-7 one except for the range and
                                                                        // formats. The bounds are -65 to 0 with a Year
                                                                        // modifier against a Now reference base. The input
                                                                        // format is yyyyMMdd, the 8-character date-only
                                                                        // layout of a four-digit year, a two-digit month and
                                                                        // a two-digit day. The output format is an empty
                                                                        // string, where MSH-7 repeats its input format.
                                                                        // Component 1 is set explicitly, as it is for MSH-7.
                                                                        Id = "ef34c602-3af4-4874-b638-b923e542ee59",
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        IncrementSequenceValue = 1,
                                                                        IncrementSequenceDateModifier = DateGeneratorInterval.Second,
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
                                            new FieldGenerator()
                                            {
                                                Enabled = true,
                                                Segment="PID",
                                                Field=8,
                                                Generator = new Generator()
                                                {
                                                    Id = "938d9116-7380-4c9d-9e3c-9aa62672f9fb",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new TableVariable
                                                                    {
                                                                        // PID-8 is administrative sex. A TableVariable draws
                                                                        // from HL7 table 0001, the standard sex code table,
                                                                        // which it locates through LibraryFilePath. The path
                                                                        // is relative and uses a forward slash, so the file
                                                                        // it reaches depends on the base directory it is
                                                                        // resolved against. Both limitation bounds are 0 and
                                                                        // both sequence flags are false. No Component is
                                                                        // set, as for MSH-10, MSH-11 and MSH-12.
                                                                        Id = "d83be9a7-f0c6-40b2-b238-2c54919e9e4f",
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        LibraryFilePath = "HL7Reference/HL7 v2.2.cxp",
                                                                        TableId = "0001"
                                                                    }
                                                                }
                                                }
                                            }
                                    };
            // Each data-type-level generator is keyed by a data type name and a component number
            // rather than by a position in a message. Unlike the field entries, each one sets Name
            // and Format on its Generator: Name is empty throughout, and Format is empty
            // everywhere except for TN. CN_PERSON and CN_PHYSICIAN are two separate keys over the
            // HL7 CN type, each with its own three entries, so the two can be given different
            // sources.
            mgeneratorRule.DataTypes = new List<IDataTypeGenerator>()
                                        {
                                            new DataTypeGenerator()
                                            {
                                                // AD is the HL7 address type. This default set has
                                                // entries for components 1, 3, 4 and 5, which are
                                                // the street address, city, state or province, and
                                                // zip or postal code. Component 2 (the other
                                                // designation) and the components after 5 get no
                                                // generator here. All four entries read the same
                                                // workbook and the worksheet Demographics2, and
                                                // differ only in Component, ColumnId and their Ids.
                                                Enabled = true,
                                                DataType = "AD",
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "1ccb23f2-cf9b-4229-815a-3bf755636682",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // A spreadsheet-backed variable picks one column
                                                                        // through the file path, the worksheet name and
                                                                        // ColumnId taken together. The path begins with the
                                                                        // %AllUsersProfile% environment variable token and
                                                                        // is stored unexpanded; the doubled backslashes are
                                                                        // C# escapes for single ones. LimitationMin and
                                                                        // LimitationMax are 0 and both sequence flags are
                                                                        // false, as in every other spreadsheet variable in
                                                                        // this method. AD component 1 reads column 6.
                                                                        Id = "fd22d3df-b830-4503-a736-ab4d50074d47",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics2",
                                                                        ColumnId = 6
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "AD",
                                                Component = 3,
                                                Generator = new Generator()
                                                {
                                                    Id = "cdd8b4fc-44d1-4887-a94f-28c2a471679c",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 3 reads column 7 of the same worksheet.
                                                                        // The AD columns are consecutive across the
                                                                        // components that have entries: components 1, 3, 4
                                                                        // and 5 map to columns 6, 7, 8 and 9. The skipped
                                                                        // component 2 therefore leaves no gap in the column
                                                                        // numbers. Inserting or moving columns in
                                                                        // Demographics2 has to be matched by changing all
                                                                        // four ColumnId values together.
                                                                        Id = "7c49fa11-99d6-45b1-a160-6033e94caeef",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics2",
                                                                        ColumnId = 7
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "AD",
                                                Component = 4,
                                                Generator = new Generator()
                                                {
                                                    Id = "1055a6e9-9f8b-4a4d-9371-6e0bd1c86ea8",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 4 reads column 8. Apart from Id,
                                                                        // Component and ColumnId, this block is identical to
                                                                        // the other AD entries, including AllowNull set to
                                                                        // false. The same workbook path literal is written
                                                                        // out in all ten spreadsheet variables in this
                                                                        // method. Moving the workbook therefore means
                                                                        // editing each of those ten strings.
                                                                        Id = "9cb0251a-8a75-4731-b31b-779ac2d2b388",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics2",
                                                                        ColumnId = 8
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "AD",
                                                Component = 5,
                                                Generator = new Generator()
                                                {
                                                    Id = "187e4aef-6067-45b5-9500-d6930058ca73",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 5 reads column 9, the last of the four
                                                                        // consecutive AD columns. Like every AD entry, it
                                                                        // uses ValueType Input and a generator with a single
                                                                        // variable. That variable is the only source of the
                                                                        // component's text.
                                                                        Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics2",
                                                                        ColumnId = 9
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PERSON",
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "a038da57-1717-480e-ace0-c6e710cb29b3",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StringVariable
                                                                    {
                                                                        // CN is the HL7 composite ID number and name type:
                                                                        // component 1 is the ID number, component 2 the
                                                                        // family name and component 3 the given name. For
                                                                        // CN_PERSON, the ID comes from a StringVariable with
                                                                        // bounds of 4 and 4 and digits as the only character
                                                                        // class. The CN_PHYSICIAN ID further down uses the
                                                                        // same settings. Both differ from the 10-digit
                                                                        // bounds of the MSH-10 and PID-3.1 string variables
                                                                        // in the field list.
                                                                        Id = "57c9d89d-a538-4eb8-8ba1-5e1768bd65e6",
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
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PERSON",
                                                Component = 2,
                                                Generator = new Generator()
                                                {
                                                    Id = "4ebc9306-a7c7-4be2-a7b8-432b92efff75",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 2, the family name, reads column 2 of
                                                                        // Demographics3, and component 3, the given name,
                                                                        // reads column 1. The column order is therefore the
                                                                        // reverse of the component order. CN_PHYSICIAN
                                                                        // (Demographics4) and PN (Demographics5) follow the
                                                                        // same pattern: the family name comes from column 2
                                                                        // and the given name from column 1. Changing the
                                                                        // layout of one of these sheets means updating its
                                                                        // two ColumnId values together.
                                                                        Id = "3cdba69a-d92e-42dd-a36f-8792ca9be1cd",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics3",
                                                                        ColumnId = 2
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PERSON",
                                                Component = 3,
                                                Generator = new Generator()
                                                {
                                                    Id = "a2a0b9c0-b3cd-4f7b-8333-44bd4f00327c",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 3, the given name, reads column 1 of
                                                                        // Demographics3. These two name entries use the same
                                                                        // workbook as the AD entries but a different
                                                                        // worksheet, so the address columns and the name
                                                                        // columns are kept apart. Across its three entries,
                                                                        // CN_PERSON draws on one generated four-digit ID and
                                                                        // two spreadsheet columns.
                                                                        Id = "9be031d4-e455-4b20-b025-a50b41e791e2",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics3",
                                                                        ColumnId = 1
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PHYSICIAN",
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "bfc6ae2f-fb00-425b-9066-88b5a4ce1fcd",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StringVariable
                                                                    {
                                                                        // The physician variant repeats the CN_PERSON
                                                                        // layout. Component 1 is a four-digit ID from a
                                                                        // StringVariable whose settings match the CN_PERSON
                                                                        // one, with AllowNull listed last in the
                                                                        // initializer, as in the other CN string variable.
                                                                        // Only the name sources differ, and they move to the
                                                                        // worksheet Demographics4.
                                                                        Id = "5914bbd9-8773-4d8e-972c-98e13cf8c2a2",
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
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PHYSICIAN",
                                                Component = 2,
                                                Generator = new Generator()
                                                {
                                                    Id = "3d239774-e950-4c39-9c42-e5c36acf1eff",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 2, the family name, reads column 2 of
                                                                        // Demographics4, the same column CN_PERSON uses for
                                                                        // family names in Demographics3. Because the
                                                                        // worksheets differ, CN_PERSON and CN_PHYSICIAN can
                                                                        // draw different names while sharing one workbook.
                                                                        Id = "231d039f-3337-4faf-bb20-4e8d38712e1e",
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
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "CN_PHYSICIAN",
                                                Component = 3,
                                                Generator = new Generator()
                                                {
                                                    Id = "8d195a92-08d8-4c85-aeb1-84fea44ae278",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 3, the given name, reads column 1 of
                                                                        // Demographics4. This is the last CN_PHYSICIAN
                                                                        // entry, so the CN components after 3, such as
                                                                        // middle initial or name and suffix, get no
                                                                        // generator in this default set.
                                                                        Id = "b67f88f0-f17e-4d85-8529-65392cbc1a0d",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics4",
                                                                        ColumnId = 1
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "PN",
                                                Component = 1,
                                                Generator = new Generator()
                                                {
                                                    Id = "0677dc89-2552-4ac5-ad09-119af367dad1",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // PN is the HL7 person name type: component 1 is the
                                                                        // family name and component 2 the given name. Its
                                                                        // two entries read the worksheet Demographics5, with
                                                                        // the family name from column 2 and the given name
                                                                        // from column 1, the same column pattern as the two
                                                                        // CN sheets. Components after 2, such as middle
                                                                        // name, suffix and prefix, get no generator here.
                                                                        Id = "baa1cdb4-c53b-44be-9689-fd113e651734",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics5",
                                                                        ColumnId = 2
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator()
                                            {
                                                Enabled = true,
                                                DataType = "PN",
                                                Component = 2,
                                                Generator = new Generator()
                                                {
                                                    Id = "3350da24-083e-48bb-9063-e0a0f4440cf6",
                                                    Name = string.Empty,
                                                    Format = string.Empty,
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new ExcelFileVariable
                                                                    {
                                                                        // Component 2, the given name, reads column 1 of
                                                                        // Demographics5. PN and each CN variant name their
                                                                        // own worksheets. Pointing two of them at one shared
                                                                        // sheet would mean changing their WorksheetName
                                                                        // values while keeping the column numbers, since all
                                                                        // three sheets use the same two name columns.
                                                                        Id = "e3f92152-c7a0-4534-97bb-a0aebd9becdd",
                                                                        LimitationMin = 0,
                                                                        LimitationMax = 0,
                                                                        AllowNull = false,
                                                                        IsSequence = false,
                                                                        IsSequenceRecycling = false,
                                                                        FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                                                        WorksheetName = "Demographics5",
                                                                        ColumnId = 1
                                                                    }
                                                                }
                                                }
                                            },
                                            new DataTypeGenerator
                                            {
                                                Enabled = true,
                                                DataType = "TN",
                                                Component =-1,
                                                Generator = new Generator
                                                {
                                                    Id = "bd9e94cb-9e8a-422b-9159-b1fff0f12471",
                                                    Name = string.Empty,
                                                    Format = "{0}{1}",
                                                    ValueType = GeneratorValueType.Input,
                                                    Variables = new List<Variable>
                                                                {
                                                                    new StaticVariable
                                                                    {
                                                                        // TN, the telephone number type, is the only entry
                                                                        // with Component -1, the same value
                                                                        // SubComponent.GetPosition gives when a position is
                                                                        // absent. It is also the only generator with two
                                                                        // variables and a non-empty Format. The composite
                                                                        // format string {0}{1} holds one placeholder per
                                                                        // variable. Filled in list order, the static 555
                                                                        // comes first and the four-digit string second:
                                                                        // digits 0427, for example, give 5550427, a
                                                                        // seven-character number with no separator.
                                                                        Id = "599fb5a2-c906-4db7-959a-311f7347792b",
                                                                        ValueContent = "555"
                                                                    },
                                                                    new StringVariable
                                                                    {
                                                                        Id = "dd4cf25d-7c3c-4277-b86a-0d4b8691dc2f",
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
            // The populated object goes back to the caller as built. No entries are checked in
            // this method, so segment names, data type names, worksheets and column numbers are
            // returned exactly as written above.
            return mgeneratorRule;
        }

        #endregion

    }

}

/*
 * Builds the default generation rules for HL7 version 2.5.1 messages as a single object graph. The
 * graph has two lists. One holds field rules keyed by segment, field and an optional component.
 * The other holds data-type rules keyed by data type and component. Each rule wraps a Generator
 * whose Variables list holds the value sources: date-time, character-class string, fixed text,
 * code table or spreadsheet column. The method only builds configuration and produces no message
 * text, and each call returns a new graph.
 */
namespace Almevan.Shared.HL7 {
    public partial class MessageGeneratorRules : IMessageGeneratorRules, System.Xml.Serialization.IXmlSerializable {
        /// <summary>
        /// Because the method is expression-bodied and static, every call allocates a fresh
        /// MessageGeneratorRules with its own lists and variables. A caller can therefore edit the
        /// result without changing what the next call returns. Being private, it is reachable only
        /// from this class, including its other partial parts.
        /// </summary>
        private static MessageGeneratorRules CreateDefaultMessageGeneratorRulesV251() => new MessageGeneratorRules()
        {
          Fields = (System.Collections.Generic.IList<IFieldGenerator>) new System.Collections.Generic.List<IFieldGenerator>()
          {
            (IFieldGenerator) new FieldGenerator()
            {
              // First field rule, for segment MSH, field 7, component 1, which HL7 v2.5.1 defines
              // as the message date/time. Every rule in this method sets Enabled explicitly, so
              // none of them relies on the default value of FieldGenerator or DataTypeGenerator.
              Enabled = true,
              Segment = "MSH",
              Field = 7,
              Component = new int?(1),
              Generator = new Generator()
              {
                Id = "d9eabba0-72a1-402d-9a15-bd307c01b9ef",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new DateTimeVariable()
                  {
                    // Both sequence flags are false. The range 1 to 24 is paired with DateModifier
                    // Hour and reference base Now. In the output pattern, zz writes the signed
                    // two-digit UTC offset hours, and the trailing 00 is not a .NET format
                    // specifier, so it is copied literally. An offset of +02:00 therefore ends the
                    // value with +0200, and -05:00 ends it with -0500.
                    Id = "de4b35cc-e0b1-4b29-9a7d-4be92d65abeb",
                    AllowNull = false,
                    IsSequence = false,
                    IsSequenceRecycling = false,
                    IncrementSequenceValue = 1.0,
                    IncrementSequenceDateModifier = DateGeneratorInterval.Second,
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
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for MSH-10, the message control ID. Unlike the MSH-7, MSH-11 and MSH-12
              // rules, it leaves Component unset.
              Enabled = true,
              Segment = "MSH",
              Field = 10,
              Generator = new Generator()
              {
                Id = "fb52450c-a05a-491a-8285-a05968b83650",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new StringVariable()
                  {
                    // LimitationMin and LimitationMax are both 10, so the range collapses to one
                    // value. Digits are the only character class enabled. AllowNull is false, so
                    // this variable is configured not to yield an empty control ID.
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
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for MSH-11 component 1, the processing ID. Its only variable is a
              // StaticVariable configured solely through ValueContent "D", with no range or
              // character settings.
              Enabled = true,
              Segment = "MSH",
              Field = 11,
              Component = new int?(1),
              Generator = new Generator()
              {
                Id = "19d3b5f3-5101-443a-ab05-efdeb96de496",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new StaticVariable() { Id = "c0821cda-77bb-4dc6-8331-1dfa4c4da65a", ValueContent = "D" }
                }
              }
            },
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for MSH-12 component 1, the version ID. Its static content "2.5.1" matches
              // the version these defaults target and the reference library named in the PID-8
              // rule below.
              Enabled = true,
              Segment = "MSH",
              Field = 12,
              Component = new int?(1),
              Generator = new Generator()
              {
                Id = "744b405f-4250-4068-b834-857239120263",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new StaticVariable() { Id = "7d2230d7-927a-4134-a8fd-0ce72642f9cd", ValueContent = "2.5.1" }
                }
              }
            },
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for PID-3 component 1, the ID number within the patient identifier list. Its
              // variable settings mirror the MSH-10 rule, but it has its own Generator and
              // Variable Id values, so the two rules stay distinguishable by Id.
              Enabled = true,
              Segment = "PID",
              Field = 3,
              Component = new int?(1),
              Generator = new Generator()
              {
                Id = "f55c3ed4-6d75-4cde-9572-df47d72a0028",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new StringVariable()
                  {
                    // This StringVariable is a separate object from the one in the MSH-10 rule.
                    // Editing the length bounds or character flags here leaves the control ID
                    // settings unchanged.
                    Id = "4a6cc16d-9d90-4432-9c71-7168860f7527",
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
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for PID-7 component 1, the patient date/time of birth. It uses the same
              // DateTimeVariable type as MSH-7 but with a different range and unit.
              Enabled = true,
              Segment = "PID",
              Field = 7,
              Component = new int?(1),
              Generator = new Generator()
              {
                Id = "d061cb2f-90d2-47bf-a027-0565fb455d12",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new DateTimeVariable()
                  {
                    // The range runs from -65 to 0 with DateModifier Year and reference base Now,
                    // the year-based counterpart of the 1-to-24 hour range on MSH-7. The output
                    // pattern has no offset part, so the result is the fourteen characters
                    // yyyyMMddHHmmss, matching the input pattern exactly.
                    Id = "3c5d154c-22da-4d6f-9d53-bbc578dcd8d3",
                    AllowNull = false,
                    IsSequence = false,
                    IsSequenceRecycling = false,
                    IncrementSequenceValue = 1.0,
                    IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                    LimitationMin = -65.0,
                    LimitationMax = 0.0,
                    DateModifier = DateGeneratorInterval.Year,
                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                    DateInputFormat = "yyyyMMddHHmmss",
                    DateOutputFormat = "yyyyMMddHHmmss"
                  }
                }
              }
            },
            (IFieldGenerator) new FieldGenerator()
            {
              // Rule for PID-8, administrative sex. Like MSH-10, it leaves Component unset. It
              // takes its value from a code table rather than from generated text.
              Enabled = true,
              Segment = "PID",
              Field = 8,
              Generator = new Generator()
              {
                Id = "da4f56b7-50fa-4ba4-bdfb-712471ab7e83",
                ValueType = GeneratorValueType.None,
                Variables = new System.Collections.Generic.List<Variable>()
                {
                  (Variable) new TableVariable()
                  {
                    // TableId is the string "0001", which keeps its leading zeros. HL7 defines
                    // table 0001 as administrative sex. LibraryFilePath is relative, so the file
                    // it names depends on how the consumer resolves relative paths. Both range
                    // bounds are 0.
                    Id = "a2727b30-a3eb-46b9-a74e-7fd4cd33c1e0",
                    AllowNull = false,
                    IsSequence = false,
                    IsSequenceRecycling = false,
                    LimitationMin = 0.0,
                    LimitationMax = 0.0,
                    LibraryFilePath = "HL7Reference/HL7 v2.5.1.cxp",
                    TableId = "0001"
                  }
                }
              }
            }
          },
        DataTypes = (System.Collections.Generic.IList<IDataTypeGenerator>) new System.Collections.Generic.List<IDataTypeGenerator>()
        {
          (IDataTypeGenerator) new DataTypeGenerator() { Enabled = true,
            DataType = "FN",
            Component = new int?(1),
            Generator = new Generator() { Id = "445d5a82-0d99-4af6-8ec9-eadccb3846a1",
              Name = string.Empty,
              Format = string.Empty, ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  // This is the first data-type rule: FN component 1, the family name surname,
                  // read from column 2 of worksheet Demographics4. Data-type rules carry Name and
                  // Format, which the field rules above leave unset. FilePath keeps
                  // %AllUsersProfile% as literal text, because C# string literals do not expand
                  // environment variables. The doubled backslashes are escapes for single path
                  // separators.
                  Id = "ed749eb5-dba9-46ae-9dbd-53a2ce116894",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0, AllowNull = false, IsSequence = false, IsSequenceRecycling = false,
                  FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                  WorksheetName = "Demographics4",
                  ColumnId = 2 } } } },
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for SAD component 1, the street or mailing address. It reads column 6 of
            // worksheet Demographics8 from the same workbook as the FN rule.
            Enabled = true,
            DataType = "SAD",
            Component = new int?(1),
            Generator = new Generator()
            {
              Id = "4ccfb079-fb64-4552-bec7-dae30d5ce14b",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  // Every ExcelFileVariable in this method has both range bounds at 0 and all
                  // sequence flags false. Only the worksheet name and column number differ from
                  // one to the next.
                  Id = "b330b333-fe5e-4484-801d-5cfc8f987ebb",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XAD component 3, the city. XAD appears in three rules, and only the pair of
            // DataType and Component tells them apart. All three read worksheet Demographics9,
            // here column 7.
            Enabled = true,
            DataType = "XAD",
            Component = new int?(3),
            Generator = new Generator()
            {
              Id = "7f8cf36e-16fc-4cdc-a615-71c78f403ce2",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  Id = "c0e3e837-53fc-4d42-8f39-5e85d6b27bc5",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XAD component 4, the state or province. It reads column 8 of the same
            // Demographics9 worksheet as components 3 and 5.
            Enabled = true,
            DataType = "XAD",
            Component = new int?(4),
            Generator = new Generator()
            {
              Id = "0597eba2-ef4c-4823-b5d1-463efdb54467",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  Id = "ea8bb0e0-8308-4f1c-92cf-3091e08bedd0",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XAD component 5, the zip or postal code. It reads column 9 of
            // Demographics9, completing the run of columns 7, 8 and 9 used by the three XAD rules.
            Enabled = true,
            DataType = "XAD",
            Component = new int?(5),
            Generator = new Generator()
            {
              Id = "a3bda79c-4ec3-4518-be23-60726526f047",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  Id = "4fbb0b10-1518-49a4-a6ad-447ed00a89ff",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XCN component 1, the ID number of a person. It uses a StringVariable
            // instead of a spreadsheet column. Its equal bounds of 4 and digits-only setting
            // mirror the ten-digit identifiers above at a shorter length. Here AllowNull is set
            // last, while the earlier variables set it first. Object initializers assign
            // properties in written order, so this differs only in layout.
            Enabled = true,
            DataType = "XCN",
            Component = new int?(1),
            Generator = new Generator()
            {
              Id = "1d211f22-72fb-4829-be7d-a5d7ca9a9638",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new StringVariable()
                {
                  Id = "429fb3e0-8393-43ef-b789-3c63336ea813",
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XCN component 3, the given name. It reads column 1 of worksheet
            // Demographics10, while component 1 of XCN comes from the generated digits above.
            Enabled = true,
            DataType = "XCN",
            Component = new int?(3),
            Generator = new Generator()
            {
              Id = "bf567a1b-bc4f-432c-a05f-5804d23e4f1b",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  Id = "58e578fe-f945-4565-89b4-dd77bf9c0b6a",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XPN component 2, the given name. It reads column 1 of worksheet
            // Demographics1. This is the only XPN rule here, so the other XPN components get no
            // default from this list.
            Enabled = true,
            DataType = "XPN",
            Component = new int?(2),
            Generator = new Generator()
            {
              Id = "e8c1d7e5-e2ea-4c55-98de-af4bbd8fea5e",
              Name = string.Empty,
              Format = string.Empty,
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new ExcelFileVariable()
                {
                  Id = "f8c30b29-4293-41fb-81fb-7f15ea8b16ab",
                  LimitationMin = 0.0,
                  LimitationMax = 0.0,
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
          (IDataTypeGenerator) new DataTypeGenerator()
          {
            // Rule for XTN component 7, the local number. This is the only generator here with a
            // non-empty Format and more than one variable. In the composite format "{0}{1}", the
            // placeholders are filled in argument order. If the static "555" fills {0} and four
            // generated digits such as 1234 fill {1}, the result is the seven characters 5551234.
            Enabled = true,
            DataType = "XTN",
            Component = new int?(7),
            Generator = new Generator()
            {
              Id = "71c78db5-f6db-43ce-8417-c876356420c4",
              Name = string.Empty,
              Format = "{0}{1}",
              ValueType = GeneratorValueType.None,
              Variables = new System.Collections.Generic.List<Variable>()
              {
                (Variable) new StaticVariable() { Id = "f3c9ac1a-cbeb-4d10-a831-540f7f5f88d0", ValueContent = "555" },
                (Variable) new StringVariable()
                {
                  // If values are substituted by list position, this variable fills {1}. Moving it
                  // ahead of the static entry would put the four digits before the 555 prefix.
                  // Adding a third variable would need a {2} in Format to appear in the output.
                  Id = "79f4905c-89b5-4703-a6a8-8dfc1b358238",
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
        }
      };
    }
}

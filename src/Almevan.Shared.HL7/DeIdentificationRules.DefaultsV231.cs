/*
 * Builds the default de-identification configuration as one object graph. Field rules are keyed by
 * HL7 segment name and field number, and data-type rules by HL7 data type name and component
 * number. Each rule owns a Generator whose Variables hold the settings for the replacement value:
 * length-limited digit strings, date-time windows, spreadsheet columns, static values or
 * unstructured-data handling. The method only builds and returns objects and does no I/O, so each
 * call gives the caller a new graph it is free to change. Every value is a literal, so two calls
 * yield equal settings and the same Id strings.
 */
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Represents De-Identification rules
    /// </summary>
    public partial class DeIdentificationRules : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Returns a fully populated rules object in one step, with no parameters, state or failure
        /// paths of its own. Exceptions can only come from the constructors and property setters it
        /// calls. Being private and static, it is reached only from inside DeIdentificationRules.
        /// Adding a rule means appending one more initializer to the matching array below.
        /// </summary>
        private static DeIdentificationRules CreateDefaultDeIdentificationRulesV231()
        {
            // Fields and DataTypes are used directly after construction with no null check. The
            // parameterless constructor must therefore leave both collections non-null, or the
            // first AddRange throws a NullReferenceException before anything is returned.
            DeIdentificationRules rules = new DeIdentificationRules();
            // Field rules are aimed at one HL7 segment and field. Every entry here has Enabled set
            // to true and ValueType String. SubComponent is -1 on all of them, and Component is -1
            // on all but the first entry. The entries are written grouped by segment name, with
            // PID-3 placed first. Each Generator is new per entry, so no two rules share a
            // Generator or Variable instance that a later edit could change for both.
            rules.Fields.AddRange(new DeIdentificationField[]
                {
                    new DeIdentificationField { Enabled = true, Segment = "PID", Field = 3, Component = 1, SubComponent = -1,
                        IsId = true,
                        Generator = new Generator
                        {
                            Id = "9061f183-744e-4ff1-a3fd-cef1349e90b7"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // PID-3 is the standard's patient identifier list. It is the
                                    // only field rule with IsId set to true and the only one that
                                    // names a component, 1, instead of -1. Its one StringVariable
                                    // has both length limits at 9 and IncludeDigit as its only
                                    // true character flag. AllowNull is false. Changing Component
                                    // here alters which part of the repeating identifier the rule
                                    // targets, independently of the CX data-type rule further
                                    // down.
                                    Id = "8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "AUT", Field = 3, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "620b6554-8662-415e-86c5-75f36da2b78b"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // AUT-3 gets a single StaticVariable that sets nothing but its
                                    // Id, so ValueContent is left at whatever the StaticVariable
                                    // type defaults to. Compare the TN and XTN-7 rules, which give
                                    // StaticVariable an explicit ValueContent of "555".
                                    Id = "08dac674-0412-4060-a283-e8414eb4d31d"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 8, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "e0f60f18-879e-4fd9-88b2-b54e613295d7"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // GT1-8 is the guarantor's date/time of birth. Its
                                    // DateTimeVariable has limits of -180 and 180 with
                                    // DateModifier Day and reference base Now. Input and output
                                    // patterns are both yyyyMMddHHmmss, a 14-character .NET custom
                                    // format (4+2+2+2+2+2). The sequence settings are filled in,
                                    // but IsSequence is false, as it is on every DateTimeVariable
                                    // in this method.
                                    Id = "9fee97ff-528c-463b-a3d5-9df32a20a375"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 12, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "f197039e-61c6-474a-b47c-c30367bea75a"
                            ,
                            Name = "",
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // GT1-12 is the guarantor's social security number. Format has
                                    // placeholders {0}, {1} and {2}, which line up by index with
                                    // the three StringVariables listed, whose fixed lengths are 3,
                                    // 3 and 4. If each part is filled at its limit, the result is
                                    // 3+1+3+1+4 = 12 characters. Removing or reordering a variable
                                    // means changing the placeholders to match. All three
                                    // variables use digits only and do not allow null.
                                    Id = "1805e30e-0789-4662-a672-003a001d6673"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "db9ef001-901c-4e6a-b985-743a83619bf4"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "233a52c1-12f7-4543-b3a5-0ef520da7179"
                                    ,
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "GT1", Field = 24, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "e0b9f5fe-6ac6-4eae-a4f4-db3a56b07d8f"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // GT1-24 carries the same DateTimeVariable settings as GT1-8:
                                    // a -180 to 180 window in Day units from Now, with
                                    // 14-character yyyyMMddHHmmss patterns in and out. Only the
                                    // Ids differ between the two rules.
                                    Id = "2ce60060-3d19-44ba-8ea8-8c90194ecef7"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 8, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "72345b88-1236-416a-893d-3c53fa740631"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN1-8 is the insurance group number. Like PID-3, it uses one
                                    // StringVariable with both limits at 9 and digits as the only
                                    // enabled character class. Unlike PID-3, it targets the whole
                                    // field (Component -1) and leaves IsId false.
                                    Id = "ca680863-e125-4096-bf04-bd63f9241e34"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 18, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "94133625-f61d-40ef-87ed-55bd027dac5e"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // IN1-18 is the insured's date of birth. It uses the same
                                    // day-based -180 to 180 window from Now as the other
                                    // birth-date fields, with the 14-character yyyyMMddHHmmss
                                    // pattern for both input and output.
                                    Id = "6fd10408-5d05-42ee-9cbc-8e1e2aa805ab"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN1", Field = 36, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "98ac01d5-c679-4f27-b5f6-c686f3ae0e4f"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN1-36 is the policy number. Its nine-digit StringVariable
                                    // settings match those of IN1-8, so both identifiers in the
                                    // IN1 segment get settings of the same shape.
                                    Id = "9f5b6087-4d65-415d-8e89-9696f51b9b27"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 2, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "40f9447c-5635-483e-a6a6-5b788f071081"
                            ,
                            Name = "",
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN2-2 is the insured's social security number. It repeats
                                    // the three-part layout of GT1-12: Format {0}-{1}-{2} over
                                    // digit-only variables of lengths 3, 3 and 4, which is 12
                                    // characters with separators if each part is filled to its
                                    // limit.
                                    Id = "92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "6a31fb06-6990-4437-b119-fb642ef47361"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "a1720102-6eb3-4bbe-a2b8-1cd94fe007e8"
                                    ,
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 6, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "6bb38438-9816-48e5-b7c2-b755a768fb3a"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN2-6 uses a single digits-only StringVariable whose minimum
                                    // and maximum lengths are both 9. The same settings appear on
                                    // IN2-8 and IN2-10 just below, so a change meant for all three
                                    // must be made in each entry.
                                    Id = "2eabbf50-ccac-45b7-9f42-70ad42f9a142"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 8, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "6b88d5f8-cd26-4845-8d97-3cc7103a08c3"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN2-8 has the same nine-digit, digits-only StringVariable
                                    // settings as IN2-6 and IN2-10. AllowNull is false.
                                    Id = "02b08486-af4d-4699-8b83-6536747e3abf"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 10, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "ec4cae5f-ec12-42b3-89e0-5855239a09c0"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // IN2-10 closes the run of three IN2 rules that share the
                                    // nine-digit, digits-only StringVariable settings. Only the
                                    // Ids differ from IN2-6 and IN2-8.
                                    Id = "4f7a2cf5-fb90-4540-abac-0ca3eb711c20"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN2", Field = 12, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "c4356b89-b11c-428f-a0fd-9e9daf9ce1a5"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // IN2-12 is the only field rule whose date patterns are
                                    // yyyyMMdd, which is 8 characters and carries no time part,
                                    // instead of the 14-character yyyyMMddHHmmss used elsewhere.
                                    // Its window is still -180 to 180 in Day units from Now. If
                                    // this field is ever given a time component, both pattern
                                    // strings need changing together.
                                    Id = "1bf503f2-e470-497b-bd8c-c80c8230f073"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMdd",
                                    DateOutputFormat = "yyyyMMdd"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN3", Field = 15, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "0e25456a-139d-4853-a6ae-5f6155619c7c"
                            ,
                           Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // IN3-15 uses a StaticVariable that sets only its Id, the same
                                    // shape as the AUT-3 and IN3-21 rules. Whatever the
                                    // StaticVariable type holds by default is what this rule
                                    // carries.
                                    Id = "9c0a2ccd-18e8-409b-ac48-8cab84e16478"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "IN3", Field = 21, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "07aec389-2bc4-4087-9679-8b8c1580531b"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // IN3-21, like IN3-15, uses a StaticVariable with no
                                    // ValueContent set. The two IN3 rules differ only in field
                                    // number and Ids.
                                    Id = "cf009a02-3bb4-4fc7-ab37-7d71827929b4"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "NK1", Field = 16, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "34b0e38a-0683-42c8-8792-483ecb38af55"
                            ,
                            Name = "",
                          Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // NK1-16 is the next of kin's date/time of birth. It uses the
                                    // shared day-based -180 to 180 window from Now, with
                                    // yyyyMMddHHmmss in and out.
                                    Id = "7b6e1694-ec43-4c59-ad55-02e5309bdd57"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "NK1", Field = 37, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "cc510b51-9f28-442e-9d97-0bff96be4272"
                            ,
                            Name = "",
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // NK1-37 is the contact person's social security number. It
                                    // uses the same {0}-{1}-{2} Format over digit strings of
                                    // lengths 3, 3 and 4 as GT1-12, IN2-2 and PID-19. Keeping all
                                    // four in step is a manual task, since each entry builds its
                                    // own variables.
                                    Id = "ae43334c-8fc4-4003-9e21-84045f6b1aaa"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "9e59d649-6d51-4d72-91e1-528077777bf3"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "c4b28044-b7b9-4664-b4c4-189d80a42c45"
                                    ,
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "OBX", Field = 5, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "e705b6f4-378f-4785-b741-9490b480e667"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new UnstructuredDataVariable
                                {
                                    // OBX-5 is the observation value, whose data type varies from
                                    // message to message. It is the only field rule using an
                                    // UnstructuredDataVariable, which sets nothing but its Id. The
                                    // FT data-type rule further down uses the same variable type
                                    // for the whole value.
                                    Id = "6f6fa53f-8c2c-4ba1-bb10-09bffc18c653"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PID", Field = 7, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "bf38a7a7-fae3-4a51-aa68-9200a920807a"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // PID-7 is the patient's date/time of birth. Its
                                    // DateTimeVariable matches the other birth-date rules: limits
                                    // of -180 and 180 in Day units from Now, with 14-character
                                    // yyyyMMddHHmmss patterns.
                                    Id = "6fdf07ca-d786-48d2-8562-7ddcb8167bdc"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PID", Field = 19, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "11c2d3c6-3e2b-40b8-8f15-a14b788d5872"
                            ,
                            Name = "",
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // PID-19 is the patient's social security number. It uses the
                                    // shared three-part Format {0}-{1}-{2} with digit-only parts
                                    // of lengths 3, 3 and 4. Each variable has its own Id, so this
                                    // rule's parts are distinct objects from those of the
                                    // guarantor, insured and contact SSN rules.
                                    Id = "ae4d7cba-dd90-4b7d-963a-4c7689457da2"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "8ab640f5-3644-42cb-a231-87f101362566"
                                    ,
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                                new StringVariable
                                {
                                    Id = "27407de0-aba3-44bd-aa6a-8b91f5948666"
                                    ,
                                    LimitationMin = 4,
                                    LimitationMax = 4,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                },
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PID", Field = 23, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "4fe437c7-1647-413a-92d4-03020a0d0fda"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // PID-23 is the birth place. It uses a StaticVariable with
                                    // only its Id set, leaving ValueContent at the type's default.
                                    Id = "2fb677b0-089a-420a-b29d-50ea9b2251fe"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PID", Field = 29, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "86ffe2f7-02ca-4bf4-a4e7-d6317e910ed8"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // PID-29 is the patient's death date and time. It uses the
                                    // same day-based -180 to 180 window from Now as the birth
                                    // dates, with yyyyMMddHHmmss in and out.
                                    Id = "254373b0-6c30-449e-ba80-217763b815eb"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PV1", Field = 44, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "ecf39b08-11bb-4b2f-b0cd-05b65996c6af"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // PV1-44 is the admit date/time. Unlike the day-based rules,
                                    // its window is in Hour units, from -168 to 0; 168 hours is 7
                                    // days. The upper limit is 0 rather than a positive number, so
                                    // the configured range reaches from the reference Now back to
                                    // one week before it.
                                    Id = "b1839ce5-0c75-456d-bba0-3f26000b45b0"
                                    ,
                                    LimitationMin = -168,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "PV1", Field = 45, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "e66d9ca7-2a11-4a1e-be98-a16a4dfc1578"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // PV1-45 is the discharge date/time. It mirrors PV1-44 with an
                                    // Hour window of 0 to 168, the opposite side of the reference
                                    // Now. The two ranges meet only at 0, so changing one without
                                    // the other can let the configured windows overlap.
                                    Id = "777b908e-cb1e-4c2f-9f7c-97933f0841fa"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 168,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },

                    new DeIdentificationField { Enabled = true, Segment = "STF", Field = 6, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "958ec1d9-1779-4fe0-bb78-74306f4db93d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // STF-6 is the staff member's date of birth. Its settings are
                                    // the common birth-date configuration: -180 to 180 in Day
                                    // units from Now, with yyyyMMddHHmmss for both parsing and
                                    // output.
                                    Id = "5722c813-79e4-49cc-b882-344d67039292"
                                    ,
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    },
                    new DeIdentificationField { Enabled = true, Segment = "STF", Field = 15, Component = -1, SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "73a601f7-918c-4e9a-ba4a-40cec96b9775"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // STF-15 is the staff e-mail address. This is the last field
                                    // rule, and it uses a StaticVariable with only its Id set. The
                                    // closing brace and the trailing comma after this entry end
                                    // the field array handed to Fields.AddRange.
                                    Id = "a70ec741-e7cc-4570-b491-e3905163a169"
                                }
                            }
                        }
                    },
                });
            // Data-type rules target one HL7 data type name and one component number; FT and TN
            // use -1 instead of a component number. Every entry is Enabled with ValueType String.
            // The types appear in alphabetical order, and components rise within each type.
            // Several types leave some components without a rule, for example AD has no entry for
            // 6 or 7.
            rules.DataTypes.AddRange(new DeIdentificationDataType[]
                {
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 1,
                        Generator = new Generator
                        {
                            Id = "f27452ed-4e22-4ca8-adf2-24099ba2775d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // AD component 1 is the street address. Its ExcelFileVariable
                                    // reads worksheet Demographics1, column 6, of the
                                    // PatientProfile.xlsx path, which begins with the
                                    // %AllUsersProfile% token. Every ExcelFileVariable in this
                                    // method uses this same path string with LimitationMin and
                                    // LimitationMax at 0. Only WorksheetName and ColumnId vary, so
                                    // relocating the workbook means editing each occurrence.
                                    Id = "fd22d3df-b830-4503-a736-ab4d50074d47"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 6
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 2,
                        Generator = new Generator
                        {
                            Id = "04d8d298-64b7-47a3-9be1-91835adc8198"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // AD component 2 is the other designation. It takes a
                                    // StaticVariable with no ValueContent, which breaks the
                                    // spreadsheet-column run between components 1 and 3. XAD and
                                    // LA2 follow the same pattern.
                                    Id = "f8bc993b-f689-4106-b4c9-828e1494f952"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 3,
                        Generator = new Generator
                        {
                            Id = "d3ba85ca-843b-4c18-bb3a-5cefeee58957"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // AD component 3 is the city. It reads Demographics1 column 7,
                                    // one column past component 1. Components 1, 3, 4 and 5 map to
                                    // columns 6, 7, 8 and 9 of the same worksheet.
                                    Id = "7c49fa11-99d6-45b1-a160-6033e94caeef"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 7
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 4,
                        Generator = new Generator
                        {
                            Id = "3619c3b0-6aad-4435-a98c-25f2c8e0ceea"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // AD component 4 is the state or province. It reads
                                    // Demographics1 column 8, keeping the one-column-per-component
                                    // progression that started at column 6.
                                    Id = "3258651a-c136-4193-ac56-fb6d2eb567f7"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 8
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 5,
                        Generator = new Generator
                        {
                            Id = "ce384494-9b92-4491-964d-3fa7406bf33e"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // AD component 5 is the zip or postal code. It reads
                                    // Demographics1 column 9, the last spreadsheet-backed AD
                                    // component.
                                    Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 9
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "AD", Component = 8,
                        Generator = new Generator
                        {
                            Id = "47101bab-2f4b-4b6f-8dd7-513b5620c9ea"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // AD component 8 is the other geographic designation. Like
                                    // component 2, it gets a StaticVariable carrying only its Id,
                                    // and it closes the AD group.
                                    Id = "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "CK", Component = 1,
                        Generator = new Generator
                        {
                            Id = "4ae22a65-75eb-4fda-9c05-eb680a65e391"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // CK component 1 is the ID number. It gets the nine-digit,
                                    // digits-only StringVariable used for most identifier rules in
                                    // both lists. The check digit components that follow it have
                                    // no rule here.
                                    Id = "dbd38995-9054-48d3-a115-65a0bc0972b3"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "CN", Component = 1,
                        Generator = new Generator
                        {
                            Id = "e928aa5b-7c60-43bc-b12a-6d547ff3aeff"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // CN component 1 is the ID number. It uses the same
                                    // nine-digit, digits-only settings as CK-1. The name
                                    // components 2 to 4 follow below.
                                    Id = "ac0c7de4-6c7b-4867-a9b3-99b70370f315"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "CN", Component = 2,
                        Generator = new Generator
                        {
                            Id = "3b080db9-3f5a-436f-9554-49de6fa2c17a"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // CN component 2 is the family name. It reads worksheet
                                    // Demographics2, column 2. Across CN, CNS, PN, PPN, XCN and
                                    // XPN, a name component the standard defines as family name
                                    // maps to column 2, and given name maps to column 1.
                                    Id = "3741282b-4c87-41dc-aa95-e2ba203e095b"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 2
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "CN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "115f345f-dfe5-4ffc-ba97-144d9aa1b161"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // CN component 3 is the given name. It reads column 1 of the
                                    // same Demographics2 worksheet as component 2, so the column
                                    // order is the reverse of the component order.
                                    Id = "47b8fd22-16ef-498d-bee2-4c33b14429ff"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics2",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "CN", Component = 4,
                        Generator = new Generator
                        {
                            Id = "0210622b-c789-4a2c-ba88-7c7248d23687"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // CN component 4 is the middle initial or name. It uses an
                                    // Id-only StaticVariable, the same choice made for the
                                    // middle-name component of CNS, PN, PPN, XCN and XPN.
                                    Id = "6f37558e-c96a-46e5-aee7-45eb9c5d3481"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "CNS", Component = 1,
                        Generator = new Generator
                        {
                            Id = "a81aa39d-61d9-4f3f-a98e-3af244a4cd04"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // CNS component 1 is the ID number. It repeats CN-1's
                                    // nine-digit StringVariable settings under separate Ids.
                                    Id = "1ec08532-1f49-4b73-9c49-6c5952d784fa"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "CNS", Component = 2,
                        Generator = new Generator
                        {
                            Id = "cf03b77e-8226-469f-9986-2a7096fe0f5b"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // CNS component 2 is the family name. It reads column 2, as
                                    // CN-2 does, but from its own worksheet, Demographics3.
                                    Id = "adc7e195-40ea-4a34-b541-e0e5278ff9b7"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "CNS", Component = 3,
                        Generator = new Generator
                        {
                            Id = "e0c0c12e-c0c2-425f-9876-4a8c5222427b"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // CNS component 3 is the given name. It reads Demographics3
                                    // column 1, mirroring CN-3.
                                    Id = "7918506e-3c5c-4500-83b3-5fce3fda2e78"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "CNS", Component = 4,
                        Generator = new Generator
                        {
                            Id = "061a9f8e-c9f0-44ba-95e6-ff6add48b9c0"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // CNS component 4 is the middle initial or name. It uses an
                                    // Id-only StaticVariable and closes the CNS group.
                                    Id = "e68bb3b3-914a-4f0b-8ecb-9a9e5b1e7965"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "CX", Component = 1,
                        Generator = new Generator
                        {
                            Id = "d824d1a0-792f-445e-bf50-20fe23fb8599"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // CX component 1 is the ID. It is the only CX rule, with the
                                    // usual nine-digit, digits-only StringVariable settings. The
                                    // separate PID-3 field rule also targets component 1 and
                                    // carries its own settings.
                                    Id = "ca64682f-fdb7-4661-b329-610c3bffec5c"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "DLN", Component = 1,
                        Generator = new Generator
                        {
                            Id = "4756e979-1605-4910-b09b-3e56329ab77b"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // DLN component 1 is the license number. It uses the standard
                                    // nine-digit, digits-only StringVariable. Component 2, the
                                    // issuing state, has no rule here.
                                    Id = "2c004713-9ced-43d4-8121-83aa7c9ddd3f"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "DLN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "c5b24091-e898-48ea-9eea-c4e3f80eea10"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // DLN component 3 is the expiration date. Its DateTimeVariable
                                    // has the narrowest day window in the method, -7 to 7 days
                                    // from Now, and uses the 8-character yyyyMMdd pattern in and
                                    // out, so no time part is parsed or written.
                                    Id = "f7041c58-158c-4d1e-a5e7-6c26c05f726c"
                                    ,
                                    LimitationMin = -7,
                                    LimitationMax = 7,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Day,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                    DateInputFormat = "yyyyMMdd",
                                    DateOutputFormat = "yyyyMMdd"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "FN", Component = 1,
                        Generator = new Generator
                        {
                            Id = "c900c408-a1e5-4880-bb20-713b94e508e4"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // FN component 1 reads worksheet Demographics4, column 2. That
                                    // is the same column number used for family-name components
                                    // elsewhere, though on a worksheet of its own.
                                    Id = "237c62cf-c67c-45d7-9566-7f56b635cdb2"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "FN", Component = 2,
                        Generator = new Generator
                        {
                            Id = "4b9c335a-2b49-45ff-a831-37efafd16f24"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // FN component 2 uses an Id-only StaticVariable, following the
                                    // pattern where the component after a spreadsheet-backed one
                                    // gets a static value.
                                    Id = "181d58cd-fee5-4aa3-afa8-1eea5132a258"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "FT", Component = -1,
                        Generator = new Generator
                        {
                            Id = "318dd3b9-8a8e-4e8d-8b4b-f9aac4045d20"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new UnstructuredDataVariable
                                {
                                    // FT uses component -1 and a single UnstructuredDataVariable
                                    // with only its Id set. This is the same arrangement as the
                                    // OBX-5 field rule, so both free-text paths share one variable
                                    // type.
                                    Id = "1b3b0935-5990-4e37-a6bd-97b4fc71f43d"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 9,
                        Generator = new Generator
                        {
                            Id = "074d74c4-6019-48fa-b9b3-a2eac08bdc17"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // LA2 component 9 reads Demographics5 column 6. Components 9
                                    // to 13 repeat the AD pattern shifted by eight: columns 6,
                                    // static, 7, 8 and 9, matching AD components 1 to 5. Edits to
                                    // the address mapping usually need to be made in AD, LA2 and
                                    // XAD alike.
                                    Id = "a6f9cef7-7b0e-4d76-a85b-d8c144147510"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics5",
                                    ColumnId = 6
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 10,
                        Generator = new Generator
                        {
                            Id = "0d4dc26b-5109-4090-8ab1-791b9aab0a94"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // LA2 component 10 is the static slot in the shifted address
                                    // pattern, matching AD-2 and XAD-2. It sets only an Id.
                                    Id = "ba1383de-a904-4300-ae3c-ef867d815847"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 11,
                        Generator = new Generator
                        {
                            Id = "adf2ccae-c8a0-4a52-bc70-7d3ee2ea07de"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // LA2 component 11 reads Demographics5 column 7, matching
                                    // AD-3's column on its own worksheet.
                                    Id = "49a25db1-72d2-4694-8031-403df9457f53"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics5",
                                    ColumnId = 7
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 12,
                        Generator = new Generator
                        {
                            Id = "7d57f8e6-9c43-4cfc-8b01-8c975b68a21e"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // LA2 component 12 reads Demographics5 column 8, matching
                                    // AD-4's column.
                                    Id = "06bcf6fe-9415-4f9d-86b9-f7b7fbfc1a8a"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics5",
                                    ColumnId = 8
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "LA2", Component = 13,
                        Generator = new Generator
                        {
                            Id = "61d6fcbe-9bf3-4bd0-80a2-70bae389abc2"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // LA2 component 13 reads Demographics5 column 9, matching
                                    // AD-5. It ends the LA2 group, which has no counterpart here
                                    // for AD-8.
                                    Id = "e204f154-4043-42e0-8ceb-d6b66f74c76d"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics5",
                                    ColumnId = 9
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "PI", Component = 1,
                        Generator = new Generator
                        {
                            Id = "8fc72038-0b8d-41ff-b995-d167f9e91c98"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // PI component 1 is the ID number. It uses the nine-digit,
                                    // digits-only StringVariable shared by the identifier-style
                                    // rules.
                                    Id = "b5b2b17a-be5d-482a-86fb-b9fba85566f4"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "PLN", Component = 1,
                        Generator = new Generator
                        {
                            Id = "f812d2f6-8c1a-456e-a46b-726d7d416514"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // PLN component 1 is the ID number. It carries the same
                                    // nine-digit StringVariable settings as PI-1, with separate
                                    // Ids.
                                    Id = "778a6bc0-b487-418b-9698-7474767da81d"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "PN", Component = 2,
                        Generator = new Generator
                        {
                            Id = "7c987bcf-f22c-40e5-b92e-bd820796cbfe"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // PN component 2 is the given name. It reads worksheet
                                    // Demographics6, column 1. PN component 1, the family name,
                                    // has no rule here.
                                    Id = "dc907b89-4532-4d78-b4da-41b181765fcc"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics6",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "PN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "d35046b8-b03b-4fca-afe9-1186bab37da8"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // PN component 3 is the middle initial or name. It uses an
                                    // Id-only StaticVariable, like the other middle-name
                                    // components.
                                    Id = "c9752ccd-1305-4ba7-8a62-dd402a7fe9f7"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "PPN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "9d6bf8d8-ab05-454f-9e9c-57d853629b3d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // PPN component 3 is the given name. It reads Demographics7,
                                    // column 1. Components 1 and 2 of PPN have no rule in this
                                    // list.
                                    Id = "a77657ab-79d0-4e0b-b711-b37aab9025cb"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics7",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "PPN", Component = 4,
                        Generator = new Generator
                        {
                            Id = "3788a038-2f4f-4a9c-8c0e-e41e08a8c444"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // PPN component 4 is the middle initial or name. It uses an
                                    // Id-only StaticVariable, ending the PPN group.
                                    Id = "a56ec83b-ea6b-4623-ab71-8dcff996cf8b"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "TN", Component = -1,
                        Generator = new Generator
                        {
                            Id = "dc9e956f-713b-4f3f-9537-96c414858cd5"
                            ,
                            Name = "",
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // TN, at component -1, is one of two rules whose
                                    // StaticVariable sets ValueContent, here "555". Format {0}{1}
                                    // has no separator, and its two placeholders line up with the
                                    // static value and the four-digit StringVariable in that
                                    // order. If both parts are filled as set, the result has 3+4 =
                                    // 7 characters. The XTN-7 rule repeats this setup.
                                    Id = "f26ffb36-d2e8-495c-a342-8f23117083d0"
                                    ,
                                    ValueContent = "555"
                                },
                                new StringVariable
                                {
                                    Id = "836938c6-8166-4de5-9642-3bcf82414ce3"
                                    ,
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

                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 1,
                        Generator = new Generator
                        {
                            Id = "e92bbac4-5dbf-4dd5-aa2e-c8c70c6a25c5"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XAD component 1 is the street address. It reads
                                    // Demographics8, column 6, starting the same column mapping as
                                    // AD and LA2: 6, static, 7, 8, 9, then static for component 8.
                                    Id = "5537a3de-c8f9-4fc3-b312-77d8947e734b"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 2,
                        Generator = new Generator
                        {
                            Id = "c921d036-950d-46a0-8fd8-c07a73f18c78"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XAD component 2 is the other designation. It gets an Id-only
                                    // StaticVariable, as AD-2 does.
                                    Id = "0b761376-9475-4891-a43c-1bbf30f1a958"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 3,
                        Generator = new Generator
                        {
                            Id = "c57f6484-1e32-4b24-926e-360052ec4b09"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XAD component 3 is the city. It reads Demographics8 column
                                    // 7.
                                    Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics8",
                                    ColumnId = 7
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 4,
                        Generator = new Generator
                        {
                            Id = "c18e0606-2fdf-40ff-899f-2d7045c3b83c"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XAD component 4 is the state or province. It reads
                                    // Demographics8 column 8.
                                    Id = "a1916473-1dcc-4134-a647-1415afffd80e"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics8",
                                    ColumnId = 8
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 5,
                        Generator = new Generator
                        {
                            Id = "0591f74e-d78e-4f38-8297-f6b7678f2532"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XAD component 5 is the zip or postal code. It reads
                                    // Demographics8 column 9, the last spreadsheet column used for
                                    // XAD.
                                    Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics8",
                                    ColumnId = 9
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XAD", Component = 8,
                        Generator = new Generator
                        {
                            Id = "3a407e4c-059b-4b4c-8b51-d96e4787e3eb"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XAD component 8 is the other geographic designation. It uses
                                    // an Id-only StaticVariable, matching AD-8. Components 6 and 7
                                    // of XAD have no rule.
                                    Id = "be66bcb1-0f16-4a1e-810d-f909506bbde9"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 1,
                        Generator = new Generator
                        {
                            Id = "79230ac2-c7a7-4170-b098-38b71876cd9e"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // XCN component 1 is the ID number. It uses the nine-digit,
                                    // digits-only StringVariable. Component 2, the family name,
                                    // has no rule in this list.
                                    Id = "fa412f93-9a69-4054-b732-08de6bda3cfc"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "a63acff5-7b4d-45cf-a62e-9a272d950acf"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XCN component 3 is the given name. It reads Demographics9,
                                    // column 1, the same column number given-name rules use on
                                    // their own worksheets.
                                    Id = "de5dfdfe-b4c2-4d7e-8487-5fa3a7dbaa4c"
                                    ,
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics9",
                                    ColumnId = 1
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XCN", Component = 4,
                        Generator = new Generator
                        {
                            Id = "3f4bd4e1-bd22-42c4-8182-a17b52ceca39"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XCN component 4 is the middle initial or name. It uses an
                                    // Id-only StaticVariable and ends the XCN group.
                                    Id = "3c52a4cf-9da8-460b-a4b2-c319996bd712"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "XON", Component = 1,
                        Generator = new Generator
                        {
                            Id = "c2efb4b3-aecb-48e4-8d55-8c107721bcf1"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XON component 1 is the organization name. It uses an Id-only
                                    // StaticVariable rather than a spreadsheet column, unlike the
                                    // person-name components.
                                    Id = "0ee48df5-be2b-4220-bac3-20563ed38c22"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XON", Component = 3,
                        Generator = new Generator
                        {
                            Id = "05537ae3-5fab-4aea-8a14-c98cc334106d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // XON component 3 is the ID number. It uses the nine-digit,
                                    // digits-only StringVariable. Component 2 has no rule.
                                    Id = "b102b8f9-23fb-494f-918b-57d16f889d3b"
                                    ,
                                    LimitationMin = 9,
                                    LimitationMax = 9,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "XPN", Component = 2,
                        Generator = new Generator
                        {
                            Id = "cbb01db8-1eb3-4d50-b34d-dacb364f6e0d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // XPN component 2 is the given name. It reads Demographics10,
                                    // column 1. This is the last ExcelFileVariable in the method
                                    // and the highest-numbered worksheet, and it uses the same
                                    // workbook path string as every other spreadsheet rule.
                                    Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "XPN", Component = 3,
                        Generator = new Generator
                        {
                            Id = "b3422ec1-736e-48f3-86d0-38379884f701"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XPN component 3 is the middle initial or name. It uses an
                                    // Id-only StaticVariable. Component 1 of XPN has no rule here.
                                    Id = "e09448f4-9a70-4447-9a44-85e7457cee92"
                                }
                            }
                        }
                    },

                    new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 4,
                        Generator = new Generator
                        {
                            Id = "1835eec0-7bc4-467b-91e4-3e8d416eb57d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XTN component 4 is the e-mail address. It uses a
                                    // StaticVariable with no ValueContent, the same choice as the
                                    // STF-15 field rule.
                                    Id = "24c6ee47-5bb8-4781-9d16-53f3bf8adf97"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 6,
                        Generator = new Generator
                        {
                            Id = "0cf1e606-91b9-45a2-b2b2-99a67c3e722a"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XTN component 6 is the area or city code. It is static with
                                    // no ValueContent, and it sits directly before the component 7
                                    // rule that builds the local number.
                                    Id = "160951f8-ba94-4b08-a19e-4bc617004f17"
                                }
                            }
                        }
                    },
                    new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 7,
                        Generator = new Generator
                        {
                            Id = "741cf08d-6351-4aaa-be94-e02dd8cff7c1"
                            ,
                            Name = "",
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XTN component 7 is the phone number. It repeats the TN
                                    // setup: Format {0}{1}, a StaticVariable with ValueContent
                                    // "555", then a four-digit, digits-only StringVariable. That
                                    // is 7 characters if both parts are filled as set. Changes to
                                    // the TN rule are not picked up here, because each rule builds
                                    // its own variables.
                                    Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f"
                                    ,
                                    ValueContent = "555"
                                },
                                new StringVariable
                                {
                                    Id = "61936a00-8eda-4c31-b37e-b532cf0836c5"
                                    ,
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
                    new DeIdentificationDataType { Enabled = true, DataType = "XTN", Component = 9,
                        Generator = new Generator
                        {
                            Id = "6ee2eb53-77bf-4c6a-896a-b4a2e7dd138d"
                            ,
                            Name = "",
                            Format = "",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable
                                {
                                    // XTN component 9 is the any-text component. It uses an
                                    // Id-only StaticVariable. This is the final data-type rule,
                                    // and the array that follows is closed and passed to
                                    // DataTypes.AddRange.
                                    Id = "33b2e62d-35ec-4123-b301-82bf0673c2b2"
                                }
                            }
                        }
                    },

                });
            // Both lists are filled before the return, so the caller never sees a partly built
            // object. Each call allocates a new graph, so changes a caller makes to the returned
            // rules do not reach later calls.
            return rules;
        }
    }
}

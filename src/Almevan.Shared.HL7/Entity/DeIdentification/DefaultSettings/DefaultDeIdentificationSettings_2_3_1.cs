/*
 * Builds a fresh de-identification configuration for HL7 v2 messages from two rule lists. Field
 * rules are addressed by segment, field and component, and data-type rules by an HL7 data type
 * code and component. Each rule pairs its address with a Generator whose Variables describe the
 * replacement value: fixed-length digit strings, date offsets, numeric ranges, fixed text,
 * spreadsheet lookups or unstructured-text handling. The single factory method creates a new
 * DeIdentificationSettings, appends every field rule, then every data-type rule, and returns it.
 * Nothing is cached or shared between calls. Sample names and addresses come from numbered
 * worksheets of one shared workbook, picked by column number.
 */
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// Stateless static holder for the factory method. It has no fields, so it keeps no shared
    /// instance, and edits one caller makes to the returned settings can never reach another
    /// caller. Every default lives in the object initializers below, so changing a default means
    /// editing the matching initializer. No other code path in this class alters the values.
    /// </summary>
    public static class DefaultDeIdentificationSettings_2_3_1
    {
        /// <summary>
        /// Builds the result in two steps: one AddRange onto result.Fields, then one onto
        /// result.DataTypes, then return. Entries are appended in source order. List position
        /// therefore follows the layout below: the PID-3.1 identifier rule first, then the field
        /// regions alphabetically from AUT to STF, then the data types alphabetically from AD to
        /// XTN. Any code that scans these lists in order sees them in that sequence.
        /// </summary>
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            // A new instance is made on every call. The method appends to Fields and DataTypes
            // rather than assigning them, so both list properties must already be non-null after
            // construction. If either were null, the matching AddRange call below would throw a
            // NullReferenceException before anything was returned.
            DeIdentificationSettings result = new DeIdentificationSettings();

            // Field rules address a location as Segment plus a 1-based Field and Component, as the
            // trailing comments show: PID-3.1 becomes Segment PID, Field 3, Component 1. A value
            // of -1 marks a level that is not narrowed, so PID-7 sets Component -1 to cover the
            // whole field. Every field rule here sets SubComponent to -1, and each rule builds its
            // own Generator and Variable objects, so editing one rule never changes another.
            result.Fields.AddRange(new DeIdentificationField[]
            {
                // PID-3.1 (Patient Id Number)
                new DeIdentificationField()
                {
                    // This patient identifier rule comes before the alphabetical segment regions.
                    // It is the only field rule with IsId set to true; every other field rule sets
                    // IsId false, including PID-2 and PID-4.1. Its generator still has the same
                    // single nine-digit StringVariable used by the other identifier-like fields,
                    // so IsId is the only setting that sets it apart from them.
                    Enabled = true,
                    Name = @"Patient Id Number",
                    Segment = @"PID",
                    Field = 3,
                    Component = 1,
                    SubComponent = -1,
                    IsId = true,
                    Generator = new Generator()
                    {
                        Id = @"Patient Id Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // Both length limits are 9 and only IncludeDigit is true, so the
                                // settings describe a string of exactly nine characters drawn from
                                // digits alone, for example 482917365, with no letters or special
                                // characters. Equal minimum and maximum fix a single length
                                // instead of a range. AllowNull false asks that a value always be
                                // produced rather than an empty one.
                                Id = @"Patient Id Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #region AUT
                // AUT-3 (Authorizing Payor Entity)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Authorizing Payor Entity",
                    Segment = @"AUT",
                    Field = 3,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Authorizing Payor Entity_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The payor entity is replaced through a StaticVariable with no
                                // ValueContent assigned. The TN and XTN component 7 rules, by
                                // contrast, set ValueContent to fixed text. Whatever
                                // StaticVariable holds by default is what this rule carries. The
                                // same bare StaticVariable setup recurs below for organizations,
                                // contacts, middle names, address line two, birth place and
                                // e-mail.
                                Id = @"Authorizing Payor Entity_Variable-1",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region GT1
                // GT1-8 (Guarantor Date/Time Of Birth)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Guarantor Date/Time Of Birth",
                    Segment = @"GT1",
                    Field = 8,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Guarantor Date/Time Of Birth_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // DateModifier Year with limits -180 and 180 and reference base
                                // Now describes an offset counted in whole years on either side of
                                // the current time, a span of 360 years. IsSequence false with
                                // IncrementSequenceValue 0 leaves sequence stepping off. Input and
                                // output both use the .NET pattern yyyyMMddHHmmss: a 14-digit
                                // stamp of year, month, day, 24-hour hour, minute and second. MM
                                // is month and mm is minute, so swapping their case would change
                                // what is parsed and written.
                                Id = @"Guarantor Date/Time Of Birth_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // GT1-12 (Guarantor SSN)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Guarantor SSN",
                    Segment = @"GT1",
                    Field = 12,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Guarantor SSN_Generator",
                        Name = string.Empty,
                        Format = @"{0}-{1}-{2}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // Format {0}-{1}-{2} uses composite placeholders that line up with
                                // the three StringVariables below in list order, joined by
                                // hyphens. Their lengths are pinned at 3, 3 and 4 digits. The
                                // result has the shape ddd-ddd-dddd, for example 123-456-7890: 10
                                // digits plus 2 hyphens, 12 characters in all. Reordering the
                                // variables moves the four-digit group to a different position.
                                Id = @"Guarantor SSN_Variable-1",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Guarantor SSN_Variable-2",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Guarantor SSN_Variable-3",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // GT1-24 (Guarantor Date/Time of Death)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Guarantor Date/Time of Death",
                    Segment = @"GT1",
                    Field = 24,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Guarantor Date/Time of Death_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The death date uses the same year-offset settings as the GT1
                                // birth date: -180 to 180 years from Now, with the 14-digit
                                // pattern on both sides. The two rules are configured
                                // independently and each has its own DateTimeVariable instance.
                                // Nothing in these settings ties the generated death value to the
                                // generated birth value.
                                Id = @"Guarantor Date/Time of Death_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region IN1
                // IN1-8 (Insured's Group Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Insured's Group Number",
                    Segment = @"IN1",
                    Field = 8,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Insured's Group Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The insured's group number uses the nine-digit, digits-only
                                // StringVariable shape shared by the IN1 and IN2 identifier
                                // fields. Each rule creates its own variable, so changing
                                // LimitationMin or LimitationMax here changes only this field.
                                // Keep both limits equal if a fixed-length value is wanted.
                                Id = @"Insured's Group Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // IN1-18 (Insured's Date/Time Of Birth)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Insured's Date/Time Of Birth",
                    Segment = @"IN1",
                    Field = 18,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Insured's Date/Time Of Birth_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // Unlike the GT1, NK1 and PID birth dates, the input pattern here
                                // is the 8-digit yyyyMMdd while the output stays the 14-digit
                                // yyyyMMddHHmmss. A date-only value read with the first pattern is
                                // written back in the second, so the value grows from 8 to 14
                                // characters, with six time digits after the date. The year-offset
                                // range is the usual -180 to 180.
                                Id = @"Insured's Date/Time Of Birth_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMdd",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // IN1-36 (Insured's Policy Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Insured's Policy Number",
                    Segment = @"IN1",
                    Field = 36,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Insured's Policy Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The insured's policy number is also a fixed nine-digit string
                                // with letters and special characters excluded. Compared with the
                                // group number rule above, only the target field number and the
                                // name-based Ids differ. The Id strings follow the rule Name plus
                                // _Generator or _Variable-N, so renaming the field should keep
                                // that pattern consistent.
                                Id = @"Insured's Policy Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region IN2
                // IN2-2 (Insured's SSN)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Insured's SSN",
                    Segment = @"IN2",
                    Field = 2,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Insured's SSN_Generator",
                        Name = string.Empty,
                        Format = @"{0}-{1}-{2}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // Same three-part layout as the guarantor SSN: Format {0}-{1}-{2}
                                // over digit strings of length 3, 3 and 4, giving a 12-character
                                // value such as 987-654-3210. Each part has AllowNull false, so no
                                // group is meant to come out empty and leave a doubled hyphen. The
                                // variable Ids end in -1, -2 and -3, matching placeholder order.
                                Id = @"Insured's SSN_Variable-1",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Insured's SSN_Variable-2",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Insured's SSN_Variable-3",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // IN2-6 (Medicare Health Ins Card Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Medicare Health Ins Card Number",
                    Segment = @"IN2",
                    Field = 6,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Medicare Health Ins Card Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The Medicare card number uses the standard nine-digit numeric
                                // StringVariable. Only IncludeDigit is true, so the configured
                                // character set is digits alone. Both limits are 9, so the
                                // configured length is exactly nine. This rule targets IN2 field 6
                                // as a whole because Component is -1.
                                Id = @"Medicare Health Ins Card Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // IN2-8 (Medicaid Case Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Medicaid Case Number",
                    Segment = @"IN2",
                    Field = 8,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Medicaid Case Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The Medicaid case number follows the same nine-digit,
                                // digits-only setup as the other IN2 identifiers. Component -1
                                // means the replacement covers the full field rather than its
                                // first component. This differs from PID-4.1 or PID-18.1, which
                                // narrow to Component 1.
                                Id = @"Medicaid Case Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // IN2-10 (Military ID Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Military ID Number",
                    Segment = @"IN2",
                    Field = 10,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Military ID Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The military ID number uses the nine-digit numeric string as
                                // well. Because min and max are equal, changing just one of them
                                // would turn the fixed length into a range. Keep both in step to
                                // preserve a fixed width.
                                Id = @"Military ID Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // IN2-12 (Military Organization)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Military Organization",
                    Segment = @"IN2",
                    Field = 12,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Military Organization_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The military organization is handled by a StaticVariable with no
                                // ValueContent, so this field gets the class default instead of
                                // generated text. This matches how other free-text name or
                                // organization values in this method are handled, such as IN3-15,
                                // IN3-21 and XON component 1.
                                Id = @"Military Organization_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // IN2-17 (Military Retire Date)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Military Retire Date",
                    Segment = @"IN2",
                    Field = 17,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Military Retire Date_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // Both date patterns are the 8-digit yyyyMMdd, so this field stays
                                // date-only on both sides; unlike IN1-18, no time part is added.
                                // The offset is still whole years between -180 and 180 around Now.
                                // IncrementSequenceValue 0 and Millisecond for the sequence
                                // modifier match the other non-sequenced date rules.
                                Id = @"Military Retire Date_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMdd",
                                DateOutputFormat = "yyyyMMdd",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region IN3
                // IN3-15 (Certification Contact)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Certification Contact",
                    Segment = @"IN3",
                    Field = 15,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Certification Contact_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The certification contact gets a bare StaticVariable with no
                                // ValueContent. This field is replaced as a whole (Component -1),
                                // so all of its components share that single StaticVariable rather
                                // than being treated one by one.
                                Id = @"Certification Contact_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // IN3-21 (Case Manager)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Case Manager",
                    Segment = @"IN3",
                    Field = 21,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Case Manager_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The case manager, like the certification contact, is replaced as
                                // a whole by a StaticVariable with no ValueContent. Both IN3 rules
                                // share this configuration but build separate variable objects
                                // with their own name-based Ids.
                                Id = @"Case Manager_Variable-1",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region NK1
                // NK1-16 (Contact Person Date/Time Of Birth)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Contact Person Date/Time Of Birth",
                    Segment = @"NK1",
                    Field = 16,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Contact Person Date/Time Of Birth_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The contact person's birth date uses the standard date setup:
                                // reference Now, offset in years between -180 and 180, and the
                                // 14-digit yyyyMMddHHmmss pattern for both input and output. It
                                // mirrors the GT1, PID and STF birth date rules apart from the
                                // segment, field and Ids.
                                Id = @"Contact Person Date/Time Of Birth_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // NK1-37 (Contact Person SSN)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Contact Person SSN",
                    Segment = @"NK1",
                    Field = 37,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Contact Person SSN_Generator",
                        Name = string.Empty,
                        Format = @"{0}-{1}-{2}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The next-of-kin SSN uses the same three digit groups of 3, 3 and
                                // 4 characters joined by Format {0}-{1}-{2}, for example
                                // 555-012-3456 in shape. Field 37 is addressed whole, with
                                // Component -1. All four SSN rules in this method (GT1, IN2, NK1,
                                // PID) share this layout.
                                Id = @"Contact Person SSN_Variable-1",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Contact Person SSN_Variable-2",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Contact Person SSN_Variable-3",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region OBX
                // OBX-5 (Observation Value)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Observation Value",
                    Segment = @"OBX",
                    Field = 5,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Observation Value_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new UnstructuredDataVariable()
                            {
                                // Observation Value is the only field rule that uses
                                // UnstructuredDataVariable. The FT data-type rule uses the same
                                // variable type, also with Component -1. No limits, formats or
                                // flags are set on it here, so its behaviour comes entirely from
                                // the UnstructuredDataVariable class.
                                Id = @"Observation Value_Variable-1",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region PID PatientIdentification
                // PID-2 (Patient Id)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Id",
                    Segment = @"PID",
                    Field = 2,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Id_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // PID-2 is replaced as a whole field with a nine-digit numeric
                                // string. Unlike PID-3.1 it has IsId false, even though both use
                                // identical generator settings. Keep this in mind if code
                                // elsewhere treats rules with IsId differently.
                                Id = @"Patient Id_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // PID-4.1 (Patient Alternate Id)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Alternate Id",
                    Segment = @"PID",
                    Field = 4,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Alternate Id_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // Only component 1 of PID-4 is addressed, so the other components
                                // of the alternate ID keep whatever this rule does not touch. The
                                // replacement is the standard nine-digit, digits-only string.
                                Id = @"Patient Alternate Id_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // PID-5.1 (Patient Last Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Last Name",
                    Segment = @"PID",
                    Field = 5,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Last Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The last name is read from the shared sample workbook, worksheet
                                // Demographics1, column 2. The first name in PID-5.2 reads column
                                // 1 of the same sheet, so component order and column order are
                                // crossed: component 1 to column 2, component 2 to column 1.
                                // Swapping the ColumnId values would swap family and given names.
                                // Limits 0 and 0 with both sequence flags false are the settings
                                // on every ExcelFileVariable in this method.
                                Id = @"Patient Last Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                // PID-5.2 (Patient First Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient First Name",
                    Segment = @"PID",
                    Field = 5,
                    Component = 2,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient First Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The first name comes from column 1 of Demographics1, the sheet
                                // that also feeds PID-5.1 and the PID-11 address columns 6 to 9.
                                // That keeps all patient name and address lookups on a single
                                // worksheet. The FilePath holds a %AllUsersProfile%
                                // environment-variable token in Windows form rather than an
                                // absolute path.
                                Id = @"Patient First Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                // PID-5.3 (Patient Middle Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Middle Name",
                    Segment = @"PID",
                    Field = 5,
                    Component = 3,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Middle Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The middle name is not drawn from the workbook. It gets a bare
                                // StaticVariable with no ValueContent, the same treatment as the
                                // mother and alias middle names in PID-6.3 and PID-9.3.
                                Id = @"Patient Middle Name_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // PID-6.1 (Patient Mother Last Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Mother Last Name",
                    Segment = @"PID",
                    Field = 6,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Mother Last Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The mother's last name reads Demographics2 with the same column
                                // layout as Demographics1: column 2 for last name, column 1 for
                                // first name. The CN data-type rule uses these same two
                                // Demographics2 columns for its components 2 and 3.
                                Id = @"Patient Mother Last Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics2",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                // PID-6.2 (Patient Mother First Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Mother First Name",
                    Segment = @"PID",
                    Field = 6,
                    Component = 2,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Mother First Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The mother's first name comes from column 1 of Demographics2,
                                // mirroring PID-5.2 on the next worksheet. Changing the worksheet
                                // here without changing PID-6.1 would pair the first and last
                                // names from different sheets.
                                Id = @"Patient Mother First Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics2",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                // PID-6.3 (Patient Mother Middle Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Mother Middle Name",
                    Segment = @"PID",
                    Field = 6,
                    Component = 3,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Mother Middle Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // Component 3 of the mother's name is a bare StaticVariable,
                                // matching the patient and alias middle-name rules. No workbook
                                // column is read for middle names anywhere in the field rules.
                                Id = @"Patient Mother Middle Name_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // PID-7 (Patient Date/Time Of Birth)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Date/Time Of Birth",
                    Segment = @"PID",
                    Field = 7,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Date/Time Of Birth_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The patient birth date is the whole PID-7 field, replaced with a
                                // year offset from Now between -180 and 180. The 14-digit
                                // yyyyMMddHHmmss pattern is used for both reading and writing. The
                                // death date in PID-29 has identical settings in its own variable.
                                Id = @"Patient Date/Time Of Birth_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // PID-9.1 (Patient Alias Last Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Alias Last Name",
                    Segment = @"PID",
                    Field = 9,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Alias Last Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The alias last name reads Demographics3 column 2. It again
                                // follows the column-2 last name, column-1 first name layout. The
                                // CNS data-type rule reuses the same two Demographics3 columns for
                                // its components 2 and 3.
                                Id = @"Patient Alias Last Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics3",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                // PID-9.2 (Patient Alias First Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Alias First Name",
                    Segment = @"PID",
                    Field = 9,
                    Component = 2,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Alias First Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The alias first name is column 1 of Demographics3. Patient,
                                // mother and alias names use three separate worksheets
                                // (Demographics1, 2 and 3), so the configured sources differ for
                                // each name set.
                                Id = @"Patient Alias First Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics3",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                // PID-9.3 (Patient Alias Middle Name)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Alias Middle Name",
                    Segment = @"PID",
                    Field = 9,
                    Component = 3,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Alias Middle Name_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The alias middle name gets a bare StaticVariable with no
                                // ValueContent. Like every other component-3 name rule in the
                                // field list, it does not read the workbook.
                                Id = @"Patient Alias Middle Name_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // PID-11.1 (Patient Address Street)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Address Street",
                    Segment = @"PID",
                    Field = 11,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Address Street_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The address components 1, 3, 4 and 5 map to Demographics1
                                // columns 6, 7, 8 and 9, the same sheet as the patient name.
                                // Component 2 is a StaticVariable. The AD data-type rule repeats
                                // this exact column mapping, and XAD and LA2 repeat it on other
                                // sheets.
                                Id = @"Patient Address Street_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 6,
                            }
                        }
                        ),
                    },
                },
                // PID-11.2 (Patient Address Street2)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Address Street2",
                    Segment = @"PID",
                    Field = 11,
                    Component = 2,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Address Street2_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The second street line is a bare StaticVariable rather than a
                                // workbook column, which is why the column sequence jumps from 6
                                // for street to 7 for city. The AD and XAD component 2 rules are
                                // set up the same way.
                                Id = @"Patient Address Street2_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // PID-11.3 (Patient Address City)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Address City",
                    Segment = @"PID",
                    Field = 11,
                    Component = 3,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Address City_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The city reads Demographics1 column 7. Since street, state and
                                // zip read neighbouring columns of the same sheet, moving the data
                                // in the workbook means updating all four ColumnId values
                                // together.
                                Id = @"Patient Address City_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 7,
                            }
                        }
                        ),
                    },
                },
                // PID-11.4 (Patient Address State)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Address State",
                    Segment = @"PID",
                    Field = 11,
                    Component = 4,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Address State_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The state reads Demographics1 column 8. It sits between city (7)
                                // and zip (9) in both the component order and the column order
                                // here.
                                Id = @"Patient Address State_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 8,
                            }
                        }
                        ),
                    },
                },
                // PID-11.5 (Patient Address Zip)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Address Zip",
                    Segment = @"PID",
                    Field = 11,
                    Component = 5,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Address Zip_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // The zip code reads Demographics1 column 9, the last address
                                // column used. No field rule in this method addresses components
                                // above 5 of PID-11.
                                Id = @"Patient Address Zip_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 9,
                            }
                        }
                        ),
                    },
                },
                // PID-13 (Patient Phone Number - Home)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Phone Number - Home",
                    Segment = @"PID",
                    Field = 13,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Phone Number - Home_Generator",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new NumericVariable()
                            {
                                // Format {0}{1} joins the two numbers with no separator. The range
                                // 100 to 999 always gives three digits and 1000000 to 9999999
                                // always gives seven, since both lower bounds already have the
                                // full digit count. The result is ten digits, for example
                                // 3027419308. DecimalScale 0 keeps the values whole.
                                // IncrementSequenceValue is 1, but IsSequence is false.
                                Id = @"Patient Phone Number - Home_Variable-1",
                                LimitationMin = 100,
                                LimitationMax = 999,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                DecimalScale = 0,
                            },
                            new NumericVariable()
                            {
                                Id = @"Patient Phone Number - Home_Variable-2",
                                LimitationMin = 1000000,
                                LimitationMax = 9999999,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                DecimalScale = 0,
                            }
                        }
                        ),
                    },
                },
                // PID-14 (Patient Phone Number - Business)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Phone Number - Business",
                    Segment = @"PID",
                    Field = 14,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Phone Number - Business_Generator",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new NumericVariable()
                            {
                                // The business phone repeats the home phone settings exactly: a
                                // three-digit number from 100 to 999 followed by a seven-digit
                                // number from 1000000 to 9999999, concatenated into ten digits.
                                // The whole field is addressed, with Component -1.
                                Id = @"Patient Phone Number - Business_Variable-1",
                                LimitationMin = 100,
                                LimitationMax = 999,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                DecimalScale = 0,
                            },
                            new NumericVariable()
                            {
                                Id = @"Patient Phone Number - Business_Variable-2",
                                LimitationMin = 1000000,
                                LimitationMax = 9999999,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                IncrementSequenceValue = 1,
                                DecimalScale = 0,
                            }
                        }
                        ),
                    },
                },
                // PID-18.1 (Patient Account)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Account",
                    Segment = @"PID",
                    Field = 18,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Account_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // Only component 1 of the patient account is addressed, using the
                                // nine-digit numeric string. The same digit string shape is used
                                // for the CX component 1 data-type rule.
                                Id = @"Patient Account_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // PID-19 (Patient SSN)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient SSN",
                    Segment = @"PID",
                    Field = 19,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient SSN_Generator",
                        Name = string.Empty,
                        Format = @"{0}-{1}-{2}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The patient SSN uses Format {0}-{1}-{2} over digit strings of
                                // length 3, 3 and 4, giving values like 246-813-5790. The three
                                // variable Ids are numbered in placeholder order, so adding a
                                // fourth group would need both a new variable and a {3} in the
                                // Format.
                                Id = @"Patient SSN_Variable-1",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Patient SSN_Variable-2",
                                LimitationMin = 3,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            },
                            new StringVariable()
                            {
                                Id = @"Patient SSN_Variable-3",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // PID-20.1 (Patient Driver License Number)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Driver License Number",
                    Segment = @"PID",
                    Field = 20,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Driver License Number_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The driver license number is component 1 of PID-20, replaced
                                // with nine digits. The DLN data-type rule configures its
                                // component 1 with the same nine-digit string.
                                Id = @"Patient Driver License Number_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                // PID-20.3 (Patient Driver License Expiration)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Driver License Expiration",
                    Segment = @"PID",
                    Field = 20,
                    Component = 3,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Driver License Expiration_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The expiration date offset is in years, between -30 and 30 from
                                // Now, a narrower range than the ±180 used for birth and death
                                // dates. This rule sets IncrementSequenceValue 1 with a Second
                                // modifier, where other date rules use 0 and Millisecond, but
                                // IsSequence is false here too. The DLN data-type rule uses ±7
                                // years with yyyyMMdd instead.
                                Id = @"Patient Driver License Expiration_Variable-1",
                                LimitationMin = -30,
                                LimitationMax = 30,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 1,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // PID-21.1 (Patient Mother Id)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Mother Id",
                    Segment = @"PID",
                    Field = 21,
                    Component = 1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Mother Id_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The mother's identifier takes component 1 of PID-21 and replaces
                                // it with nine digits. Like PID-2 and PID-4.1, it has IsId false
                                // despite sharing the generator shape of the PID-3.1 rule.
                                Id = @"Patient Mother Id_Variable-1",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },               
                // PID-23 (Patient Birth Place)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Birth Place",
                    Segment = @"PID",
                    Field = 23,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Birth Place_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The birth place is replaced as a whole by a bare StaticVariable.
                                // No workbook column is used, although the address rules draw city
                                // and state values from the workbook.
                                Id = @"Patient Birth Place_Variable-1",
                            }
                        }
                        ),
                    },
                },
                // PID-29 (Patient Date/Time Of Death)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Date/Time Of Death",
                    Segment = @"PID",
                    Field = 29,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Date/Time Of Death_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The death date is set up like PID-7: offset in years between
                                // -180 and 180 from Now, 14-digit input and output. Birth and
                                // death each have their own DateTimeVariable, so the two values
                                // are not linked in these settings.
                                Id = @"Patient Date/Time Of Death_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region PV1
                // PV1-44 (Admit Date/Time)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Visit Admit Date/Time",
                    Segment = @"PV1",
                    Field = 44,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Visit Admit Date/Time_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // DateModifier Hour with limits -168 and 0 confines the admit time
                                // to the week before the reference time: 168 hours is 7 × 24.
                                // Discharge in PV1-45 uses 0 to 168, the week after. The two
                                // configured ranges meet only at offset 0, so they point admission
                                // before discharge.
                                Id = @"Patient Visit Admit Date/Time_Variable-1",
                                LimitationMin = -168,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Hour,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // PV1-45 (Discharge Date/Time)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Patient Visit Discharge Date/Time",
                    Segment = @"PV1",
                    Field = 45,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Patient Visit Discharge Date/Time_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The discharge offset is 0 to 168 hours from Now, the mirror
                                // image of the admit range. If one range is widened, the two can
                                // overlap, and the configured ranges would no longer keep
                                // discharge at or after admit.
                                Id = @"Patient Visit Discharge Date/Time_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 168,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Hour,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region STF
                // STF-6 (Staff member Date/Time Of Birth)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Staff member Date/Time Of Birth",
                    Segment = @"STF",
                    Field = 6,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Staff member Date/Time Of Birth_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // The staff birth date uses the standard ±180-year offset from Now
                                // and the 14-digit pattern. It is configured independently of the
                                // patient and guarantor birth dates, with its own DateTimeVariable
                                // instance.
                                Id = @"Staff member Date/Time Of Birth_Variable-1",
                                LimitationMin = -180,
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss",
                            }
                        }
                        ),
                    },
                },
                // STF-15 (Staff E-Mail Address)
                new DeIdentificationField()
                {
                    Enabled = true,
                    Name = @"Staff E-Mail Address",
                    Segment = @"STF",
                    Field = 15,
                    Component = -1,
                    SubComponent = -1,
                    IsId = false,
                    Generator = new Generator()
                    {
                        Id = @"Staff E-Mail Address_Generator",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The staff e-mail address is replaced as a whole by a bare
                                // StaticVariable. It is the last field rule, closing the STF
                                // region and the Fields list.
                                Id = @"Staff E-Mail Address_Variable-1",
                            }
                        }
                        ),
                    },
                },
                #endregion
            });

            // Data-type rules set no Segment, Field or Name; each names an HL7 data type code and
            // a 1-based Component, or -1 for the whole value as in FT and TN. Their Generator and
            // Variable Ids are opaque strings, unlike the field rules, whose Ids are built from
            // the rule Name plus _Generator or _Variable-N. A new entry needs its own distinct Id
            // strings.
            result.DataTypes.AddRange(new DeIdentificationDataType[]
            {
                #region [AD] Address
                new DeIdentificationDataType()
                {
                    // Enabled is true on every rule in both lists, so all defaults here are
                    // switched on. For AD, components 1, 2, 3, 4, 5 and 8 have rules; components 6
                    // and 7 have none in this list.
                    Enabled = true,
                    DataType = @"AD",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"f27452ed-4e22-4ca8-adf2-24099ba2775d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // AD component 1 reads Demographics1 column 6, the same sheet and
                                // column as the PID-11.1 street rule. The AD and PID-11 settings
                                // therefore point to identical workbook data for street, city,
                                // state and zip.
                                Id = @"fd22d3df-b830-4503-a736-ab4d50074d47",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 6,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"AD",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"04d8d298-64b7-47a3-9be1-91835adc8198",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // AD component 2 is a bare StaticVariable, matching the PID-11.2
                                // field rule. It breaks the column run, so the next component
                                // reads column 7, not 8.
                                Id = @"f8bc993b-f689-4106-b4c9-828e1494f952",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"AD",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"d3ba85ca-843b-4c18-bb3a-5cefeee58957",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // AD component 3 reads Demographics1 column 7, the same source as
                                // PID-11.3.
                                Id = @"7c49fa11-99d6-45b1-a160-6033e94caeef",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 7,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"AD",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"3619c3b0-6aad-4435-a98c-25f2c8e0ceea",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // AD component 4 reads Demographics1 column 8, the same source as
                                // PID-11.4.
                                Id = @"3258651a-c136-4193-ac56-fb6d2eb567f7",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 8,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"AD",
                    Component = 5,
                    Generator = new Generator()
                    {
                        Id = @"ce384494-9b92-4491-964d-3fa7406bf33e",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // AD component 5 reads Demographics1 column 9, the same source as
                                // PID-11.5. It is the last workbook-backed AD component.
                                Id = @"5631f6d8-6def-46b3-9e62-fc83e77ec711",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics1",
                                ColumnId = 9,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"AD",
                    Component = 8,
                    Generator = new Generator()
                    {
                        Id = @"47101bab-2f4b-4b6f-8dd7-513b5620c9ea",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // AD component 8 is a bare StaticVariable. There is no matching
                                // PID-11 field rule for component 8, so this is the only AD
                                // setting with no field-level counterpart here.
                                Id = @"7adb9f20-0cad-4e45-a57c-f1e80cad1ee4",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [CK]
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CK",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"4ae22a65-75eb-4fda-9c05-eb680a65e391",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // The CK type has a rule for component 1 alone, replaced with a
                                // nine-digit numeric string. It uses the same StringVariable
                                // settings as the CN, CNS, CX, PI and PLN component 1 rules.
                                Id = @"dbd38995-9054-48d3-a115-65a0bc0972b3",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [CN] CompositeId
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CN",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"e928aa5b-7c60-43bc-b12a-6d547ff3aeff",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // CN component 1 is the nine-digit numeric string. Components 2
                                // and 3 read names from Demographics2 and component 4 is static,
                                // so the CN rules cover four consecutive components.
                                Id = @"ac0c7de4-6c7b-4867-a9b3-99b70370f315",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CN",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"3b080db9-3f5a-436f-9554-49de6fa2c17a",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // CN component 2 reads Demographics2 column 2, the same sheet and
                                // column as the mother's last name in PID-6.1. Each data type that
                                // draws names from the workbook uses its own numbered worksheet,
                                // and CN uses this one.
                                Id = @"3741282b-4c87-41dc-aa95-e2ba203e095b",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics2",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"115f345f-dfe5-4ffc-ba97-144d9aa1b161",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // CN component 3 reads Demographics2 column 1, the first-name
                                // column. As in the field rules, the lower component takes column
                                // 2 and the higher component takes column 1.
                                Id = @"47b8fd22-16ef-498d-bee2-4c33b14429ff",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics2",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CN",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"0210622b-c789-4a2c-ba88-7c7248d23687",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // CN component 4 is a bare StaticVariable with no ValueContent,
                                // closing the CN region.
                                Id = @"6f37558e-c96a-46e5-aee7-45eb9c5d3481",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [CNS] CompositeId
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CNS",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"a81aa39d-61d9-4f3f-a98e-3af244a4cd04",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // CNS component 1 uses the nine-digit numeric string. The CNS
                                // components follow the same 1 to 4 layout as CN, only on a
                                // different worksheet.
                                Id = @"1ec08532-1f49-4b73-9c49-6c5952d784fa",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CNS",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"cf03b77e-8226-469f-9986-2a7096fe0f5b",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // CNS component 2 reads Demographics3 column 2, the sheet and
                                // column of the alias last name in PID-9.1.
                                Id = @"adc7e195-40ea-4a34-b541-e0e5278ff9b7",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics3",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CNS",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"e0c0c12e-c0c2-425f-9876-4a8c5222427b",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // CNS component 3 reads Demographics3 column 1, matching the alias
                                // first name source.
                                Id = @"7918506e-3c5c-4500-83b3-5fce3fda2e78",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics3",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CNS",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"061a9f8e-c9f0-44ba-95e6-ff6add48b9c0",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // CNS component 4 is a bare StaticVariable, mirroring CN component
                                // 4.
                                Id = @"e68bb3b3-914a-4f0b-8ecb-9a9e5b1e7965",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [CX] ExtendedCompositeIdWithCheckDigit
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"CX",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"d824d1a0-792f-445e-bf50-20fe23fb8599",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // CX has a rule for component 1 alone: a nine-digit numeric
                                // string. Its other components have no data-type rule here.
                                Id = @"ca64682f-fdb7-4661-b329-610c3bffec5c",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [DLN] DriversLicenseNumber
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"DLN",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"4756e979-1605-4910-b09b-3e56329ab77b",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // DLN component 1 is the nine-digit numeric string, the same shape
                                // as the PID-20.1 field rule.
                                Id = @"2c004713-9ced-43d4-8121-83aa7c9ddd3f",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"DLN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"c5b24091-e898-48ea-9eea-c4e3f80eea10",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new DateTimeVariable()
                            {
                                // DLN component 3 uses a year offset between -7 and 7 from Now,
                                // with the 8-digit yyyyMMdd pattern for both input and output.
                                // Compare the PID-20.3 field rule, which uses ±30 years and the
                                // 14-digit pattern with a time part.
                                Id = @"f7041c58-158c-4d1e-a5e7-6c26c05f726c",
                                LimitationMin = -7,
                                LimitationMax = 7,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0d,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Year,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
                                DateInputFormat = "yyyyMMdd",
                                DateOutputFormat = "yyyyMMdd",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [FN] FamilyName
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"FN",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"c900c408-a1e5-4880-bb20-713b94e508e4",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // FN component 1 reads Demographics4 column 2. It keeps the
                                // column-2 convention used for the last-name lookups elsewhere in
                                // this method.
                                Id = @"237c62cf-c67c-45d7-9566-7f56b635cdb2",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics4",
                                ColumnId = 2,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"FN",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"4b9c335a-2b49-45ff-a831-37efafd16f24",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // FN component 2 is a bare StaticVariable. Only components 1 and 2
                                // of FN have rules.
                                Id = @"181d58cd-fee5-4aa3-afa8-1eea5132a258",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [FT] FormattedTextData
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"FT",
                    Component = -1,
                    Generator = new Generator()
                    {
                        Id = @"318dd3b9-8a8e-4e8d-8b4b-f9aac4045d20",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new UnstructuredDataVariable()
                            {
                                // FT is handled as a whole (Component -1) by
                                // UnstructuredDataVariable, the same variable type used for the
                                // OBX-5 field rule. No further settings are given.
                                Id = @"1b3b0935-5990-4e37-a6bd-97b4fc71f43d",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [LA2]
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"LA2",
                    Component = 9,
                    Generator = new Generator()
                    {
                        Id = @"074d74c4-6019-48fa-b9b3-a2eac08bdc17",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // LA2 rules start at component 9. Components 9, 11, 12 and 13 read
                                // Demographics5 columns 6 to 9 and component 10 is static. This
                                // mirrors AD components 1 to 5 shifted by eight: 1 to 9, 2 to 10,
                                // 3 to 11, 4 to 12, 5 to 13.
                                Id = @"a6f9cef7-7b0e-4d76-a85b-d8c144147510",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics5",
                                ColumnId = 6,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"LA2",
                    Component = 10,
                    Generator = new Generator()
                    {
                        Id = @"0d4dc26b-5109-4090-8ab1-791b9aab0a94",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // LA2 component 10 is a bare StaticVariable, the counterpart of AD
                                // component 2. The column run resumes at 7 with component 11.
                                Id = @"ba1383de-a904-4300-ae3c-ef867d815847",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"LA2",
                    Component = 11,
                    Generator = new Generator()
                    {
                        Id = @"adf2ccae-c8a0-4a52-bc70-7d3ee2ea07de",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // LA2 component 11 reads Demographics5 column 7, matching the city
                                // column used by AD and PID-11.3 on their own sheet.
                                Id = @"49a25db1-72d2-4694-8031-403df9457f53",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics5",
                                ColumnId = 7,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"LA2",
                    Component = 12,
                    Generator = new Generator()
                    {
                        Id = @"7d57f8e6-9c43-4cfc-8b01-8c975b68a21e",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // LA2 component 12 reads Demographics5 column 8, the state column
                                // in the shared layout.
                                Id = @"06bcf6fe-9415-4f9d-86b9-f7b7fbfc1a8a",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics5",
                                ColumnId = 8,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"LA2",
                    Component = 13,
                    Generator = new Generator()
                    {
                        Id = @"61d6fcbe-9bf3-4bd0-80a2-70bae389abc2",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // LA2 component 13 reads Demographics5 column 9, the zip column,
                                // and closes the LA2 region. No LA2 rule mirrors AD component 8.
                                Id = @"e204f154-4043-42e0-8ceb-d6b66f74c76d",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics5",
                                ColumnId = 9,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [PI]
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PI",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"8fc72038-0b8d-41ff-b995-d167f9e91c98",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // PI has a rule for component 1 alone, replaced with a nine-digit
                                // numeric string.
                                Id = @"b5b2b17a-be5d-482a-86fb-b9fba85566f4",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [PLN] ProfessionalLicenseNumber
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PLN",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"f812d2f6-8c1a-456e-a46b-726d7d416514",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // PLN has a rule for component 1 alone, also nine digits with
                                // letters and special characters excluded.
                                Id = @"778a6bc0-b487-418b-9698-7474767da81d",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [PN] PersonName
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PN",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"7c987bcf-f22c-40e5-b92e-bd820796cbfe",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // PN rules begin at component 2, which reads Demographics6 column
                                // 1; there is no rule for component 1. So the PN rules draw only
                                // column 1 from the workbook, unlike CN and CNS, which read both
                                // column 1 and column 2.
                                Id = @"dc907b89-4532-4d78-b4da-41b181765fcc",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics6",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"d35046b8-b03b-4fca-afe9-1186bab37da8",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // PN component 3 is a bare StaticVariable. It is the last PN rule.
                                Id = @"c9752ccd-1305-4ba7-8a62-dd402a7fe9f7",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [PPN]
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PPN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"9d6bf8d8-ab05-454f-9e9c-57d853629b3d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // PPN rules begin at component 3, which reads Demographics7 column
                                // 1. Components 1 and 2 have no rules here.
                                Id = @"a77657ab-79d0-4e0b-b711-b37aab9025cb",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics7",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"PPN",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"3788a038-2f4f-4a9c-8c0e-e41e08a8c444",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // PPN component 4 is a bare StaticVariable.
                                Id = @"a56ec83b-ea6b-4623-ab71-8dcff996cf8b",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [TN] TelecommunicationNumber
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"TN",
                    Component = -1,
                    Generator = new Generator()
                    {
                        Id = @"dc9e956f-713b-4f3f-9537-96c414858cd5",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // The whole TN value is built with Format {0}{1}: this
                                // StaticVariable supplies the fixed text 555 as {0}, and a
                                // four-digit StringVariable supplies {1}. The result is seven
                                // characters such as 5550193. TN and XTN component 7 are the only
                                // rules here whose StaticVariable sets ValueContent.
                                Id = @"f26ffb36-d2e8-495c-a342-8f23117083d0",
                                ValueContent = @"555",
                            },
                            new StringVariable()
                            {
                                Id = @"836938c6-8166-4de5-9642-3bcf82414ce3",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [XAD] ExtendedAddress
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"e92bbac4-5dbf-4dd5-aa2e-c8c70c6a25c5",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XAD component 1 reads Demographics8 column 6. XAD follows the AD
                                // layout exactly: components 1, 3, 4 and 5 map to columns 6, 7, 8
                                // and 9, and components 2 and 8 are static. The only difference is
                                // the worksheet.
                                Id = @"5537a3de-c8f9-4fc3-b312-77d8947e734b",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics8",
                                ColumnId = 6,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"c921d036-950d-46a0-8fd8-c07a73f18c78",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XAD component 2 is a bare StaticVariable, the counterpart of AD
                                // component 2 and PID-11.2.
                                Id = @"0b761376-9475-4891-a43c-1bbf30f1a958",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"c57f6484-1e32-4b24-926e-360052ec4b09",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XAD component 3 reads Demographics8 column 7.
                                Id = @"6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics8",
                                ColumnId = 7,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"c18e0606-2fdf-40ff-899f-2d7045c3b83c",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XAD component 4 reads Demographics8 column 8.
                                Id = @"a1916473-1dcc-4134-a647-1415afffd80e",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics8",
                                ColumnId = 8,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 5,
                    Generator = new Generator()
                    {
                        Id = @"0591f74e-d78e-4f38-8297-f6b7678f2532",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XAD component 5 reads Demographics8 column 9.
                                Id = @"2657f11c-53ea-4d45-a35f-a121cfe7b892",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics8",
                                ColumnId = 9,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XAD",
                    Component = 8,
                    Generator = new Generator()
                    {
                        Id = @"3a407e4c-059b-4b4c-8b51-d96e4787e3eb",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XAD component 8 is a bare StaticVariable, matching AD component
                                // 8. Components 6 and 7 have no XAD rule.
                                Id = @"be66bcb1-0f16-4a1e-810d-f909506bbde9",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [XCN] ExtendedCompositeProviderNameAndNumber
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XCN",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"79230ac2-c7a7-4170-b098-38b71876cd9e",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // XCN component 1 is the nine-digit numeric string. Component 2
                                // has no XCN rule, so the rules jump to component 3.
                                Id = @"fa412f93-9a69-4054-b732-08de6bda3cfc",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XCN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"a63acff5-7b4d-45cf-a62e-9a272d950acf",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XCN component 3 reads Demographics9 column 1, the first-name
                                // column. XCN draws only column 1 from the workbook.
                                Id = @"de5dfdfe-b4c2-4d7e-8487-5fa3a7dbaa4c",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics9",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XCN",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"3f4bd4e1-bd22-42c4-8182-a17b52ceca39",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XCN component 4 is a bare StaticVariable, the last XCN rule.
                                Id = @"3c52a4cf-9da8-460b-a4b2-c319996bd712",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [XON] ExtendedCompositeNameAndIdentificationNumberForOrganizations
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XON",
                    Component = 1,
                    Generator = new Generator()
                    {
                        Id = @"c2efb4b3-aecb-48e4-8d55-8c107721bcf1",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XON component 1 is a bare StaticVariable; the organization name
                                // gets no generated text. Component 3 below carries the numeric
                                // part.
                                Id = @"0ee48df5-be2b-4220-bac3-20563ed38c22",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XON",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"05537ae3-5fab-4aea-8a14-c98cc334106d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StringVariable()
                            {
                                // XON component 3 is the nine-digit numeric string. Component 2
                                // has no XON rule.
                                Id = @"b102b8f9-23fb-494f-918b-57d16f889d3b",
                                LimitationMin = 9,
                                LimitationMax = 9,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [XPN] ExtendedPersonName
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XPN",
                    Component = 2,
                    Generator = new Generator()
                    {
                        Id = @"cbb01db8-1eb3-4d50-b34d-dacb364f6e0d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new ExcelFileVariable()
                            {
                                // XPN rules begin at component 2, which reads Demographics10
                                // column 1, following the same pattern as PN with its own
                                // worksheet.
                                Id = @"92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = @"Demographics10",
                                ColumnId = 1,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XPN",
                    Component = 3,
                    Generator = new Generator()
                    {
                        Id = @"b3422ec1-736e-48f3-86d0-38379884f701",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XPN component 3 is a bare StaticVariable.
                                Id = @"e09448f4-9a70-4447-9a44-85e7457cee92",
                            }
                        }
                        ),
                    },
                },
                #endregion
                #region [XTN] ExtendedTelecommunicationNumber
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XTN",
                    Component = 4,
                    Generator = new Generator()
                    {
                        Id = @"1835eec0-7bc4-467b-91e4-3e8d416eb57d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XTN component 4 is a bare StaticVariable. The XTN rules cover
                                // components 4, 6, 7 and 9; components 5 and 8 have none.
                                Id = @"24c6ee47-5bb8-4781-9d16-53f3bf8adf97",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XTN",
                    Component = 6,
                    Generator = new Generator()
                    {
                        Id = @"0cf1e606-91b9-45a2-b2b2-99a67c3e722a",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XTN component 6 is a bare StaticVariable, like component 4.
                                Id = @"160951f8-ba94-4b08-a19e-4bc617004f17",
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XTN",
                    Component = 7,
                    Generator = new Generator()
                    {
                        Id = @"741cf08d-6351-4aaa-be94-e02dd8cff7c1",
                        Name = string.Empty,
                        Format = @"{0}{1}",
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XTN component 7 builds its value like TN: Format {0}{1} joins
                                // the fixed ValueContent 555 with four generated digits into a
                                // seven-character value such as 5558042. The static part comes
                                // first because of its list position and {0}.
                                Id = @"c5d73dd3-4d11-4938-ae77-a8a565df331f",
                                ValueContent = @"555",
                            },
                            new StringVariable()
                            {
                                Id = @"61936a00-8eda-4c31-b37e-b532cf0836c5",
                                LimitationMin = 4,
                                LimitationMax = 4,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false,
                            }
                        }
                        ),
                    },
                },
                new DeIdentificationDataType()
                {
                    Enabled = true,
                    DataType = @"XTN",
                    Component = 9,
                    Generator = new Generator()
                    {
                        Id = @"6ee2eb53-77bf-4c6a-896a-b4a2e7dd138d",
                        Name = string.Empty,
                        Format = string.Empty,
                        ValueType = GeneratorValueType.Static,
                        Variables = new List<Variable>( 
                        new Variable[]
                        {
                            new StaticVariable()
                            {
                                // XTN component 9 is a bare StaticVariable and the last data-type
                                // rule, closing the DataTypes list.
                                Id = @"33b2e62d-35ec-4123-b301-82bf0673c2b2",
                            }
                        }
                        ),
                    },
                },
                #endregion
            });

            // Returns the populated instance. The method keeps no reference to it, so the caller
            // owns it and may add, remove or edit rules without affecting later calls.
            return result;


        }
    }
}

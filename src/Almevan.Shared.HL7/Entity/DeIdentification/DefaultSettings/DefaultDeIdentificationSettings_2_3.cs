/*
 * Builds a fixed, in-memory DeIdentificationSettings object that holds the built-in replacement
 * rules, taking no input and doing no file or network work itself. CreateDefaultSettings fills two
 * lists in turn. Fields holds rules that name a segment code, a field number and a component;
 * DataTypes holds rules that name a data type code and a component. Every rule carries a Generator
 * whose Variables list supplies the pieces of the replacement value; where the generator's Format
 * is set, its indexed placeholders such as {0}{1} line up with those variables in list order. Each
 * call allocates a new object graph, so callers share no state and can edit the result freely. The
 * variables point at workbook columns, empty static values, digit strings, numeric ranges or date
 * windows; reading those sources is left to whatever code consumes these settings.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// A static class with no fields, so nothing is cached between calls. The only entry point is
    /// the factory method below. Any change to the defaults means editing the literal object graph
    /// that method builds, because no rule is loaded from elsewhere.
    /// </summary>
    public static class DefaultDeIdentificationSettings_2_3
    {
        /// <summary>
        /// Returns a new settings object holding 48 field rules and 36 data-type rules. Nothing is
        /// validated or deduplicated here. Fields has several rules on the same segment and field
        /// that differ only by Component (PID fields 5, 6, 9, 11 and 20), and DataTypes has several
        /// rules per type code. Field rule Ids are built as the rule's Name plus a _Generator or
        /// _Variable-N suffix, and data-type Ids are GUID literals. Keeping names unique keeps the
        /// Ids unique, so a new rule needs a Name not used elsewhere.
        /// </summary>
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            // Created first so that both AddRange calls can append to its Fields and DataTypes
            // collections. Nothing here assigns those collections, so this relies on the
            // constructor leaving them non-null. If it does not, the first AddRange throws a
            // NullReferenceException before any rule is stored.
            var settings = new DeIdentificationSettings();

            // The array literal fixes the order of the field rules. It runs PID fields 2 and 3,
            // then GT1, IN1, IN2, IN3, NK1 and OBX, then the remaining PID fields, then PV1 and
            // STF. Any code that walks Fields in order meets the rules in this sequence. Rules for
            // the same segment and field are told apart only by Component, so a new rule with a
            // duplicate segment, field and component triple would sit alongside the existing one
            // rather than replace it.
            settings.Fields.AddRange(
                new[]
                {
                    new DeIdentificationField
                    {
                        // Settings shared by every field rule below: Enabled true, SubComponent
                        // -1, Generator.Name empty and ValueType String. Component is either -1 or
                        // a positive position from 1 to 5, and positive values appear only on PID
                        // rules. IsId is true on this rule and the next (PID fields 2 and 3) and
                        // false on every other field rule. That makes these two the only rules
                        // flagged as identifiers, even though several later rules use the same
                        // generator settings.
                        Enabled = true,
                        Name = "Patient Id",
                        Segment = "PID",
                        Field = 2,
                        Component = -1,
                        SubComponent = -1,
                        IsId = true,
                        Generator = new Generator
                        {
                            Id = "Patient Id_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // A single StringVariable with only IncludeDigit enabled and
                                    // LimitationMin and LimitationMax both set to 9. Because the
                                    // bounds are equal, the limit leaves no range to vary, so
                                    // changing the width means changing both numbers together. The
                                    // same nine-bound, digits-only setup recurs for most
                                    // number-like fields and for several data-type rules.
                                    // AllowNull is false here, as on every StringVariable in this
                                    // method.
                                    Id =  "Patient Id_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Id Number",
                        Segment = "PID",
                        Field = 3,
                        Component = -1,
                        SubComponent = -1,
                        IsId = true,
                        Generator = new Generator
                        {
                            Id = "Patient Id Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Same generator settings as the PID field 2 rule; only the
                                    // field number, Name and Ids differ. This is the second and
                                    // last rule with IsId true, so the two flagged fields get
                                    // matching digit-only generators. A change meant for both must
                                    // be made in both blocks, because they share no object.
                                    Id =  "Patient Id Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Guarantor Date/Time Of Birth",
                        Segment = "GT1",
                        Field = 8,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Guarantor Date/Time Of Birth_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // First date rule. LimitationMin -180 and LimitationMax 180
                                    // are symmetric around zero and paired with
                                    // DateGeneratorInterval.Year and the Now reference base.
                                    // IsSequence is false with an increment of 0, so the sequence
                                    // settings hold neutral values. Input and output share the
                                    // 14-character yyyyMMddHHmmss pattern: a four-digit year, then
                                    // two digits each for month, day, 24-hour hour, minute and
                                    // second. A value read in this form is written back at the
                                    // same width.
                                    Id =  "Guarantor Date/Time Of Birth_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Guarantor SSN",
                        Segment = "GT1",
                        Field = 12,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Guarantor SSN_Generator",
                            Name = String.Empty,
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // First of three digit-only pieces with bounds 3, 3 and 4.
                                    // Read as a .NET composite format string, the generator's
                                    // "{0}-{1}-{2}" has one placeholder per piece in list order.
                                    // Pieces 123, 456 and 7890 would therefore read 123-456-7890:
                                    // 10 digits plus two dashes, 12 characters. Reordering or
                                    // removing a variable changes which piece fills which
                                    // placeholder. Removing one would also leave {2} with no
                                    // matching argument.
                                    Id =  "Guarantor SSN_Variable-1",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Guarantor SSN_Variable-2",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Guarantor SSN_Variable-3",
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
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Guarantor Date/Time of Death",
                        Segment = "GT1",
                        Field = 24,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Guarantor Date/Time of Death_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Same date settings as the guarantor birth rule: ±180 with
                                    // the Year interval from Now and yyyyMMddHHmmss on both sides.
                                    // The birth and death rules for GT1 are separate variables
                                    // with the same window, and nothing in these settings links
                                    // one generated value to the other.
                                    Id =  "Guarantor Date/Time of Death_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Insured's Group Number",
                        Segment = "IN1",
                        Field = 8,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Insured's Group Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable
                                {
                                    // Digit-only StringVariable with both bounds at 9, like the
                                    // patient identifier rules. The rule uses Component -1 instead
                                    // of a component number, as every GT1, IN1, IN2, IN3, NK1,
                                    // OBX, PV1 and STF rule here does.
                                    Id =  "Insured's Group Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Insured's Date/Time Of Birth",
                        Segment = "IN1",
                        Field = 18,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Insured's Date/Time Of Birth_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                    new DateTimeVariable
                                    {
                                        // Unlike most date rules, DateInputFormat is the
                                        // 8-character yyyyMMdd while DateOutputFormat is the
                                        // 14-character yyyyMMddHHmmss. The input and output
                                        // patterns therefore differ by the six time digits.
                                        // Editing one side affects only that side. The range,
                                        // interval and base match the other ±180 Year rules.
                                        Id =  "Insured's Date/Time Of Birth_Variable-1",
                                        LimitationMin = -180,
                                        LimitationMax = 180,
                                        AllowNull = false,
                                        IsSequence = false,
                                        IncrementSequenceValue = 0,
                                        IsSequenceRecycling = false,
                                        DateModifier = DateGeneratorInterval.Year,
                                        DateReferenceBase = DateGeneratorReferenceBase.Now,
                                        IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                        DateInputFormat = "yyyyMMdd",
                                        DateOutputFormat = "yyyyMMddHHmmss"
                                    }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Insured's Policy Number",
                        Segment = "IN1",
                        Field = 36,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Insured's Policy Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Rule on IN1 field 36 with the same digit-only, nine-bound
                                    // variable as the IN1 group number rule. The initializer opens
                                    // on the same line as new StringVariable, which is layout only
                                    // and changes no value.
                                    Id =  "Insured's Policy Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Insured's SSN",
                        Segment = "IN2",
                        Field = 2,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Insured's SSN_Generator",
                            Name = String.Empty,
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Same three-piece digit layout as the guarantor version:
                                    // bounds 3, 3 and 4 behind "{0}-{1}-{2}". The four rules with
                                    // this layout (GT1 field 12, IN2 field 2, NK1 field 37 and PID
                                    // field 19) are independent copies. A change to the layout has
                                    // to be repeated in each of them.
                                    Id =  "Insured's SSN_Variable-1",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Insured's SSN_Variable-2",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Insured's SSN_Variable-3",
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
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Medicare Health Ins Card Number",
                        Segment = "IN2",
                        Field = 6,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Medicare Health Ins Card Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // IN2 field 6 with the nine-bound digit variable. The IN2
                                    // rules at fields 6, 8 and 10 share this exact variable shape
                                    // and differ only in field number, Name and Ids.
                                    Id =  "Medicare Health Ins Card Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Medicaid Case Number",
                        Segment = "IN2",
                        Field = 8,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Medicaid Case Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Same digit-only variable as IN2 field 6, with equal bounds
                                    // of 9 and every letter and special-character class off.
                                    Id =  "Medicaid Case Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Military ID Number",
                        Segment = "IN2",
                        Field = 10,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Military ID Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Last of the three nine-bound IN2 rules. The next IN2 rule
                                    // switches from a generated digit string to a StaticVariable.
                                    Id =  "Military ID Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Military Organization",
                        Segment = "IN2",
                        Field = 12,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Military Organization_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // StaticVariable with only an Id. ValueContent is not
                                    // assigned, so the value comes from whatever the
                                    // StaticVariable type holds by default. Only the TN entry and
                                    // XTN component 7 in DataTypes set ValueContent, both to
                                    // "555". Every other StaticVariable in this method carries
                                    // just an Id.
                                    Id =  "Military Organization_Variable-1"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Military Retire Date",
                        Segment = "IN2",
                        Field = 17,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Military Retire Date_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Date rule on IN2 field 17 that keeps the ±180 Year window
                                    // from Now. It uses yyyyMMdd for both input and output, 8
                                    // characters each, so its patterns contain no hour, minute or
                                    // second part. It is one of the two rules whose input and
                                    // output patterns are both date-only; the other is DLN
                                    // component 3.
                                    Id = "Military Retire Date_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMdd",
                                    DateOutputFormat = "yyyyMMdd"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Certification Contact",
                        Segment = "IN3",
                        Field = 15,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Certification Contact_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // IN3 field 15 gets an Id-only StaticVariable, like the
                                    // military organization rule. Its generator's Format is empty
                                    // and its list holds a single variable.
                                    Id =  "Certification Contact_Variable-1"
                                }                               
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Case Manager",
                        Segment = "IN3",
                        Field = 21,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Case Manager_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // Same static shape as IN3 field 15. These two are the only
                                    // IN3 rules, and both leave ValueContent unset.
                                    Id =  "Case Manager_Variable-1"
                                }                               
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Contact Person Date/Time Of Birth",
                        Segment = "NK1",
                        Field = 16,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Contact Person Date/Time Of Birth_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // NK1 field 16 birth rule with the shared ±180 Year window
                                    // from Now and the 14-character pattern for both input and
                                    // output.
                                    Id = "Contact Person Date/Time Of Birth_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Contact Person SSN",
                        Segment = "NK1",
                        Field = 37,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Contact Person SSN_Generator",
                            Name = String.Empty,
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Third copy of the 3-3-4 digit layout, for NK1 field 37. Each
                                    // value has 10 digits and 2 dashes when the pieces fill
                                    // "{0}-{1}-{2}" in order.
                                    Id =  "Contact Person SSN_Variable-1",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Contact Person SSN_Variable-2",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Contact Person SSN_Variable-3",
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
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Observation Value",
                        Segment = "OBX",
                        Field = 5,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Observation Value_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new UnstructuredDataVariable {
                                    // The only UnstructuredDataVariable in the method, with
                                    // nothing but an Id set. OBX field 5 is therefore the one rule
                                    // whose settings here carry no bounds, patterns, file path or
                                    // static content.
                                    Id = "Observation Value_Variable-1"                                    
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Alternate Id",
                        Segment = "PID",
                        Field = 4,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Alternate Id_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // First PID rule with a positive Component: field 4, component
                                    // 1. Its generator matches the PID field 2 and 3 rules, but
                                    // IsId is false here, so the IsId flag alone tells it apart
                                    // from those two.
                                    Id =  "Patient Alternate Id_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Last Name",
                        Segment = "PID",
                        Field = 5,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Last Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // ExcelFileVariable reading worksheet Demographics1, column 2.
                                    // FilePath starts with the %AllUsersProfile%
                                    // environment-variable token. The doubled backslashes are C#
                                    // escapes, so the string holds single backslashes at run time,
                                    // and the token still has to be expanded by whatever opens the
                                    // file. LimitationMin and LimitationMax are both 0 and
                                    // sequencing is off on every ExcelFileVariable in this method.
                                    Id = "Patient Last Name_Variable-1",
                                    LimitationMin = 0,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName = "Demographics1",
                                    ColumnId = 2
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient First Name",
                        Segment = "PID",
                        Field = 5,
                        Component = 2,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient First Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Same workbook and sheet as the last-name rule, but column 1.
                                    // PID field 5 components 1 and 2 therefore read two columns of
                                    // one worksheet. The first component of every name pair here
                                    // reads column 2 and the next reads column 1, and PID fields 6
                                    // and 9 repeat this on Demographics2 and Demographics3.
                                    Id =  "Patient First Name_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Middle Name",
                        Segment = "PID",
                        Field = 5,
                        Component = 3,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Middle Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // Component 3 of PID field 5 does not read the workbook. It
                                    // uses an Id-only StaticVariable, as component 3 of PID fields
                                    // 6 and 9 also do.
                                    Id =  "Patient Middle Name_Variable-1"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Mother Last Name",
                        Segment = "PID",
                        Field = 6,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Mother Last Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Mother name rules read worksheet Demographics2, a different
                                    // sheet from the patient's own name on Demographics1. This one
                                    // reads column 2, as the other first-of-pair name rules do.
                                    // Because the workbook path is the same string in every
                                    // ExcelFileVariable, only the sheet and column tell these
                                    // sources apart.
                                    Id =  "Patient Mother Last Name_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Mother First Name",
                        Segment = "PID",
                        Field = 6,
                        Component = 2,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Mother First Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Column 1 of Demographics2 for component 2, mirroring the
                                    // patient first-name rule on Demographics1. The CN data-type
                                    // rules at components 2 and 3 point at the same two columns of
                                    // Demographics2, so a column change there affects both lists.
                                    Id =  "Patient Mother First Name_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Mother Middle Name",
                        Segment = "PID",
                        Field = 6,
                        Component = 3,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Mother Middle Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                    new StaticVariable {
                                        // Id-only static rule for component 3 of PID field 6. The
                                        // trailing comma after the Id is allowed in a C# object
                                        // initializer and changes nothing.
                                        Id =  "Patient Mother Middle Name_Variable-1",
                                    }
                                }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Date/Time Of Birth",
                        Segment = "PID",
                        Field = 7,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Date/Time Of Birth_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Patient birth rule with the same ±180 Year window from Now
                                    // and 14-character patterns as the guarantor, contact and
                                    // staff birth rules. All five birth rules are independent
                                    // copies.
                                    Id =  "Patient Date/Time Of Birth_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Alias Last Name",
                        Segment = "PID",
                        Field = 9,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Alias Last Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Alias name rules read worksheet Demographics3, column 2 for
                                    // component 1. The XAD data-type rules also read Demographics3
                                    // (columns 6 to 9), so a change to that sheet's layout touches
                                    // both lists.
                                    Id =  "Patient Alias Last Name_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Alias First Name",
                        Segment = "PID",
                        Field = 9,
                        Component = 2,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Alias First Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Column 1 of Demographics3 for alias component 2, keeping the
                                    // column-2-then-column-1 order used by every name pair in this
                                    // method.
                                    Id =  "Patient Alias First Name_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Alias Middle Name",
                        Segment = "PID",
                        Field = 9,
                        Component = 3,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Alias Middle Name_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                    new StaticVariable {
                                        // Id-only static rule for alias component 3, the third of
                                        // three component-3 name entries in Fields (PID fields 5,
                                        // 6 and 9) handled this way.
                                        Id =  "Patient Alias Middle Name_Variable-1"
                                    }
                                }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Address Street",
                        Segment = "PID",
                        Field = 11,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Address Street_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Address rules read Demographics1 columns 6 to 9 for
                                    // components 1, 3, 4 and 5, while component 2 is static. These
                                    // worksheet and column pairs are the ones the AD data-type
                                    // rules use, so a column move in that sheet has to be matched
                                    // in both places.
                                    Id =  "Patient Address Street_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Address Street2",
                        Segment = "PID",
                        Field = 11,
                        Component = 2,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Address Street2_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // Component 2 of PID field 11 uses an Id-only StaticVariable
                                    // instead of a workbook column. That is why the columns run 6,
                                    // 7, 8, 9 across components 1, 3, 4 and 5 with no column
                                    // assigned to component 2.
                                    Id =  "Patient Address Street2_Variable-1"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Address City",
                        Segment = "PID",
                        Field = 11,
                        Component = 3,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Address City_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Demographics1 column 7 for component 3, the same sheet and
                                    // column as AD component 3 in DataTypes.
                                    Id =  "Patient Address City_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Address State",
                        Segment = "PID",
                        Field = 11,
                        Component = 4,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Address State_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Demographics1 column 8 for component 4, matching AD
                                    // component 4.
                                    Id =  "Patient Address State_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Address Zip",
                        Segment = "PID",
                        Field = 11,
                        Component = 5,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Address Zip_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new ExcelFileVariable
                                {
                                    // Demographics1 column 9 for component 5, matching AD
                                    // component 5. This is the last PID address component read
                                    // from the workbook.
                                    Id =  "Patient Address Zip_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Phone Number - Home",
                        Segment = "PID",
                        Field = 13,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Phone Number - Home_Generator",
                            Name = String.Empty,
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new NumericVariable
                                {
                                    // Two NumericVariables joined by the "{0}{1}" Format. Any
                                    // whole number from 100 to 999 has exactly 3 digits, and any
                                    // from 1000000 to 9999999 has exactly 7. With DecimalScale 0,
                                    // a draw of 415 and 5550123 would give 4155550123: always 10
                                    // digits, with neither piece starting with a zero.
                                    // IncrementSequenceValue is 1 here while IsSequence stays
                                    // false.
                                    Id =  "Patient Phone Number - Home_Variable-1",
                                    LimitationMin = 100,
                                    LimitationMax = 999,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    DecimalScale = 0
                                }
                                ,
                                new NumericVariable
                                {
                                    Id =  "Patient Phone Number - Home_Variable-2",
                                    LimitationMin = 1000000,
                                    LimitationMax = 9999999,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    DecimalScale = 0
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Phone Number - Business",
                        Segment = "PID",
                        Field = 14,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Phone Number - Business_Generator",
                            Name = String.Empty,
                            Format = "{0}{1}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new NumericVariable
                                {
                                    // Same two numeric ranges, DecimalScale and Format as the home
                                    // phone rule. The two rules are separate objects, each with
                                    // its own pair of variables.
                                    Id = "Patient Phone Number - Business_Variable-1",
                                    LimitationMin = 100,
                                    LimitationMax = 999,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    DecimalScale = 0
                                }
                                ,
                                new NumericVariable
                                {
                                    Id =  "Patient Phone Number - Business_Variable-2",
                                    LimitationMin = 1000000,
                                    LimitationMax = 9999999,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IsSequenceRecycling = false,
                                    IncrementSequenceValue = 1,
                                    DecimalScale = 0
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Account",
                        Segment = "PID",
                        Field = 18,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Account_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // PID field 18 component 1 gets the nine-bound digit
                                    // StringVariable used for the other identifier-like fields.
                                    Id =  "Patient Account_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient SSN",
                        Segment = "PID",
                        Field = 19,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient SSN_Generator",
                            Name = String.Empty,
                            Format = "{0}-{1}-{2}",
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // Fourth copy of the 3-3-4 digit layout, on PID field 19 with
                                    // Component -1. It has the same bounds and the same
                                    // "{0}-{1}-{2}" Format as the GT1, IN2 and NK1 copies.
                                    Id =  "Patient SSN_Variable-1",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Patient SSN_Variable-2",
                                    LimitationMin = 3,
                                    LimitationMax = 3,
                                    IncludeLowercaseLetter = false,
                                    IncludeUppercaseLetter = false,
                                    IncludeDigit = true,
                                    IncludeSpecialCharacter = false,
                                    AllowNull = false
                                }
                                ,
                                new StringVariable {
                                    Id =  "Patient SSN_Variable-3",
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
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Driver License Number",
                        Segment = "PID",
                        Field = 20,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Driver License Number_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                    // PID field 20 component 1 with the nine-bound digit variable,
                                    // matching DLN component 1 in DataTypes.
                                    Id =  "Patient Driver License Number_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Driver License Expiration",
                        Segment = "PID",
                        Field = 20,
                        Component = 3,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Driver License Expiration_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // The expiration rule on component 3 uses a narrower ±30 Year
                                    // window from Now. Unlike the other date rules, it sets
                                    // IncrementSequenceValue 1 with a Month increment modifier
                                    // while IsSequence stays false. The DLN component 3 data-type
                                    // rule is narrower again at ±7, and it uses yyyyMMdd instead
                                    // of the 14-character pattern.
                                    Id = "Patient Driver License Expiration_Variable-1",
                                    LimitationMin = -30,
                                    LimitationMax = 30,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 1,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Month,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Mother Id",
                        Segment = "PID",
                        Field = 21,
                        Component = 1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Mother Id_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StringVariable {
                                        // Nine-bound digit rule on PID field 21 component 1. The
                                        // deeper indentation of this initializer has no effect on
                                        // its values.
                                        Id =  "Patient Mother Id_Variable-1",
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
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Birth Place",
                        Segment = "PID",
                        Field = 23,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Birth Place_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // PID field 23 with Component -1 gets an Id-only
                                    // StaticVariable, like the other static rules.
                                    Id =  "Patient Birth Place_Variable-1"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Date/Time Of Death",
                        Segment = "PID",
                        Field = 29,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Date/Time Of Death_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Patient death rule with the same ±180 Year window and
                                    // 14-character patterns as patient birth. The two are
                                    // independent variables, so nothing in these settings ties the
                                    // generated death value to the generated birth value.
                                    Id = "Patient Date/Time Of Death_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Visit Admit Date/Time",
                        Segment = "PV1",
                        Field = 44,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Visit Admit Date/Time_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Admit time uses DateGeneratorInterval.Hour with limits -168
                                    // to 0, so the window ends at zero; 168 hours is 7 days. The
                                    // discharge rule below starts its window at 0, so the two
                                    // ranges meet only at zero. If the limits are offsets from the
                                    // Now base, the admit value cannot fall after the discharge
                                    // value.
                                    Id =  "Patient Visit Admit Date/Time_Variable-1",
                                    LimitationMin = -168,
                                    LimitationMax = 0,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Patient Visit Discharge Date/Time",
                        Segment = "PV1",
                        Field = 45,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Patient Visit Discharge Date/Time_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // Discharge time mirrors admit: Hour interval, limits 0 to 168
                                    // (7 days), Now base and 14-character patterns. Moving the
                                    // shared 0 boundary on either rule would let the two windows
                                    // overlap.
                                    Id =  "Patient Visit Discharge Date/Time_Variable-1",
                                    LimitationMin = 0,
                                    LimitationMax = 168,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Hour,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Staff member Date/Time Of Birth",
                        Segment = "STF",
                        Field = 6,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Staff member Date/Time Of Birth_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new DateTimeVariable
                                {
                                    // STF field 6 birth rule, the last of the ±180 Year window
                                    // rules. Like the others it uses the 14-character pattern for
                                    // both input and output.
                                    Id = "Staff member Date/Time Of Birth_Variable-1",
                                    LimitationMin = -180,
                                    LimitationMax = 180,
                                    AllowNull = false,
                                    IsSequence = false,
                                    IncrementSequenceValue = 0,
                                    IsSequenceRecycling = false,
                                    DateModifier = DateGeneratorInterval.Year,
                                    DateReferenceBase = DateGeneratorReferenceBase.Now,
                                    IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                    DateInputFormat = "yyyyMMddHHmmss",
                                    DateOutputFormat = "yyyyMMddHHmmss"
                                }
                            }
                        }
                    }
                    ,
                    new DeIdentificationField
                    {
                        Enabled = true,
                        Name = "Staff E-Mail Address",
                        Segment = "STF",
                        Field = 15,
                        Component = -1,
                        SubComponent = -1,
                        IsId = false,
                        Generator = new Generator
                        {
                            Id = "Staff E-Mail Address_Generator",
                            Name = String.Empty,
                            Format = String.Empty,
                            ValueType = GeneratorValueType.String,
                            Variables = new List<Variable>
                            {
                                new StaticVariable {
                                    // Last field rule: STF field 15 with an Id-only
                                    // StaticVariable. After this entry the array closes, and the
                                    // single AddRange call appends all 48 field rules at once.
                                    Id = "Staff E-Mail Address_Variable-1"
                                }
                            }
                        }
                    }
                }
            );

            // Rules keyed by a data type code and component instead of a segment and field. Ids
            // here are GUID string literals, and the trailing numbers in the comments count them
            // in order from 0 to 73 across generators and variables. That is 36 generator Ids plus
            // 38 variable Ids, because two generators (TN and XTN component 7) hold two variables
            // each.
            settings.DataTypes.AddRange(
                new[]
                {
                  new DeIdentificationDataType
                  {
                      // Every data-type rule shares the field rules' defaults: Enabled true, empty
                      // Generator.Name and String ValueType. The AD rules cover components 1 to 5
                      // and 8, with no rule for 6 or 7. XAD repeats exactly this component set.
                      Enabled = true,
                      DataType = "AD",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "cb596090-0afe-488a-9fbb-01fc5eaa45a1",//0
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // AD component 1 reads Demographics1 column 6, the same source
                                  // as the PID field 11 component 1 rule.
                                  Id = "fd22d3df-b830-4503-a736-ab4d50074d47",//1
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "AD",
                      Component = 2,
                      Generator = new Generator
                      {
                          Id = "a3dee137-b580-4498-85f1-1f5edc8ac990",//2
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // AD component 2 is static with only an Id, matching PID field
                                  // 11 component 2. The trailing comma is legal in the
                                  // initializer.
                                  Id = "0061a7e6-907d-4269-ac86-2e3742b59359",//3
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "AD",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "c136d09d-49ed-42e8-90a4-f9e57640d050",//4
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // AD component 3 reads Demographics1 column 7, as PID field 11
                                  // component 3 does.
                                  Id = "7c49fa11-99d6-45b1-a160-6033e94caeef",//5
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "AD",
                      Component = 4,
                      Generator = new Generator
                      {
                          Id = "0e0b4152-3435-46cb-a576-dac59792f2bc",//6
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // AD component 4 reads Demographics1 column 8, the same column
                                  // as PID field 11 component 4.
                                  Id = "0e5edc1e-a08f-4395-b1a2-62c29c5bdd51",//7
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "AD",
                      Component = 5,
                      Generator = new Generator
                      {
                          Id = "b40c84a9-2b84-4cd7-95f4-c2a002d0964d",//8
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // AD component 5 reads Demographics1 column 9. This ends the run
                                  // of columns 6 to 9 shared with the PID address rules.
                                  Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711",//9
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "AD",
                      Component = 8,
                      Generator = new Generator
                      {
                          Id = "72b993a0-a403-423a-a266-9cfd7ed1ee10",//10
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // AD component 8 skips past 6 and 7 and uses an Id-only static
                                  // value. XAD component 8 has the same setup.
                                  Id = "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4"//11
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CK",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "69639480-c19a-4aa0-8cee-fc5a2a616e70",//12
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // CK component 1: a digits-only string with both bounds at 9,
                                  // the same StringVariable settings as the identifier-like field
                                  // rules.
                                  Id = "ecbe098a-a45c-4e9c-a381-4230b2e42a33",//13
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CM_PI",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "eb384aa5-6acb-473d-84e0-62797498b2e3",//14
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // CM_PI component 1: the same nine-bound digit variable as CK.
                                  Id = "45b3c979-4d42-4ecb-bd18-6edf6a257551",//15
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CM_PLN",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "17ed0a1e-a8d1-451c-b160-255ede2bfd1d",//16
                          Name = String.Empty,
                          Format =  String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // CM_PLN component 1: the same nine-bound digit variable. The
                                  // extra spaces after Format = and Id = in this block are layout
                                  // only.
                                  Id =  "68b6e515-1444-4473-a445-61554885bb00",//17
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CN",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "f5d248d5-0e81-4fa4-a3a5-45c1f13c7adc",//18
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // CN component 1 is a nine-bound digit string. CN components 2
                                  // and 3 read names from Demographics2, and component 4 is
                                  // static.
                                  Id =  "d29abe99-d5cb-48d7-9f15-e741227976a8",//19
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CN",
                      Component = 2,
                      Generator = new Generator
                      {
                          Id = "a5298138-ce35-4d89-be7d-ea8c6794b694",//20
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // CN component 2 reads Demographics2 column 2, the sheet and
                                  // column the PID field 6 component 1 rule also reads.
                                  Id = "2121d74c-06d6-4805-a613-2322c5a05033",//21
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CN",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "cae68509-d957-4759-aba2-3c63e1808ba2",//22
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // CN component 3 reads Demographics2 column 1, keeping the
                                  // column-2-then-column-1 order of the name pairs.
                                  Id = "15a1762e-ba09-422e-a7dc-e5acf551ba3e",//23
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CN",
                      Component = 4,
                      Generator = new Generator
                      {
                          Id = "4ee6a3b8-2fa4-4531-ae6f-76a9fc5d929e",//24
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // CN component 4 uses an Id-only StaticVariable.
                                  Id =  "7689a426-afdb-4450-a772-073b8d30440b"//25
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "CX",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id= "66d1b858-eaf3-4ac4-9c2f-69aa623666ef",//26
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // CX component 1: nine-bound digit string. The missing space
                                  // before = in the Generator Id line above is layout only.
                                  Id = "ca64682f-fdb7-4661-b329-610c3bffec5c",//27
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "DLN",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "5fccc43f-f50e-4e8d-85ca-e7ca8cf9517d",//28
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // DLN component 1: nine-bound digit string, matching PID field
                                  // 20 component 1 in Fields.
                                  Id = "2c004713-9ced-43d4-8121-83aa7c9ddd3f",//29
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "DLN",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "bf66ca75-51b1-408c-b8b7-d3e5c632862d",//30
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new DateTimeVariable
                              {
                                  // DLN component 3 date: ±7 Year window from Now, with yyyyMMdd
                                  // (8 characters) for both input and output.
                                  // IncrementSequenceValue is 0 with IsSequence false. This is the
                                  // narrowest Year window in the method; the others are ±30 and
                                  // ±180.
                                  Id = "f7041c58-158c-4d1e-a5e7-6c26c05f726c",//31
                                  LimitationMin = -7,
                                  LimitationMax = 7,
                                  AllowNull = false,
                                  IsSequence = false,
                                  IncrementSequenceValue = 0,
                                  IsSequenceRecycling = false,
                                  DateModifier = DateGeneratorInterval.Year,
                                  DateReferenceBase = DateGeneratorReferenceBase.Now,
                                  IncrementSequenceDateModifier = DateGeneratorInterval.Day,
                                  DateInputFormat = "yyyyMMdd",
                                  DateOutputFormat = "yyyyMMdd"
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "TN",
                      Component = -1,
                      Generator = new Generator
                      {
                          Id = "0e0c197d-f815-43ec-a84a-0612e4cc08bc",//32
                          Name = String.Empty,
                          Format = "{0}{1}",
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // TN is the only data-type rule with Component -1. Its "{0}{1}"
                                  // Format has two pieces: a StaticVariable whose ValueContent is
                                  // "555" and a digits-only StringVariable with both bounds at 4.
                                  // Read as a composite format, a result is the three fixed
                                  // characters followed by four digits, such as 5551234, seven
                                  // characters in all. This is the first StaticVariable in the
                                  // method to set ValueContent.
                                  Id= "f26ffb36-d2e8-495c-a342-8f23117083d0",//33
                                  ValueContent = "555"
                              }
                              ,
                              new StringVariable
                              {
                                  Id  = "745f174d-791a-4930-8810-50c48b859d1c",//34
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
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "83592da5-5453-4f2d-9d98-fd135a0dd77b",//35
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XAD component 1 reads Demographics3 column 6. The XAD rules
                                  // mirror the AD rules component for component, but read
                                  // Demographics3 instead of Demographics1.
                                  Id = "5537a3de-c8f9-4fc3-b312-77d8947e734b",//36
                                  LimitationMin = 0,
                                  LimitationMax = 0,
                                  AllowNull = false,
                                  IsSequence = false,
                                  IsSequenceRecycling = false,
                                  FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                  WorksheetName = "Demographics3",
                                  ColumnId = 6
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 2,
                      Generator = new Generator
                      {
                          Id = "03c0ad93-f241-4c1a-bf3a-253625bde56b",//37
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XAD component 2 is static with only an Id, like AD component
                                  // 2.
                                  Id = "4e1ada0b-72d3-4d7d-a86a-41255e472814"//38
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "09140e90-addb-4491-a8fb-0249f375ff00",//39
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XAD component 3 reads Demographics3 column 7.
                                  Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6",//40
                                  LimitationMin = 0,
                                  LimitationMax = 0,
                                  AllowNull = false,
                                  IsSequence = false,
                                  IsSequenceRecycling = false,
                                  FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                  WorksheetName = "Demographics3",
                                  ColumnId = 7
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 4,
                      Generator = new Generator
                      {
                          Id = "548c1219-d54c-45d9-9565-6bbb209e033b",//41
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XAD component 4 reads Demographics3 column 8.
                                  Id = "5cd1a001-3ea9-4bde-9011-fe670719cebf",//42
                                  LimitationMin = 0,
                                  LimitationMax = 0,
                                  AllowNull = false,
                                  IsSequence = false,
                                  IsSequenceRecycling = false,
                                  FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                  WorksheetName = "Demographics3",
                                  ColumnId = 8
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 5,
                      Generator = new Generator
                      {
                          Id = "a86e07be-0833-4f92-bc4d-87acbd0c500d",//43
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XAD component 5 reads Demographics3 column 9, the last
                                  // workbook-backed XAD component.
                                  Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892",//44
                                  LimitationMin = 0,
                                  LimitationMax = 0,
                                  AllowNull = false,
                                  IsSequence = false,
                                  IsSequenceRecycling = false,
                                  FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                  WorksheetName = "Demographics3",
                                  ColumnId = 9
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XAD",
                      Component = 8,
                      Generator = new Generator
                      {
                          Id = "5196b0f1-38fe-442f-b6b0-53ac74698146",//45
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XAD component 8 has an Id-only static value, as AD component 8
                                  // does.
                                  Id = "be66bcb1-0f16-4a1e-810d-f909506bbde9"//46
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XCN",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "28ec741a-0097-4e73-9592-8a21e71bbc90",//47
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StringVariable
                              {
                                  // XCN component 1 is a nine-bound digit string, like CN
                                  // component 1. XCN then reads Demographics4 for components 2 and
                                  // 3, the only rules that use that sheet.
                                  Id = "bf2f1bbe-edca-4d1f-b255-2a0172985baa",//48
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XCN",
                      Component = 2,
                      Generator = new Generator
                      {
                          Id = "1984a172-614d-40ae-b57f-a7e4c603cb6c",//49
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XCN component 2 reads Demographics4 column 2.
                                  Id = "d57f030c-6c29-4d5d-8364-37b92f9b3e86",//50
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XCN",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "e6355019-8553-4dc3-afde-2934528b2461",//51
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XCN component 3 reads Demographics4 column 1, keeping the
                                  // column-2-then-column-1 order of the other name pairs.
                                  Id = "85b1ce7d-0f4a-431b-8e1c-0c93954b2df0",//52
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XCN",
                      Component = 4,
                      Generator = new Generator
                      {
                          Id =  "298f94d7-c8e3-4834-a5cd-d528129a7550",//53
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XCN component 4 uses an Id-only StaticVariable, as CN
                                  // component 4 does.
                                  Id = "3b5f5f96-61d7-48a6-bde2-1164afd5b08b"//54
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XON",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "b9c5a069-3cad-4d29-a3b4-f1e9bbdf0d87",//55
                          Name = String.Empty,
                          Format =  String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XON component 1 uses an Id-only static value. XON has no rule
                                  // for component 2; component 3 comes next.
                                  Id = "a109391b-a251-4b4a-9192-fd33050b3db7"//56
                              }
                          }
                      }
                  }
                  ,
                   new DeIdentificationDataType
                   {
                       Enabled = true,
                       DataType = "XON",
                       Component = 3,
                       Generator = new Generator
                       {
                           Id = "7c36d722-0960-4fa7-8fb0-44085f64eb4f",//57
                           Name = String.Empty,
                           Format = String.Empty,
                           ValueType = GeneratorValueType.String,
                           Variables = new List<Variable>
                           {
                               new StringVariable
                               {
                                   // XON component 3: nine-bound digit string. This entry is
                                   // indented one column deeper than its neighbours, which is
                                   // layout only.
                                   Id = "143765f9-53ff-45dc-ad08-cdc041e94671",//58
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
                   }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XPN",
                      Component = 1,
                      Generator = new Generator
                      {
                          Id = "d5be44a0-56dd-401b-937a-9afac2ce2115",//59
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XPN component 1 reads Demographics5 column 2. The XPN rules
                                  // are the only ones that read Demographics5.
                                  Id = "8c1b72dc-5d99-4a7f-bf61-cbf301a749f3",//60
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XPN",
                      Component = 2,
                      Generator = new Generator
                      {
                          Id = "55db8520-02db-49bd-9b35-c56e1ad1b1f9",//61
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new ExcelFileVariable
                              {
                                  // XPN component 2 reads Demographics5 column 1.
                                  Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",//62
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
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XPN",
                      Component = 3,
                      Generator = new Generator
                      {
                          Id = "32a96eec-7610-4d3d-aa17-55d98c1f01be",//63
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XPN component 3 uses an Id-only static value, matching the
                                  // component-3 name entries in Fields.
                                  Id = "e09448f4-9a70-4447-9a44-85e7457cee92"//64
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XTN",
                      Component = 4,
                      Generator = new Generator
                      {
                          Id = "0b792193-9aa2-435c-a578-a640fef6f260",//65
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // The XTN rules cover components 4, 6, 7 and 9. Components 4, 6
                                  // and 9 are Id-only static values, and only component 7 builds a
                                  // value from two pieces.
                                  Id = "24c6ee47-5bb8-4781-9d16-53f3bf8adf97"//66
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XTN",
                      Component = 6,
                      Generator = new Generator
                      {
                          Id = "922d9bbd-5473-4507-8b4d-2cea7a84260e",//67
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XTN component 6: Id-only static value.
                                  Id = "160951f8-ba94-4b08-a19e-4bc617004f17"//68
                              }
                          }
                      }
                  }
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XTN",
                      Component = 7,
                      Generator = new Generator
                      {
                          Id = "9b937243-0bd9-4810-8573-d7b41c079650",//69
                          Name = String.Empty,
                          Format = "{0}{1}",
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XTN component 7 repeats the TN layout: ValueContent "555"
                                  // followed by a four-digit string under "{0}{1}", giving seven
                                  // characters such as 5551234. The PID phone field rules build 10
                                  // digits from two numeric ranges; this rule instead keeps the
                                  // first three characters fixed.
                                  Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f",//70
                                  ValueContent = "555"
                              }
                              ,
                              new StringVariable
                              {
                                  Id = "a2ff3efe-5ea3-413c-8fe5-f7865c5a0310",//71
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
                  ,
                  new DeIdentificationDataType
                  {
                      Enabled = true,
                      DataType = "XTN",
                      Component = 9,
                      Generator = new Generator
                      {
                          Id = "7e2d8b18-7989-4bf1-a18c-280f25caa4d4",//72
                          Name = String.Empty,
                          Format = String.Empty,
                          ValueType = GeneratorValueType.String,
                          Variables = new List<Variable>
                          {
                              new StaticVariable
                              {
                                  // XTN component 9 is the last data-type rule. After it the array
                                  // closes and DataTypes has received 36 rules.
                                  Id = "421e9826-d57a-4c94-88bf-8a3d0591eed1"//73
                              }
                          }
                      }
                  }
                }
            );

            // Returned as built. No instance is cached, so each call yields a separate object
            // graph that the caller owns.
            return settings;
        }
    }
}

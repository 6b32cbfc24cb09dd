/*
 * Builds the default de-identification rule set for V23 as one fresh DeIdentificationRules object.
 * It fills two lists. Fields gets 26 rules, each keyed by an HL7 segment code and field number.
 * DataTypes gets 36 rules, each keyed by a data-type code and component number. Every rule holds
 * one Generator whose Variables describe how a replacement value is made: random digit strings,
 * shifted dates, spreadsheet lookups, fixed text, or a bare StaticVariable or
 * UnstructuredDataVariable. Nothing is read from disk or shared between calls while building, so
 * callers can change the returned object freely.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Almevan.Shared.HL7
{
    public partial class DeIdentificationRules : IXmlSerializable
    {
        /// <summary>
        /// Returns a newly built rule set on every call. It constructs an empty
        /// DeIdentificationRules, appends the field rules to Fields, appends the data-type rules to
        /// DataTypes, and returns the object. Every rule, Generator and Variable is created with
        /// new inside this body, so no two calls share a mutable object; only immutable string
        /// literals are shared. Being private static, it is reachable only from
        /// DeIdentificationRules itself, including its other partial parts.
        /// </summary>
        private static DeIdentificationRules CreateDefaultDeIdentificationRulesV23()
        {
            // The empty object initializer assigns nothing, so Fields and DataTypes must already
            // hold list instances once the parameterless constructor returns. If either were null,
            // the AddRange call on it below would throw NullReferenceException and no rules would
            // be stored.
            var rules = new DeIdentificationRules { };

            // Fields
            var fields = rules.Fields;

            // Appends the 26 field rules in the order written, after anything the constructor
            // already put in Fields. Every one has Enabled true, Component and SubComponent -1,
            // and a Generator with an empty Name and String ValueType. They differ in Segment,
            // Field, IsId and variables. No Segment/Field pair occurs twice: PID, for example,
            // appears with fields 2, 3, 7, 19, 23 and 29.
            fields.AddRange(new DeIdentificationField[]
            {

            // PID - 2 PID.3 HASH ID
            new DeIdentificationField
            {
                // Enabled is true on this rule and on every rule in both arrays, so all defaults
                // start switched on. IsId is true only here and on the PID field 3 rule that
                // follows. All other field rules, including the PID field 19 rule, set it false,
                // so these two are the only rules marked as identifiers.
                Enabled = true,
                Segment =       "PID",
                Field =         2,
                Component =    -1,
                SubComponent = -1,
                IsId =          true,
                Generator = new Generator
                {
                    Id =      "50012bd9-6b5b-4130-8756-9db0c259cd2f",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Only IncludeDigit is true, so the character pool is the ten digits 0
                            // to 9. LimitationMin and LimitationMax are both 9, which leaves no
                            // room between the bounds. Read as length bounds, that gives nine
                            // digits and 10^9 = 1,000,000,000 possible values. AllowNull false
                            // excludes a null result. Every StringVariable that is alone in its
                            // generator in this file uses this same 9/9 digit-only setup.
                            Id =                "8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // PID - 3 PID.18 HASH ID
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PID",
                Field =         3,
                Component =    -1,
                SubComponent = -1,
                IsId =          true,
                Generator = new Generator
                {
                    Id =      "e0aba022-6077-4bec-9186-29f1e7e30db1",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Same settings as the PID field 2 variable. Only the Field number and
                            // the two Id literals differ. A change to the length or character set
                            // of PID identifiers must therefore be made in both rules to keep them
                            // alike.
                            Id =                "8c21e009-a44f-43a8-bb65-654ad455fc22",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // GT1 - 8 GT1.9
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "GT1",
                Field =         8,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "4ee8e83d-ce02-45ff-a105-780e4b067dcc",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // A date rule with bounds -180 and 180, read with DateModifier Day and
                            // DateReferenceBase Now. From minimum to maximum is 360 units, or 361
                            // whole values counting both ends. IsSequence false,
                            // IncrementSequenceValue 0 and IsSequenceRecycling false leave every
                            // sequence setting off, yet IncrementSequenceDateModifier still names
                            // Day. Input and output both use the 14-character yyyyMMddHHmmss
                            // pattern (four-digit year, month, day, 24-hour hour, minutes,
                            // seconds), so the value written back has the same shape as the value
                            // read.
                            Id =    "9fee97ff-528c-463b-a3d5-9df32a20a375",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // GT1 - 12 GT1.12.1-3 HASH PHONE
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "GT1",
                Field =         12,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "3b5e156c-f4e4-4e61-93e7-08a6c3fc82c3",
                    Name =    string.Empty,
                    Format =  "{0}-{1}-{2}",
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Format {0}-{1}-{2} has three placeholders, and this list holds three
                            // digit-only variables with fixed bounds of 3, 3 and 4. If each
                            // placeholder takes the variable at the same index, as string.Format
                            // would, the result is 3+1+3+1+4 = 12 characters in the shape
                            // NNN-NNN-NNNN. Reordering or removing a variable changes which slot
                            // each part lands in. The same format and 3/3/4 trio recur in the IN2
                            // field 2, NK1 field 37 and PID field 19 rules.
                            Id =                "1805e30e-0789-4662-a672-003a001d6673",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "692097d9-6706-4a0a-88f4-3fcf0e0c5033",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "9759824f-2862-4bc1-b43d-1152567da855",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // GT1 - 24 GT1.20
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "GT1",
                Field =         24,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "5fb57c74-33a8-4264-ba37-4a50e3a391f1",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // Repeats the GT1 field 8 date settings exactly: -180 to 180 in Day
                            // units from Now, with sequences off and the 14-character pattern on
                            // both sides. Only the Field number and the Id literals differ.
                            // AllowNull is false here, as it is on every DateTimeVariable in this
                            // file.
                            Id =    "2ce60060-3d19-44ba-8ea8-8c90194ecef7",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // IN1 - 8 IN1.9
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN1",
                Field =         8,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "caf56f9c-b101-4803-864c-dcd1d5023d00",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // First of three IN1 rules, for fields 8, 18 and 36. It alternates
                            // with the date rule: fields 8 and 36 get this 9-digit numeric
                            // generator and field 18 gets a shifted date. Its ten-symbol pool and
                            // 9/9 bounds give the same 10^9 distinct values as the PID identifier
                            // rules.
                            Id =                "9d825938-1150-487f-8d64-b518414fa03a",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN1 - 18 IN1.16
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN1",
                Field =         18,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "78785c1c-3151-4408-a058-80919bb005ad",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // IN1 field 18 receives the standard ±180-day date variable. The input
                            // pattern is the full 14-character timestamp, so a source value
                            // holding only the 8-character date part does not match this pattern,
                            // unlike the IN2 field 17 rule further down.
                            Id =    "6fd10408-5d05-42ee-9cbc-8e1e2aa805ab",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // IN1 - 36 IN1.18
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN1",
                Field =         36,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "08b993a2-a67a-4bde-a816-d9495a300d80",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // IN1 field 36 uses the same fixed nine-digit digit-only variable as
                            // IN1 field 8. Only the Id literals separate the two, so each rule
                            // still owns its own Generator and StringVariable instances.
                            Id =                "9f5b6087-4d65-415d-8e89-9696f51b9b27",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN2 - 2 IN2.2.1-3 HASH PHONE
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN2",
                Field =         2,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =     "fa8fe452-0b89-4a23-bbef-5d0bf3ffdccd",
                    Name =   string.Empty,
                    Format = "{0}-{1}-{2}",
                    ValueType =  GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Second of the four field rules using the dashed three-part format.
                            // Its variables repeat the GT1 field 12 settings under new Ids: two
                            // 3-digit parts and one 4-digit part. The result is again 12
                            // characters with two hyphens. The Id, Name and Format lines here are
                            // aligned differently, but the values follow the same pattern.
                            Id =                "92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "f2b035b0-190b-4807-b6bc-193e77a3f03f",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "261e140b-dd05-4f61-bc23-89b521e13a73",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN2 - 6 IN2.8
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN2",
                Field =         6,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "4d92450f-c97b-4180-90c0-c4a3b24fb19b",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // IN2 has five field rules: 2, 6, 8, 10 and 17. Fields 6, 8 and 10 in
                            // the middle all get this nine-digit numeric variable. Field 2 gets
                            // the dashed three-part value and field 17 a date-only shift.
                            Id =                "2eabbf50-ccac-45b7-9f42-70ad42f9a142",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN2 - 8 IN2.9
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN2",
                Field =         8,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "5c46ed23-927b-4197-8072-343c853c5abb",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // IN2 field 8 follows the same digit-only 9/9 setup as field 6. A
                            // different digit count for one of these IN2 identifiers would need
                            // only this rule's LimitationMin and LimitationMax changed, and the
                            // two should stay equal to keep the length fixed.
                            Id =                "02b08486-af4d-4699-8b83-6536747e3abf",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN2 - 10 IN2.10
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN2",
                Field =         10,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "f0252e09-0c2f-460d-8d64-f60a0b53f529",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // IN2 field 10 is the last of the three nine-digit IN2 rules. Like
                            // every numeric rule in this file it excludes lowercase, uppercase and
                            // special characters, so the generated value is always numeric text
                            // and never contains letters or punctuation.
                            Id =                "4f7a2cf5-fb90-4540-abac-0ca3eb711c20",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // IN2 - 17 IN2.31
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN2",
                Field =         17,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "7bcd2f13-7146-4c1a-ab71-92e411439a06",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // Unlike every other field date rule, both formats here are the
                            // 8-character yyyyMMdd pattern with no time part. Only the DLN
                            // component 3 data-type rule shares it. The window is still -180 to
                            // 180 days from Now. A 14-character timestamp in this field would not
                            // match the 8-character input pattern.
                            Id =    "e4984d29-4f81-4061-a71d-583d72226f34",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMdd",
                            DateOutputFormat =  "yyyyMMdd",
                        },
                    },
                },
            },

            // IN3 - 15 IN3.42 LEAVE_THIS
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN3",
                Field =         15,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "47012e88-3f45-423a-b062-621604e1a95d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // A StaticVariable that sets only its Id. The TN and XTN component 7
                            // static variables set ValueContent to "555"; this one leaves
                            // ValueContent at whatever the StaticVariable class gives by default.
                            // All 15 bare StaticVariables in this file sit on rules whose comments
                            // read LEAVE_THIS or a spelling of it: four field rules and eleven
                            // data-type rules.
                            Id =    "1f5450dc-1712-4281-9ea8-ea1e94f9c56c",
                        },
                    },
                },
            },

            // IN3 - 21 IN3.47 LEAVE_THIS
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "IN3",
                Field =         21,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "74a29ee9-09d5-49b9-a196-55da183d978f",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // Second bare StaticVariable under IN3, for field 21 after field 15.
                            // The two IN3 rules are built identically apart from the Field number
                            // and Ids, so a change to how IN3 values are kept belongs in both.
                            Id =    "257ad7c0-6674-4b3e-9c53-392b3c537776",
                        },
                    },
                },
            },

            // NK1 - 16 NK1.30
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "NK1",
                Field =         16,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "d471bd9c-dd6c-49b8-83c0-06f107822799",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // NK1 field 16 gets the common ±180-day date variable with the
                            // 14-character pattern. NK1 has only two rules here, for this date and
                            // for the dashed three-part value in field 37.
                            Id =    "3b86dadc-9c19-4262-a65c-f6830719152d",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // NK1 - 37 NK1.40.1 HASH PHONE
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "NK1",
                Field =         37,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "a7aafbb2-200c-4196-b5d8-179895562c90",
                    Name =    string.Empty,
                    Format =  "{0}-{1}-{2}",
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Last copy of the 3/3/4 digit trio under the dashed format. Filled in
                            // order it gives a 12-character value. If this layout ever changes,
                            // the other three copies, in GT1 field 12, IN2 field 2 and PID field
                            // 19, are separate literals and do not follow automatically.
                            Id =                "ac9d6148-265b-4386-b7fb-e62b2881a5c2",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "ab426129-a062-4ca0-b576-f6c167d50dc8",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "de867015-740a-4e7d-8e64-ba456868162d",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // OBX - 5 OBX.5
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "OBX",
                Field =         5,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "ab50b277-00cc-4e18-8605-d205d056901c",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new UnstructuredDataVariable
                        {
                            // The only UnstructuredDataVariable in the file. It sets nothing but
                            // its Id, so everything it does comes from that class. OBX field 5 is
                            // also the only field rule whose generator holds neither a digit
                            // string, a date, nor a StaticVariable.
                            Id =    "6f6fa53f-8c2c-4ba1-bb10-09bffc18c653",
                        },
                    },
                },
            },

            // PID - 7 PID.7
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PID",
                Field =         7,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "95cd788a-d59d-44f5-89a7-414ad7d92c57",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // PID field 7 gets the standard ±180-day date variable. PID has two
                            // date rules, for fields 7 and 29, and both read and write the full
                            // 14-character yyyyMMddHHmmss timestamp.
                            Id =    "6fdf07ca-d786-48d2-8562-7ddcb8167bdc",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // PID - 19 PID.19 HASH ID
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PID",
                Field =         19,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "a02acf4b-7843-40a8-86ad-dd361ec751d9",
                    Name =    string.Empty,
                    Format =  "{0}-{1}-{2}",
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // Same dashed 3/3/4 digit layout as GT1 field 12, giving 12 characters
                            // such as NNN-NNN-NNNN. This rule sets IsId to false, so the
                            // identifier flag stays limited to PID fields 2 and 3, even though
                            // this field also receives a generated numeric value.
                            Id =                "ae4d7cba-dd90-4b7d-963a-4c7689457da2",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "550ba210-8709-42a3-b8c4-701a9d366e3f",
                            LimitationMin =     3,
                            LimitationMax =     3,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                        new StringVariable
                        {
                            Id =                "462a9001-a3df-40f4-b52f-c3fc848355d8",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // PID - 23 PID.9 LEAVE_THIS
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PID",
                Field =         23,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "cad8c722-216c-448f-9e2e-51b7277eb19a",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // PID field 23 carries a bare StaticVariable with no ValueContent. It
                            // is the only PID rule of this kind; the other five PID rules generate
                            // digits or dates.
                            Id =    "7f76bed0-b945-4463-a8a4-2c29ee7f7050",
                        },
                    },
                },
            },

            // PID - 29 PID.29
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PID",
                Field =         29,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "dbc77aed-c7ec-43fd-8861-734ecc858d4e",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // PID field 29 repeats the PID field 7 date settings: -180 to 180 in
                            // Day units from Now, sequences off, and matching 14-character input
                            // and output patterns.
                            Id =    "254373b0-6c30-449e-ba80-217763b815eb",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // PV1 - 44 PV1.44
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PV1",
                Field =         44,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "a7f1d381-4a5e-4fa6-a16e-4a333c67affa",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // An hour-based window. With DateModifier Hour, the bounds -168 and 0
                            // span 168 hours, which is 7 × 24, or seven days' worth, and they lie
                            // wholly at or below zero. The maximum is written as .0, a double
                            // literal equal to 0. IncrementSequenceDateModifier stays Day even
                            // though the main modifier is Hour; with IsSequence false, no sequence
                            // uses it.
                            Id =    "b1839ce5-0c75-456d-bba0-3f26000b45b0",
                            LimitationMin =                 -168,
                            LimitationMax =                 .0   ,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Hour,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // PV1 - 45 PV1.45
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "PV1",
                Field =         45,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "df76e01e-9e2a-40ee-b0b2-8f3ac2c2335e",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // Mirror of the PV1 field 44 window: the bounds 0 and 168 hours lie
                            // wholly at or above zero, so the two PV1 ranges meet only at 0. If
                            // both offsets are drawn from the same reference moment, a field 44
                            // result can never fall after a field 45 result, because any value in
                            // -168..0 is at most any value in 0..168.
                            Id =    "777b908e-cb1e-4c2f-9f7c-97933f0841fa",
                            LimitationMin =                 .0,
                            LimitationMax =                 168,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Hour,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // STF - 6 STF.6
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "STF",
                Field =         6,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "9e20bd22-dffc-4131-b14b-6b67bee0f1b7",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // STF field 6 returns to the standard ±180-day window with the full
                            // timestamp pattern. This makes nine field rules that use the
                            // Day-based ±180 date settings, against the two hour-based PV1 windows
                            // and no others.
                            Id =    "46e0175e-6cb6-433f-913c-957488560f92",
                            LimitationMin =                 -180,
                            LimitationMax =                 180,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMddHHmmss",
                            DateOutputFormat =  "yyyyMMddHHmmss",
                        },
                    },
                },
            },

            // STF - 15 STF.15 LEAVE_THIS
            new DeIdentificationField
            {
                Enabled = true,
                Segment =       "STF",
                Field =         15,
                Component =    -1,
                SubComponent = -1,
                IsId =          false,
                Generator = new Generator
                {
                    Id =      "e2d389b6-dfd8-49e9-aa5b-393a824e1b77",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // Last field rule: STF field 15 keeps a bare StaticVariable. The
                            // closing brace and parenthesis that follow end the array, so a new
                            // field rule must be added before them to land in Fields.
                            Id =    "f6bb9be0-ba63-4890-a1a3-160839588741",
                        },
                    },
                },
            },

            });

            // Data types
            var dataTypes = rules.DataTypes;

            // Appends the 36 data-type rules in the order written, after anything already in
            // DataTypes. Each is keyed by a DataType code and a Component number instead of a
            // segment and field. Component is positive on every rule except TN, which uses -1. A
            // code can appear once per component, for example AD with components 1, 2, 3, 4, 5 and
            // 8, and no DataType/Component pair occurs twice.
            dataTypes.AddRange(new DeIdentificationDataType[] {

            // AD - 1 AD.1 HASH STREET BY COMMON NAME
            new DeIdentificationDataType
            {
                // Data-type rules set no Segment, Field, SubComponent or IsId, so those keep the
                // defaults of DeIdentificationDataType. AD and XAD get parallel sets covering the
                // same components 1, 2, 3, 4, 5 and 8 with the same variable kinds. They differ
                // only in the worksheet they read and in their Id literals.
                Enabled = true,
                DataType = "AD",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "cb596090-0afe-488a-9fbb-01fc5eaa45a1",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // Takes replacement text from a spreadsheet. FilePath is a verbatim
                            // string, so each backslash is literal, and it begins with the
                            // %AllUsersProfile% environment-variable token; whether that token is
                            // expanded is up to the code that opens the file. WorksheetName
                            // Demographics1 and ColumnId 6 select the column. LimitationMin and
                            // LimitationMax are both 0 and the sequence flags are false; unlike
                            // DateTimeVariable, no IncrementSequenceValue is set.
                            Id =   "fd22d3df-b830-4503-a736-ab4d50074d47",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics1",
                            ColumnId =      6,
                        },
                    },
                },
            },

            // AD - 2 AD.2 LEAVE_THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "AD",
                Component = 2,
                Generator = new Generator
                {
                    Id =      "a3dee137-b580-4498-85f1-1f5edc8ac990",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // AD component 2 keeps a bare StaticVariable. Component 2 is the only
                            // AD component below 8 that does not read a spreadsheet column, so the
                            // columns used jump from 6 for component 1 to 7 for component 3.
                            Id =    "0061a7e6-907d-4269-ac86-2e3742b59359",
                        },
                    },
                },
            },


            // AD - 3 AD.3
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "AD",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "c136d09d-49ed-42e8-90a4-f9e57640d050",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // AD component 3 reads column 7 of Demographics1. Every spreadsheet
                            // variable in this file names the same FilePath, so the whole set
                            // depends on that one file. Five worksheets, Demographics1 to
                            // Demographics5, each serve one data type.
                            Id =   "7c49fa11-99d6-45b1-a160-6033e94caeef",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics1",
                            ColumnId =      7,
                        },
                    },
                },
            },

            // AD - 4 AD.4
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "AD",
                Component = 4,
                Generator = new Generator
                {
                    Id =      "0e0b4152-3435-46cb-a576-dac59792f2bc",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // AD component 4 reads column 8 of Demographics1. For components 3, 4
                            // and 5 the column number is the component plus 4 (3→7, 4→8, 5→9).
                            // Component 1 breaks that rule by reading column 6.
                            Id =   "0e5edc1e-a08f-4395-b1a2-62c29c5bdd51",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics1",
                            ColumnId =      8,
                        },
                    },
                },
            },

            // AD - 5 AD.5
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "AD",
                Component = 5,
                Generator = new Generator
                {
                    Id =      "b40c84a9-2b84-4cd7-95f4-c2a002d0964d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // AD component 5 reads column 9, the highest column any rule here
                            // uses. Whether ColumnId counts from 0 or 1 is decided by the
                            // spreadsheet-reading code, so renumbering columns in the file means
                            // updating these ColumnId values together.
                            Id =   "5631f6d8-6def-46b3-9e62-fc83e77ec711",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics1",
                            ColumnId =      9,
                        },
                    },
                },
            },

            // AD - 8 AD.8 LEAVE_THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "AD",
                Component = 8,
                Generator = new Generator
                {
                    Id =      "72b993a0-a403-423a-a266-9cfd7ed1ee10",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // AD component 8 ends the AD rules with a bare StaticVariable, as
                            // component 2 does. AD therefore has four spreadsheet-backed
                            // components and two kept by bare statics.
                            Id =    "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4",
                        },
                    },
                },
            },

            // CK - 1 CK.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CK",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "69639480-c19a-4aa0-8cee-fc5a2a616e70",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // CK component 1 gets the 9-digit, digits-only generator. It is one of
                            // eight data-type rules using that variable: CK, CM_PI, CM_PLN, CN,
                            // CX, DLN and XCN at component 1, plus XON at component 3.
                            Id =                "ecbe098a-a45c-4e9c-a381-4230b2e42a33",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // CM_PI - 1 CM_PI.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CM_PI",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "eb384aa5-6acb-473d-84e0-62797498b2e3",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // CM_PI component 1 repeats the nine-digit numeric settings. The code
                            // contains an underscore and is compared as a plain string, so it must
                            // match exactly, underscore and case included, wherever data types are
                            // looked up.
                            Id =                "45b3c979-4d42-4ecb-bd18-6edf6a257551",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // CM_PLN - 1 CM_PLN.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CM_PLN",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "17ed0a1e-a8d1-451c-b160-255ede2bfd1d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // CM_PLN component 1 uses the same fixed-length numeric variable as
                            // CM_PI. Both codes have only this one rule, so their other components
                            // are not covered by any rule in this file.
                            Id =                "68b6e515-1444-4473-a445-61554885bb00",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // CN - 1 CN.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CN",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "f5d248d5-0e81-4fa4-a3a5-45c1f13c7adc",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // CN component 1 gets the nine-digit numeric generator, while
                            // components 2 and 3 read spreadsheet columns and component 4 keeps a
                            // bare static. The same four-part split is repeated for XCN with
                            // components 1 to 4.
                            Id =                "d29abe99-d5cb-48d7-9f15-e741227976a8",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // CN - 2 CN.2
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CN",
                Component = 2,
                Generator = new Generator
                {
                    Id =      "a5298138-ce35-4d89-be7d-ea8c6794b694",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // Column order runs opposite to component order. Component 2 reads
                            // column 2 of Demographics2 and component 3 reads column 1. XCN
                            // repeats this 2-then-1 layout on Demographics4, and XPN does the same
                            // on Demographics5 for its components 1 and 2.
                            Id =   "2121d74c-06d6-4805-a613-2322c5a05033",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics2",
                            ColumnId =      2,
                        },
                    },
                },
            },

            // CN - 3 CN.3
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CN",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "cae68509-d957-4759-aba2-3c63e1808ba2",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // CN component 3 reads column 1 of Demographics2. Swapping the
                            // ColumnId values of the two CN spreadsheet rules would exchange which
                            // spreadsheet column feeds which component.
                            Id =   "15a1762e-ba09-422e-a7dc-e5acf551ba3e",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics2",
                            ColumnId =      1,
                        },
                    },
                },
            },

            // CN - 4 CN.4 LEAVE_THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CN",
                Component = 4,
                Generator = new Generator
                {
                    Id =      "4ee6a3b8-2fa4-4531-ae6f-76a9fc5d929e",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // CN component 4 keeps a bare StaticVariable, matching XCN component 4
                            // further down.
                            Id =    "7689a426-afdb-4450-a772-073b8d30440b",
                        },
                    },
                },
            },

            // CX -1 CX.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "CX",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "66d1b858-eaf3-4ac4-9c2f-69aa623666ef",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // CX has a single rule, for component 1, with the common nine-digit
                            // numeric variable. The comment above it writes the component number
                            // as "-1", but the code sets Component to 1.
                            Id =                "ca64682f-fdb7-4661-b329-610c3bffec5c",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // DLN - 1 DLN.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "DLN",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "5fccc43f-f50e-4e8d-85ca-e7ca8cf9517d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // DLN component 1 is numeric with nine digits. DLN also has a
                            // component 3 date rule, so component 2 is the one DLN component in
                            // that range with no rule.
                            Id =                "2c004713-9ced-43d4-8121-83aa7c9ddd3f",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // DLN - 3 DLN.3
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "DLN",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "bf66ca75-51b1-408c-b8b7-d3e5c632862d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new DateTimeVariable
                        {
                            // A narrower window than the ±180 date rules: -7 to 7 in Day units
                            // spans 14 days, or 15 whole values counting both ends. Both formats
                            // are the 8-character yyyyMMdd pattern, as in the IN2 field 17 rule.
                            // This is the only DateTimeVariable among the data-type rules.
                            Id =    "f7041c58-158c-4d1e-a5e7-6c26c05f726c",
                            LimitationMin =                 -7,
                            LimitationMax =                 7,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IncrementSequenceValue =        .0,
                            IsSequenceRecycling =           false,

                            DateModifier =                  DateGeneratorInterval.Day,
                            DateReferenceBase =             DateGeneratorReferenceBase.Now,
                            IncrementSequenceDateModifier = DateGeneratorInterval.Day,

                            DateInputFormat =   "yyyyMMdd",
                            DateOutputFormat =  "yyyyMMdd",
                        },
                    },
                },
            },

            // TN - 16 TN.1-2
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "TN",
                Component = -1,
                Generator = new Generator
                {
                    Id =      "0e0c197d-f815-43ec-a84a-0612e4cc08bc",
                    Name =    string.Empty,
                    Format =  "{0}{1}",
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // The first of two rules that join a fixed prefix to a digit string.
                            // ValueContent "555" fills the first slot and a fixed 4-digit,
                            // digits-only StringVariable fills the second. Format {0}{1} puts
                            // nothing between them, so in list order the result is 3 + 4 = 7
                            // characters in the shape 555NNNN. TN uses Component -1, unlike every
                            // other data-type rule.
                            Id =            "f26ffb36-d2e8-495c-a342-8f23117083d0",
                            ValueContent =  "555",
                         },
                        new StringVariable
                        {
                            Id =                "745f174d-791a-4930-8810-50c48b859d1c",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // XAD - 1 XAD.1 HASH STREET BY COMMON NAME
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "83592da5-5453-4f2d-9d98-fd135a0dd77b",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XAD component 1 reads column 6, but of Demographics3 instead of the
                            // Demographics1 sheet that AD uses. The column numbers for XAD
                            // components 1, 3, 4 and 5 are the same as AD's (6, 7, 8, 9), so the
                            // two sheets are expected to share a column layout.
                            Id =   "5537a3de-c8f9-4fc3-b312-77d8947e734b",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics3",
                            ColumnId =      6,
                        },
                    },
                },
            },

            // XAD - 2 XAD.2 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 2,
                Generator = new Generator
                {
                    Id =      "03c0ad93-f241-4c1a-bf3a-253625bde56b",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XAD component 2 keeps a bare StaticVariable, matching AD component
                            // 2.
                            Id =    "4e1ada0b-72d3-4d7d-a86a-41255e472814",
                        },
                    },
                },
            },


            // XAD - 3 XAD.3
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "09140e90-addb-4491-a8fb-0249f375ff00",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XAD component 3 reads column 7 of Demographics3, following the
                            // component-plus-4 pattern that AD uses for components 3 to 5.
                            Id =   "6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics3",
                            ColumnId =      7,
                        },
                    },
                },
            },

            // XAD - 4 XAD.4
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 4,
                Generator = new Generator
                {
                    Id =      "548c1219-d54c-45d9-9565-6bbb209e033b",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XAD component 4 reads column 8 of Demographics3. Each XAD
                            // spreadsheet variable keeps LimitationMin and LimitationMax at 0 and
                            // the sequence flags off, the same as the AD ones.
                            Id =   "5cd1a001-3ea9-4bde-9011-fe670719cebf",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics3",
                            ColumnId =      8,
                        },
                    },
                },
            },

            // XAD - 5 XAD.5
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 5,
                Generator = new Generator
                {
                    Id =      "a86e07be-0833-4f92-bc4d-87acbd0c500d",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XAD component 5 reads column 9 of Demographics3, the last
                            // spreadsheet column used for XAD.
                            Id =   "2657f11c-53ea-4d45-a35f-a121cfe7b892",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics3",
                            ColumnId =      9,
                        },
                    },
                },
            },

            // XAD - 8 XAD.8 LEAVE_THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XAD",
                Component = 8,
                Generator = new Generator
                {
                    Id =      "5196b0f1-38fe-442f-b6b0-53ac74698146",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XAD component 8 ends the XAD rules with a bare StaticVariable,
                            // matching AD component 8, so the two address codes are handled alike
                            // component by component.
                            Id =    "be66bcb1-0f16-4a1e-810d-f909506bbde9",
                        },
                    },
                },
            },

            // XCN - 1 XCN.1 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XCN",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "28ec741a-0097-4e73-9592-8a21e71bbc90",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // XCN component 1 gets the fixed nine-digit numeric variable, like CN
                            // component 1. Its character pool and bounds are the same, so it too
                            // has 10^9 possible values.
                            Id =                "bf2f1bbe-edca-4d1f-b255-2a0172985baa",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // XCN - 2 XCN.2
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XCN",
                Component = 2,
                Generator = new Generator
                {
                    Id =      "1984a172-614d-40ae-b57f-a7e4c603cb6c",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XCN component 2 reads column 2 of Demographics4, keeping the
                            // reversed column order already used for CN on Demographics2.
                            Id =   "d57f030c-6c29-4d5d-8364-37b92f9b3e86",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics4",
                            ColumnId =      2,
                        },
                    },
                },
            },

            // XCN - 3 XCN.3
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XCN",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "e6355019-8553-4dc3-afde-2934528b2461",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XCN component 3 reads column 1 of Demographics4. Together with
                            // component 2 this pulls both sheet columns 1 and 2 into a single XCN
                            // value.
                            Id =   "85b1ce7d-0f4a-431b-8e1c-0c93954b2df0",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics4",
                            ColumnId =      1,
                        },
                    },
                },
            },

            // XCN - 4 XCN.4 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XCN",
                Component = 4,
                Generator = new Generator
                {
                    Id =      "298f94d7-c8e3-4834-a5cd-d528129a7550",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XCN component 4 keeps a bare StaticVariable, ending the four XCN
                            // rules in the same order as CN: numeric, spreadsheet, spreadsheet,
                            // static.
                            Id =    "3b5f5f96-61d7-48a6-bde2-1164afd5b08b",
                        },
                    },
                },
            },

            // XON - 1 XON.1 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XON",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "b9c5a069-3cad-4d29-a3b4-f1e9bbdf0d87",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XON reverses the usual arrangement: component 1 keeps a bare
                            // StaticVariable, while component 3 gets the numeric generator. This
                            // is the only code in the file whose component 1 rule is a bare
                            // static.
                            Id =    "a109391b-a251-4b4a-9192-fd33050b3db7",
                        },
                    },
                },
            },

            // XON - 3 XON.3 HASH ID
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XON",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "7c36d722-0960-4fa7-8fb0-44085f64eb4f",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StringVariable
                        {
                            // XON component 3 uses the nine-digit, digits-only variable. It is the
                            // only numeric StringVariable in the data-type rules that is not on
                            // component 1.
                            Id =                "143765f9-53ff-45dc-ad08-cdc041e94671",
                            LimitationMin =     9,
                            LimitationMax =     9,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // XPN - 1 XPN.1
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XPN",
                Component = 1,
                Generator = new Generator
                {
                    Id =      "d5be44a0-56dd-401b-937a-9afac2ce2115",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XPN component 1 reads column 2 of Demographics5 and component 2
                            // reads column 1. This is the same reversed pair as CN and XCN, but
                            // shifted one component lower.
                            Id =   "8c1b72dc-5d99-4a7f-bf61-cbf301a749f3",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics5",
                            ColumnId =      2,
                        },
                    },
                },
            },

            // XPN - 2 XPN.2
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XPN",
                Component = 2,
                Generator = new Generator
                {
                    Id =      "55db8520-02db-49bd-9b35-c56e1ad1b1f9",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new ExcelFileVariable
                        {
                            // XPN component 2 reads column 1 of Demographics5. It is the last
                            // spreadsheet-backed rule in the file, and every such rule points at
                            // the same file path.
                            Id =   "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
                            LimitationMin =                 .0,
                            LimitationMax =                 .0,
                            AllowNull =                     false,

                            IsSequence =                    false,
                            IsSequenceRecycling =           false,

                            FilePath =      @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                            WorksheetName = "Demographics5",
                            ColumnId =      1,
                        },
                    },
                },
            },

            // XPN - 3 XPN.3 Leave this
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XPN",
                Component = 3,
                Generator = new Generator
                {
                    Id =      "32a96eec-7610-4d3d-aa17-55d98c1f01be",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XPN component 3 keeps a bare StaticVariable, so of the three XPN
                            // rules only components 1 and 2 take values from the spreadsheet.
                            Id =    "e09448f4-9a70-4447-9a44-85e7457cee92",
                        },
                    },
                },
            },

            // XTN - 4 XTN.6 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XTN",
                Component = 4,
                Generator = new Generator
                {
                    Id =      "0b792193-9aa2-435c-a578-a640fef6f260",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XTN has four rules, for components 4, 6, 7 and 9. Three of them,
                            // this one included, are bare StaticVariables. Only component 7 builds
                            // a value.
                            Id =    "24c6ee47-5bb8-4781-9d16-53f3bf8adf97",
                        },
                    },
                },
            },

            // XTN - 6 XTN.4 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XTN",
                Component = 6,
                Generator = new Generator
                {
                    Id =      "922d9bbd-5473-4507-8b4d-2cea7a84260e",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XTN component 6 is another bare StaticVariable. The comment above it
                            // names XTN.4 while the code sets Component to 6; the Component value
                            // is what the rule carries.
                            Id =    "160951f8-ba94-4b08-a19e-4bc617004f17",
                        },
                    },
                },
            },

            // XTN - 7 XTN.7 PHONE
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XTN",
                Component = 7,
                Generator = new Generator
                {
                    Id =      "9b937243-0bd9-4810-8573-d7b41c079650",
                    Name =    string.Empty,
                    Format =  "{0}{1}",
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable> {
                        new StaticVariable
                        {
                            // Matches the TN rule: StaticVariable "555" then a fixed 4-digit,
                            // digits-only StringVariable, joined by Format {0}{1} with no
                            // separator. The result is 7 characters, 555NNNN. The TN and XTN
                            // component 7 rules use separate instances, so editing one prefix
                            // leaves the other unchanged.
                            Id =            "c5d73dd3-4d11-4938-ae77-a8a565df331f",
                            ValueContent =  "555",
                        },
                        new StringVariable
                        {
                            Id =                "a2ff3efe-5ea3-413c-8fe5-f7865c5a0310",
                            LimitationMin =     4,
                            LimitationMax =     4,
                            IncludeLowercaseLetter =    false,
                            IncludeUppercaseLetter =    false,
                            IncludeDigit =              true,
                            IncludeSpecialCharacter =   false,
                            AllowNull =                 false,
                        },
                    },
                },
            },

            // XTN - 9 XTN.9 LEAVE THIS
            new DeIdentificationDataType
            {
                Enabled = true,
                DataType = "XTN",
                Component = 9,
                Generator = new Generator
                {
                    Id =      "7e2d8b18-7989-4bf1-a18c-280f25caa4d4",
                    Name =    string.Empty,
                    Format =  string.Empty,
                    ValueType =   GeneratorValueType.String,
                    Variables = new List<Variable>
                    {
                        new StaticVariable
                        {
                            // XTN component 9 closes the data-type array with a bare
                            // StaticVariable. A new data-type rule must go before the closing
                            // brace and parenthesis that follow to be appended to DataTypes.
                            Id =    "421e9826-d57a-4c94-88bf-8a3d0591eed1",
                        },
                    },
                },
            },

            });

            // Returns the populated instance without caching it, so each call repeats the full
            // build and yields objects that no other caller holds. Fields and DataTypes now hold
            // 26 and 36 more entries than they did right after construction.
            return rules;
        }
    }
}

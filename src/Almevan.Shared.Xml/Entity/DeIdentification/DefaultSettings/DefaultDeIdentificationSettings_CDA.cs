/*
 * Builds a default set of de-identification rules for clinical XML documents, returned as a new
 * settings object on every call. Each rule pairs an XPath that picks elements or attributes with a
 * generator made of one or more variables: random strings, numbers in a range, dates moved
 * relative to the value found, fixed text, spreadsheet columns, or unstructured-data variables.
 * Every XPath step tests local-name(), so elements match whatever namespace or prefix they carry.
 * Several XPaths overlap, so one node can be selected by more than one rule. How those overlaps
 * resolve, and in what order rules apply, is left to the code that consumes the settings.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.Xml.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// Static class with no fields, so it keeps no state between calls and any number of callers
    /// can use it without sharing data.
    /// </summary>
    public static class DefaultDeIdentificationSettings_CDA
    {
        /// <summary>
        /// Fills and returns a new settings object with 39 rules, in the order written. Every rule
        /// has Enabled set to true, and only the first has IsId set to true. Callers get their own
        /// instance and may edit or remove rules without touching later calls.
        /// </summary>
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            // A new instance per call. AddRange below relies on the constructor leaving Fields
            // non-null; if it were null, the call would throw before any rule was added.
            var deIdSetting = new DeIdentificationSettings();

            // AddRange appends the array in order, so the list order here is the order of the
            // rules in Fields. Any code that walks Fields in sequence sees "Patient Id Number"
            // first and "Patient Address Zip" last.
            deIdSetting.Fields.AddRange(new[]
            {
                new DeIdentificationField
                {
                    // The one rule with IsId true. Its XPath uses position()=1 in a predicate on
                    // the step "*", so position() counts every child element of patientRole, not
                    // just the id elements. It therefore matches only when the very first child
                    // element is an id, and then takes that id's extension attribute.
                    Enabled = true,
                    Name = "Patient Id Number",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='id' and position()=1]/@extension",
                    IsId = true,
                    Generator = new Generator
                    {
                        Id = "Patient Id Number_Generator",
                        Format = string.Empty,
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StringVariable()
                            {
                                // Minimum and maximum are both 9, so the limit leaves no range to
                                // vary. Digits are the only character class switched on, so every
                                // generated character comes from 0 to 9. This generator also sets
                                // Format to an empty string, while most other rules leave Format
                                // unassigned.
                                Id = "Patient Id Number_Variable-1",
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
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Id",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='id' and position()>1]/@extension | //*[local-name()='id' and not(parent::*[local-name()='patientRole'])]/@extension | //*[local-name()='setId']/@extension",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Id_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StringVariable()
                            {
                                // The XPath is a union of three paths: patientRole id extensions
                                // at any child position after the first, extensions of every id
                                // not directly under patientRole (which includes the ids under
                                // assignedEntity), and every setId extension. Together with the
                                // previous rule, this covers all id extensions under patientRole.
                                // Both bounds here are 5, with uppercase letters and digits
                                // enabled.
                                Id = "Patient Id_Variable-1",
                                LimitationMin = 5,
                                LimitationMax = 5,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = true,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "First Name",
                    XPath = "//*[local-name()='name']/*[local-name()='given']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "First Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // The "given" test applies under any "name" element in the
                                // document, not only the patient's. So it also selects the nodes
                                // that "Patient First Name" and "Patient Middle Name" select.
                                // Values come from column 1 of worksheet Demographics1, the same
                                // column "Patient First Name" uses. Both limits are 0 and
                                // IsSequence is false.
                                Id = "First Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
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
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Last Name",
                    XPath = "//*[local-name()='name']/*[local-name()='family']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Last Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Selects every "family" element under any "name" element, so it
                                // includes the node "Patient Last Name" selects. It reads column 2
                                // of Demographics1, the same source as that rule. The file path
                                // starts with an environment-variable token, %AllUsersProfile%,
                                // kept here as a literal, so it has to be expanded before the
                                // workbook can be opened.
                                Id = "Last Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 2
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Date/Time Of Birth",
                    XPath = "//*[local-name()='patient']/*[local-name()='birthTime']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Date/Time Of Birth_Generator",
                        Format = "{0}",
                        ValueType = GeneratorValueType.STRING,
                        Preprocessors = new List<GeneratorPreprocessor>
                        {
                            new GeneratorPreprocessor
                            {
                                // The pattern matches only a value made of exactly four digits.
                                // For a birthTime of "1975" the replacement gives "19750101":
                                // group 1 plus "0101", eight digits that fit the yyyyMMdd input
                                // format. A value such as "19750312" has more than four
                                // characters, so it fails the anchors and passes through
                                // unchanged.
                                FindWhat = @"^(\d{4})$",
                                ReplaceBy = "${1}0101"
                            }
                        },

                        Variables = new List<Variable>
                        {
                            new DateTimeVariable()
                            {
                                // The bounds are in months, per the existing note and
                                // DateModifier.Month. -180 to 180 months is 15 years either side,
                                // since 180 / 12 = 15. The reference base is ActualValue.
                                // IsSequence is false, even though the sequence increment fields
                                // are still filled in. The input format has eight digit positions,
                                // matching the padded year from the preprocessor.
                                Id = "Patient Date/Time Of Birth_Variable-1",
                                LimitationMin = -180, //Months
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Month,
                                DateReferenceBase = DateGeneratorReferenceBase.ActualValue,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = @"yyyyMMdd",
                                DateOutputFormat = string.Empty
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "CopyTime",
                    XPath = "//*[local-name()='copyTime']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "CopyTime_Generator",
                        Format = "{0}",
                        ValueType = GeneratorValueType.STRING,
                        Preprocessors = new List<GeneratorPreprocessor>
                        {
                            new GeneratorPreprocessor
                            {
                                // Same four-digit test as the birth date, but the padding is
                                // longer. A copyTime of "2010" becomes "20100101120000": the year,
                                // then "0101", then "120000". That is fourteen digits, fitting the
                                // yyyyMMddHHmmss input format. Any other length is left as it was.
                                FindWhat = @"^(\d{4})$",
                                ReplaceBy = "${1}0101120000"
                            }
                        },
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable()
                            {
                                // The bounds are in hours, per the existing note and
                                // DateModifier.Hour. 168 hours is 7 days, since 7 × 24 = 168, so
                                // the range runs a week either side. The input format carries
                                // seconds, which is why the preprocessor pads a bare year out to
                                // fourteen digits.
                                Id = "CopyTime_Variable-1",
                                LimitationMin = -168, //Hours
                                LimitationMax = 168,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Hour,
                                DateReferenceBase = DateGeneratorReferenceBase.ActualValue,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = @"yyyyMMddHHmmss",
                                DateOutputFormat = string.Empty
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient ID Root",
                    XPath = "//*[local-name()='id' and not(@extension)]/@root | //*[local-name()='setId' and not(@extension)]/@root",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient ID Root_Generator",
                        Format = "{0}.{1}",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable() {Id = "Patient ID Root_Variable-1", ValueContent = "2.16.840.1.113883.19" },
                            new StringVariable()
                            {
                                Id = "Patient ID Root_Variable-2",
                                LimitationMin = 1,
                                LimitationMax = 3,
                                IncludeLowercaseLetter = false,
                                IncludeUppercaseLetter = false,
                                IncludeDigit = true,
                                IncludeSpecialCharacter = false,
                                AllowNull = false
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient First Name",
                    XPath = "//*[local-name()='patient']/*[local-name()='name']/*[local-name()='given' and position()=1]",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient First Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Selects a "given" element under the patient's "name" only when
                                // it is the first child element of that name. position() here
                                // counts every child element, so in <name><prefix/><given/></name>
                                // the given sits at position 2 and is not matched. The Patient ID
                                // Root rule above picks the root attribute of id and setId
                                // elements that have no extension attribute. It pairs a fixed
                                // prefix with a 1-to-3-digit string, and its Format has two
                                // placeholders matching its two variables.
                                Id = "Patient First Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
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
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Last Name",
                    XPath = "//*[local-name()='patient']/*[local-name()='name']/*[local-name()='family']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Last Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Selects every "family" child of a patient "name", with no
                                // position filter. It draws from column 2 of Demographics1, the
                                // same as the generic "Last Name" rule, which also selects these
                                // nodes.
                                Id = "Patient Last Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 2
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Middle Name",
                    XPath = "//*[local-name()='patient']/*[local-name()='name']/*[local-name()='given' and position()=2]",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Middle Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // position()=2 counts all child elements of the patient's "name".
                                // For <name><given>A</given><given>B</given></name> it selects B.
                                // For <name><prefix/><given>A</given></name> it selects A, because
                                // that given sits second. This is the only name rule that reads
                                // Demographics2, column 1.
                                Id = "Patient Middle Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics2",
                                ColumnId = 1
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Name",
                    XPath = "//*[local-name()='location']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Name_Variable-1", ValueContent = "Good Health Clinic" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Provider Organization Name",
                    XPath = "//*[local-name()='providerOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Provider Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Provider Organization Name_Variable-1", ValueContent = "Provider Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Received Organization Name",
                    XPath = "//*[local-name()='receivedOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Received Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Received Organization Name_Variable-1", ValueContent = "Received Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Represented Custodian Organization Name",
                    XPath = "//*[local-name()='representedCustodianOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Represented Custodian Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Represented Custodian Organization Name_Variable-1", ValueContent = "Represented Custodian Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Represented Organization Name",
                    XPath = "//*[local-name()='representedOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Represented Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Represented Organization Name_Variable-1", ValueContent = "Represented Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Service Provider Organization Name",
                    XPath = "//*[local-name()='serviceProviderOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Service Provider Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Service Provider Organization Name_Variable-1", ValueContent = "Service Provider Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Whole Organization Name",
                    XPath = "//*[local-name()='wholeOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Whole Organization Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable { Id = "Whole Organization Name_Variable-1", ValueContent = "Whole Organization" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Effective Time",
                    XPath = "//*[local-name()='effectiveTime']/@value | //*[local-name()='effectiveTime']/*[local-name()='low']/@value | //*[local-name()='effectiveTime']/*[local-name()='center']/@value | //*[local-name()='effectiveTime']/*[local-name()='high']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Effective Time_Generator",
                        Format = "{0}",
                        ValueType = GeneratorValueType.STRING,
                        Preprocessors = new List<GeneratorPreprocessor>
                        {
                            new GeneratorPreprocessor
                            {
                                // The fixed-text rules between the patient names and this rule
                                // replace location and organization names with set strings.
                                // "Represented Organization Name" also selects the node that
                                // "Assigned Entity Name" selects. This rule's XPath takes the
                                // value attribute of effectiveTime itself and of its direct low,
                                // center and high children. The preprocessor pads a bare year to
                                // yyyyMMdd, as for birthTime.
                                FindWhat = @"^(\d{4})$",
                                ReplaceBy = "${1}0101"
                            }
                        },
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable()
                            {
                                // Same settings as the birth date: the range is ±180 months, which
                                // is 15 years, the reference base is the value found, and the
                                // input format has eight digits. A time child nested deeper than
                                // low, center or high is outside the XPath, so it is not selected.
                                Id = "Effective Time_Variable-1",
                                LimitationMin = -180, //Months
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Month,
                                DateReferenceBase = DateGeneratorReferenceBase.ActualValue,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = @"yyyyMMdd",
                                DateOutputFormat = string.Empty
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Time",
                    XPath = "//*[local-name()='time']/@value | //*[local-name()='time']/*[local-name()='low']/@value | //*[local-name()='time']/*[local-name()='center']/@value | //*[local-name()='time']/*[local-name()='high']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Time_Generator",
                        Format = "{0}",
                        ValueType = GeneratorValueType.STRING,
                        Preprocessors = new List<GeneratorPreprocessor>
                        {
                            new GeneratorPreprocessor
                            {
                                // Selects the value attribute of "time" elements and of their
                                // direct low, center and high children. A bare year such as "1999"
                                // is padded to "19990101120000", giving the fourteen digits that
                                // the yyyyMMddHHmmss input format below has.
                                FindWhat = @"^(\d{4})$",
                                ReplaceBy = "${1}0101120000"
                            }
                        },
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable()
                            {
                                // Same window as copyTime: ±168 hours, which is 7 days. IsSequence
                                // is false, and the reference base is the value found in the
                                // document.
                                Id = "Time_Variable-1",
                                LimitationMin = -168, //Hours
                                LimitationMax = 168,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Hour,
                                DateReferenceBase = DateGeneratorReferenceBase.ActualValue,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = @"yyyyMMddHHmmss",
                                DateOutputFormat = string.Empty
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Valid Time",
                    XPath = "//*[local-name()='validTime']/@value | //*[local-name()='validTime']/*[local-name()='low']/@value | //*[local-name()='validTime']/*[local-name()='center']/@value | //*[local-name()='validTime']/*[local-name()='high']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Valid Time_Generator",
                        Format = "{0}",
                        ValueType = GeneratorValueType.STRING,
                        Preprocessors = new List<GeneratorPreprocessor>
                        {
                            new GeneratorPreprocessor
                            {
                                // Selects the value attribute of validTime and of its direct low,
                                // center and high children. A four-digit year gets "0101"
                                // appended, so "2003" becomes "20030101", matching the eight-digit
                                // input format below.
                                FindWhat = @"^(\d{4})$",
                                ReplaceBy = "${1}0101"
                            }
                        },
                        Variables = new List<Variable>
                        {
                            new DateTimeVariable()
                            {
                                // A ±180-month window, which is 15 years, with the same settings
                                // as effectiveTime and birthTime.
                                Id = "Valid Time_Variable-1",
                                LimitationMin = -180, //Months
                                LimitationMax = 180,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 0,
                                IsSequenceRecycling = false,
                                DateModifier = DateGeneratorInterval.Month,
                                DateReferenceBase = DateGeneratorReferenceBase.ActualValue,
                                IncrementSequenceDateModifier = DateGeneratorInterval.Second,
                                DateInputFormat = @"yyyyMMdd",
                                DateOutputFormat = string.Empty
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Phone Number - Home",
                    XPath = "//*[local-name()='telecom']/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Phone Number - Home_Generator",
                        Format = "{0}{1}",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new NumericVariable()
                            {
                                // The XPath takes the value attribute of every telecom element,
                                // including those that start with "mailto:". The "E-Mail" rule
                                // below selects that subset and uses a fixed mailto string. The
                                // first variable ranges from 100 to 999, so it is always three
                                // digits. The second ranges from 100000 to 9999999, so it is six
                                // or seven digits. Format "{0}{1}" has two placeholders for the
                                // two variables. With DecimalScale 0 both values are whole
                                // numbers. For example, 555 and 1234567 joined together give
                                // "5551234567", ten digits.
                                Id = "Patient Phone Number - Home_Variable-1",
                                LimitationMin = 100,
                                LimitationMax = 999,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 1,
                                IsSequenceRecycling = false,
                                DecimalScale = 0
                            },
                            new NumericVariable()
                            {
                                Id = "Patient Phone Number - Home_Variable-2",
                                LimitationMin = 100000,
                                LimitationMax = 9999999,
                                AllowNull = false,
                                IsSequence = false,
                                IncrementSequenceValue = 1,
                                IsSequenceRecycling = false,
                                DecimalScale = 0
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "E-Mail",
                    XPath = "//*[local-name()='telecom' and starts-with(@value, 'mailto:')]/@value",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "E-Mail_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable() { Id = "E-Mail_Variable-1", ValueContent = "mailto:email@domain.com" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address State",
                    XPath = "//*[local-name()='addr']/*[local-name()='state']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address State_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Selects every "state" element under any "addr", so it includes
                                // the patient-scoped node handled by "Patient Address State". It
                                // uses column 8 of Demographics1. The next rule's XPath tests for
                                // a "county" element, and its StaticVariable has no ValueContent
                                // assigned, so it produces whatever default that property has.
                                Id = "Address State_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 8
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address Country",
                    XPath = "//*[local-name()='addr']/*[local-name()='county']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address Country_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new StaticVariable() { Id = "Address Country_Variable-1" }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address City",
                    XPath = "//*[local-name()='addr']/*[local-name()='city']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address City_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Selects every "city" element under any "addr". It reads column 7
                                // of Demographics1, the same column as "Patient Address City".
                                Id = "Address City_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 7
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address Postal Code",
                    XPath = "//*[local-name()='addr']/*[local-name()='postalCode']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address Postal Code_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                           new ExcelFileVariable()
                            {
                                // Selects every postalCode element under any "addr". It reads
                                // column 9 of Demographics1, the same column as "Patient Address
                                // Zip".
                                Id = "Address Postal Code_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 9
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address Street Line",
                    XPath = "//*[local-name()='addr']/*[local-name()='streetAddressLine']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address Street Line_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                           new ExcelFileVariable()
                            {
                                // Selects every streetAddressLine element under any "addr",
                                // whatever its position. It overlaps both "Patient Address Street"
                                // rules, and all three read column 6 of Demographics1.
                                Id = "Address Street Line_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 6
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address House Number",
                    XPath = "//*[local-name()='addr']/*[local-name()='houseNumber'] | //*[local-name()='addr']/*[local-name()='houseNumberNumeric']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address House Number_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // The union selects both houseNumber and houseNumberNumeric
                                // children of "addr", and one column, column 4 of Demographics1,
                                // supplies both.
                                Id = "Address House Number_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 4
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address Street Name",
                    XPath = "//*[local-name()='addr']/*[local-name()='streetName'] | //*[local-name()='addr']/*[local-name()='streetNameBase']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address Street Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                           new ExcelFileVariable()
                            {
                                // The union selects both streetName and streetNameBase children of
                                // "addr", filled from column 5 of Demographics1. Together with the
                                // rules around it, Demographics1 is read at columns 1, 2, 4, 5, 6,
                                // 7, 8 and 9. Column 3 is not referenced in this method.
                                Id = "Address Street Name_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 5
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Address Delivery Line",
                    XPath = "//*[local-name()='addr']/*[local-name()='deliveryAddressLine']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Address Delivery Line_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                          new ExcelFileVariable()
                            {
                                // Selects deliveryAddressLine elements under any "addr". This is
                                // the second rule that reads Demographics2, here at column 6.
                                Id = "Address Delivery Line_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics2",
                                ColumnId = 6
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Assigned Entity ID",
                    XPath = "//*[local-name()='assignedEntity']/*[local-name()='id']/@root | //*[local-name()='assignedEntity']/*[local-name()='id']/@extension",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Assigned Entity ID_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new UnstructuredDataVariable()
                            {
                                // The union takes both the root and the extension attribute of
                                // each id directly under assignedEntity. That extension is also
                                // selected by the "Patient Id" rule's branch for ids outside
                                // patientRole. If such an id has no extension, its root is also
                                // selected by "Patient ID Root".
                                Id = "Assigned Entity ID_Variable-1"
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Assigned Entity Name",
                    XPath = "//*[local-name()='assignedEntity']/*[local-name()='representedOrganization']/*[local-name()='name']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Assigned Entity Name_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new UnstructuredDataVariable()
                            {
                                // Selects the name of a representedOrganization directly under
                                // assignedEntity. The "Represented Organization Name" rule selects
                                // any representedOrganization name, so it covers these nodes too.
                                // The variable sets only an Id.
                                Id = "Assigned Entity Name_Variable-1"
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Unstructured Data Body",
                    XPath = "//*[local-name()='text']/*[local-name()='table']/*[local-name()='tbody']/*[local-name()='tr']/*[local-name()='td']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Unstructured Data Body_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new UnstructuredDataVariable()
                            {
                                // Each step uses "/", so only td elements reached through text,
                                // table, tbody and tr in a direct chain are selected. A table
                                // without a tbody element, or cells in a thead, fall outside the
                                // path.
                                Id = "Unstructured Data Body_Variable-1"
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Unstructured Date Paragraph",
                    XPath = "//*[local-name()='text']/*[local-name()='paragraph']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Unstructured Date Paragraph_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new UnstructuredDataVariable()
                            {
                                // Selects only "paragraph" elements that are direct children of a
                                // "text" element. A paragraph nested inside another element within
                                // the text is not selected.
                                Id = "Unstructured Date Paragraph_Variable-1"
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Address Street",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='addr']/*[local-name()='streetAddressLine' and position()=1]",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Address Street_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // position()=1 counts every child element of the patient's "addr".
                                // So this matches only when the first child of that addr is a
                                // streetAddressLine. It draws from column 6 of Demographics1, as
                                // the generic "Address Street Line" rule does for the same nodes.
                                Id = "Patient Address Street_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 6
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Address Street2",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='addr']/*[local-name()='streetAddressLine' and position()=2]",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Address Street2_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Matches a streetAddressLine only when it is the second child
                                // element of the patient's "addr". It reads the same column 6 as
                                // the first street line, so both lines draw from one column.
                                Id = "Patient Address Street2_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 6
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Address City",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='addr']/*[local-name()='city']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Address City_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Limited to the "city" under the patientRole's "addr", a subset
                                // of what "Address City" selects, and it reads the same column 7.
                                Id = "Patient Address City_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 7
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Address State",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='addr']/*[local-name()='state']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Address State_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Limited to the "state" under the patientRole's "addr", a subset
                                // of "Address State", and it reads the same column 8.
                                Id = "Patient Address State_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 8
                            }
                        }
                    }
                },
                new DeIdentificationField
                {
                    Enabled = true,
                    Name = "Patient Address Zip",
                    XPath = "//*[local-name()='patientRole']/*[local-name()='addr']/*[local-name()='postalCode']",
                    IsId = false,
                    Generator = new Generator
                    {
                        Id = "Patient Address Zip_Generator",
                        ValueType = GeneratorValueType.STRING,
                        Variables = new List<Variable>
                        {
                            new ExcelFileVariable()
                            {
                                // Limited to the postalCode under the patientRole's "addr", a
                                // subset of "Address Postal Code", and it reads the same column 9.
                                // This is the last of the 39 rules added.
                                Id = "Patient Address Zip_Variable-1",
                                LimitationMin = 0,
                                LimitationMax = 0,
                                AllowNull = false,
                                IsSequence = false,
                                IsSequenceRecycling = false,
                                FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
                                WorksheetName = "Demographics1",
                                ColumnId = 9
                            }
                        }
                    }
                }
            });
            // Returns the filled instance. Nothing keeps a reference to it here, so each caller
            // owns the object it receives.
            return deIdSetting;
        }
    }
}

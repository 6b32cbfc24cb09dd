/*
 * Builds a default de-identification rule set for HL7 messages as one in-memory
 * DeIdentificationSettings object. One factory method fills two lists. Fields holds rules that
 * name a segment, a field number and sometimes a component, each with a Generator. DataTypes holds
 * rules that attach a Generator to an HL7 data-type code instead of a position. Every Generator
 * holds an ordered list of Variable objects of several kinds, plus a Format string; where Format
 * is not empty, its numbered placeholders match the number of variables. The class keeps no state,
 * so each call returns a new object graph.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
	/// <summary>
	/// The class is static and has no fields. Nothing is cached or shared between calls, so each
	/// caller gets objects it can change without affecting any other caller.
	/// </summary>
	public static class DefaultDeIdentificationSettings_2_1
	{
		/// <summary>
		/// Works in three steps: construct an empty DeIdentificationSettings, append all
		/// position-based field rules, then append all data-type rules and return the result. No
		/// input is read, so every call produces the same content. The order of entries in each
		/// array becomes their order in the lists. Code that walks the lists therefore meets PID 2
		/// first among fields and AD first among data types.
		/// </summary>
		public static DeIdentificationSettings CreateDefaultSettings()
		{
			// Both AddRange calls below dereference Fields and DataTypes directly. They rely on
			// the constructor having created those lists; if either were null, the call would
			// throw NullReferenceException.
			DeIdentificationSettings settings = new DeIdentificationSettings();
			
			// Each field rule points at a value by Segment and Field number and, on some entries,
			// a positive Component. Several entries share a segment and field and differ only by
			// Component, as the PID 5, 6, 9 and 11 rules do. That lets one field be split into
			// parts, each with its own generator. Generator and variable Ids are built from the
			// entry's Name as '<Name>_Generator' and '<Name>_Variable-N', so renaming an entry
			// means editing those strings as well.
			settings.Fields.AddRange(new DeIdentificationField[]
			{
				new DeIdentificationField
				{
					// IsId is true on this entry and the next (PID 2 and PID 3) and false on every
					// other field rule in the list. Component and SubComponent stay -1 here, as on
					// every rule that does not pick out a numbered component.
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// LimitationMin and LimitationMax are both 9, so the range allows
								// one value, and IncludeDigit is the only character flag set. The
								// result is a fixed nine-place, digits-only string. This same
								// block recurs for every nine-digit identifier below. Each entry
								// has its own instance, so changing one does not change the
								// others.
								Id = "Patient Id_Variable-1",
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
					Name = "Patient Id Number",
					Segment = "PID",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = true,
					Generator = new Generator
					{
						Id = "Patient Id Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// Same nine-digit configuration as the PID 2 rule, applied to PID
								// 3. These two are the only rules that carry IsId true.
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
					Name = "Billing Account Id",
					Segment = "BLG",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Billing Account Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The billing rule targets BLG field 3 with the same nine-digit
								// setup used for identifiers, but IsId is false here.
								Id = "Billing Account Id_Variable-1",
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
					Name = "Guarantor Number",
					Segment = "GT1",
					Field = 2,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// First of the GT1 rules. Guarantor fields 2, 8, 12, 16 and 19
								// each get their own entry, using the same variable kinds as the
								// patient rules of the same sort: nine-digit strings, a date, a
								// three-part number and a static value.
								Id = "Guarantor Number_Variable-1",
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
					Name = "Guarantor Date/Time Of Birth",
					Segment = "GT1",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// A DateTimeVariable with LimitationMin -180 and LimitationMax
								// 180, DateModifier Year and DateReferenceBase Now. If the limits
								// count DateModifier units from the reference, that is a 360-year
								// span centred on the current date. IsSequence is false, so the
								// increment settings (0.0 in Millisecond steps) are filled in but
								// the entry is not marked as a sequence. Input and output both use
								// the fourteen-character yyyyMMddHHmmss pattern, as in
								// 19800115083000.
								Id = "Guarantor Date/Time Of Birth_Variable-1",
								LimitationMin = -180,
								LimitationMax = 180,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Year,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = "{0}-{1}-{2}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// Format '{0}-{1}-{2}' has three placeholders, and exactly three
								// variables follow in placeholder order: digit strings pinned at
								// 3, 3 and 4 places. Applied as a .NET composite format, that
								// gives a value shaped like 123-456-7890, twelve characters with
								// the dashes. If a variable were removed while Format still named
								// {2}, composite formatting would throw FormatException for the
								// missing argument.
								Id = "Guarantor SSN_Variable-1",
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
								Id = "Guarantor SSN_Variable-2",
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
								Id = "Guarantor SSN_Variable-3",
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
				new DeIdentificationField
				{
					Enabled = true,
					Name = "Guarantor Employer Name",
					Segment = "GT1",
					Field = 16,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Employer Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Only Id is set on this StaticVariable. ValueContent is not
								// assigned here, unlike in the TN data-type rule at the end, so
								// this entry carries whatever value StaticVariable has by default.
								// All other StaticVariable entries in Fields are set up the same
								// bare way.
								Id = "Guarantor Employer Name_Variable-1"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = "Guarantor Employee Id Num",
					Segment = "GT1",
					Field = 19,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Employee Id Num_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The guarantor employee id at GT1 19, the last guarantor rule,
								// uses the nine-digit string setup.
								Id = "Guarantor Employee Id Num_Variable-1",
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
					Name = "Insurance Company Id",
					Segment = "IN1",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insurance Company Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The insurance rules cover IN1 fields 3, 4, 8, 9, 10, 11, 18, 30
								// and 36. The identifier-like ones (3, 8, 10, 36) use nine-digit
								// strings and the name-like ones (4, 9, 11, 30) use bare
								// StaticVariables. Field 18 is the one date rule in the group.
								Id = "Insurance Company Id_Variable-1",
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
					Name = "Insurance Company Name",
					Segment = "IN1",
					Field = 4,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insurance Company Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// The company name at IN1 4 is replaced through a StaticVariable
								// with no ValueContent, like the guarantor employer name.
								Id = "Insurance Company Name_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The group number at IN1 8 uses nine digits, with IsId false.
								Id = "Insured's Group Number_Variable-1",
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
					Name = "Group Name",
					Segment = "IN1",
					Field = 9,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Group Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// The group name at IN1 9 uses a bare static variable.
								Id = "Group Name_Variable-1"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = "Insured's Group Employer Id",
					Segment = "IN1",
					Field = 10,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Group Employer Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The employer id at IN1 10 uses the same nine-digit configuration
								// as the other identifiers.
								Id = "Insured's Group Employer Id_Variable-1",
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
					Name = "Insured's Group Employer Name",
					Segment = "IN1",
					Field = 11,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Group Employer Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// The employer name at IN1 11 uses a bare static variable.
								Id = "Insured's Group Employer Name_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// Differs from the other birth-date rules in one setting:
								// DateInputFormat is the eight-character yyyyMMdd pattern while
								// DateOutputFormat stays yyyyMMddHHmmss. A value such as 19800115
								// matches this input pattern, while a fourteen-character value
								// like 19800115083000 does not. The output pattern is the longer
								// form. The -180 to 180 Year range and the Now reference match the
								// guarantor and patient birth-date rules.
								Id = "Insured's Date/Time Of Birth_Variable-1",
								LimitationMin = -180,
								LimitationMax = 180,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Year,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
								DateInputFormat = "yyyyMMdd",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = "Verification By",
					Segment = "IN1",
					Field = 30,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Verification By_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Verification By at IN1 30 uses a bare static variable.
								Id = "Verification By_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// The policy number at IN1 36, the last of the insurance rules,
								// uses nine digits.
								Id = "Insured's Policy Number_Variable-1",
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
					Name = "Observation Value",
					Segment = "OBX",
					Field = 5,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Observation Value_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new UnstructuredDataVariable
							{
								// OBX 5 gets an UnstructuredDataVariable with only an Id and no
								// other settings. The FT data-type rule near the end uses the same
								// variable kind.
								Id = "Observation Value_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID 4 is the first field rule with Component set, here to 1,
								// rather than left at -1. Its generator is the nine-digit string.
								Id = "Patient Alternate Id_Variable-1",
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
					Name = "Patient Last Name",
					Segment = "PID",
					Field = 5,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Last Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// The last name comes from an ExcelFileVariable reading column 2
								// of sheet Demographics1 in the PatientProfile workbook. The
								// first-name rule below reads column 1 of the same sheet.
								// LimitationMin and LimitationMax are 0 and IsSequence is false.
								// The path starts with the %AllUsersProfile% environment-variable
								// token; .NET file APIs do not expand such tokens on their own.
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
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Component 2 of PID 5 comes from column 1 of Demographics1. It
								// shares the sheet with the component 1 rule above, so moving one
								// of them to another sheet without the other would pair names
								// taken from different sheets.
								Id = "Patient First Name_Variable-1",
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
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Component 3 of PID 5 uses a bare StaticVariable instead of the
								// workbook.
								Id = "Patient Middle Name_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PID 6 repeats the PID 5 layout, with components 1 and 2 from
								// columns 2 and 1 and component 3 static, but reads sheet
								// Demographics2.
								Id = "Patient Mother Last Name_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Column 1 of Demographics2 feeds component 2, pairing with the
								// column 2 entry above.
								Id = "Patient Mother First Name_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Component 3 of PID 6 is static, like the PID 5 one.
								Id = "Patient Mother Middle Name_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// Same setup as the guarantor birth date: -180 to 180 in Year
								// units from Now, with both formats yyyyMMddHHmmss.
								Id = "Patient Date/Time Of Birth_Variable-1",
								LimitationMin = -180,
								LimitationMax = 180,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Year,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PID 9 uses the same three-component layout again, this time with
								// sheet Demographics3. The three split fields PID 5, 6 and 9 read
								// sheets Demographics1, 2 and 3 in that order.
								Id = "Patient Alias Last Name_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Column 1 of Demographics3 feeds component 2.
								Id = "Patient Alias First Name_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Component 3 of PID 9 is static.
								Id = "Patient Alias Middle Name_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PID 11 is split over components 1 to 5. Components 1, 3, 4 and 5
								// come from columns 6, 7, 8 and 9 of Demographics1, the same sheet
								// the PID 5 name rules use, and component 2 is static. The AD
								// data-type rule at the end reads the same four column numbers
								// from Demographics2.
								Id = "Patient Address Street_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// Component 2 is the only PID 11 part without a workbook column.
								Id = "Patient Address Street2_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Component 3 comes from column 7.
								Id = "Patient Address City_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Component 4 comes from column 8.
								Id = "Patient Address State_Variable-1",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// Component 5, the last address part, comes from column 9.
								Id = "Patient Address Zip_Variable-1",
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
						Name = string.Empty,
						Format = "{0}{1}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new NumericVariable
							{
								// Two NumericVariables are joined by Format '{0}{1}' with no
								// separator. The first ranges over 100 to 999 and the second over
								// 1000000 to 9999999, and DecimalScale is 0. Within each range
								// both bounds have the same digit count, so the parts always have
								// exactly 3 and 7 digits. Together they form a 10-digit string:
								// 415 and 1234567 become 4151234567. Lowering either LimitationMin
								// would let shorter numbers through, since this Format does not
								// pad. IncrementSequenceValue is 1.0, but IsSequence is false.
								Id = "Patient Phone Number - Home_Variable-1",
								LimitationMin = 100,
								LimitationMax = 999,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								IncrementSequenceValue = 1.0,
								DecimalScale = 0
							},
							new NumericVariable
							{
								Id = "Patient Phone Number - Home_Variable-2",
								LimitationMin = 1000000,
								LimitationMax = 9999999,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								IncrementSequenceValue = 1.0,
								DecimalScale = 0
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = "{0}{1}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new NumericVariable
							{
								// The business phone at PID 14 copies the home phone setup, with
								// 3-digit and 7-digit parts concatenated into 10 digits.
								Id = "Patient Phone Number - Business_Variable-1",
								LimitationMin = 100,
								LimitationMax = 999,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								IncrementSequenceValue = 1.0,
								DecimalScale = 0
							},
							new NumericVariable
							{
								Id = "Patient Phone Number - Business_Variable-2",
								LimitationMin = 1000000,
								LimitationMax = 9999999,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								IncrementSequenceValue = 1.0,
								DecimalScale = 0
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID 18 component 1 gets the nine-digit string.
								Id = "Patient Account_Variable-1",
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
					Name = "Patient SSN",
					Segment = "PID",
					Field = 19,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient SSN_Generator",
						Name = string.Empty,
						Format = "{0}-{1}-{2}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// Same three-part 3-3-4 digit layout and Format as the guarantor
								// rule at GT1 12. The two are separate instances, so keeping them
								// alike means editing both.
								Id = "Patient SSN_Variable-1",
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
								Id = "Patient SSN_Variable-2",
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
								Id = "Patient SSN_Variable-3",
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID 20 is split: component 1 gets a nine-digit string here and
								// component 3 a date below. No rule in this list names component
								// 2.
								Id = "Patient Driver License Number_Variable-1",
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
					Name = "Patient Driver License Expiration",
					Segment = "PID",
					Field = 20,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Driver License Expiration_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// A narrower range than the birth-date rules: -30 to 30 in Year
								// units from Now. Among the date rules, only this one has
								// IncrementSequenceValue 1.0 with IncrementSequenceDateModifier
								// Month; the others use 0.0 and Millisecond. IsSequence is still
								// false.
								Id = "Patient Driver License Expiration_Variable-1",
								LimitationMin = -30,
								LimitationMax = 30,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 1.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Year,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Month,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID 21 component 1 gets a nine-digit string.
								Id = "Patient Mother Id_Variable-1",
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
					Name = "Patient Birth Place",
					Segment = "PID",
					Field = 23,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Birth Place_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// PID 23 covers the whole field with a bare static variable.
								Id = "Patient Birth Place_Variable-1"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// Uses the same -180 to 180 Year range from Now as the birth-date
								// rules. The death and birth rules are configured separately, and
								// no setting here links one value to the other.
								Id = "Patient Date/Time Of Death_Variable-1",
								LimitationMin = -180,
								LimitationMax = 180,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Year,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// Uses Day units, -168 to 0 from Now. If the limits are day
								// offsets from the reference, admit falls up to 168 days before
								// now and never after it. Discharge below uses 0 to 168, so the
								// two ranges meet only at the reference point itself.
								Id = "Patient Visit Admit Date/Time_Variable-1",
								LimitationMin = -168,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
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
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// Uses 0 to 168 days from Now, the mirror of the admit range
								// above. Each rule has its own variable, so admit and discharge
								// are configured separately.
								Id = "Patient Visit Discharge Date/Time_Variable-1",
								LimitationMin = 0,
								LimitationMax = 168,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0.0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Day,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Millisecond,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				}
			});
			
			// Data-type rules attach a generator to an HL7 data-type code rather than a segment
			// position. All six use Component -1 and give their generators and variables
			// GUID-style Ids instead of name-based ones. Their order is AD, CK, CN, FT, PN, TN.
			settings.DataTypes.AddRange(new DeIdentificationDataType[]
			{
				new DeIdentificationDataType
				{
					// AD builds one string from four workbook columns with Format '{0}, {1} {2}
					// {3}': column 6, then 7, 8 and 9. In the PID 11 rules these column numbers
					// feed street, city, state and zip. The result therefore has the shape
					// 'street, city state zip', with a comma after the first part and single
					// spaces between the rest.
					Enabled = true,
					DataType = "AD",
					Component = -1,
					Generator = new Generator
					{
						Id = "0838034c-b3e5-4322-b57e-629419feefb4",
						Name = string.Empty,
						Format = "{0}, {1} {2} {3}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// The four variables differ only in Id and ColumnId, so changing
								// the sheet or file location means editing all four.
								Id = "cda4de84-fa7b-44a9-b27c-eeb7058bb821",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 6
							},
							new ExcelFileVariable
							{
								Id = "744908be-de07-4154-a77e-866fafbc414a",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 7
							},
							new ExcelFileVariable
							{
								Id = "73a6c1cc-17f6-40e2-8fa0-b52a07a0dce6",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 8
							},
							new ExcelFileVariable
							{
								Id = "d73daf90-4d81-46a8-b6bb-ddf82f2ff641",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 9
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CK",
					Component = -1,
					Generator = new Generator
					{
						Id = "8065b99e-4ffe-4347-b803-29f27d6eb95e",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CK uses the same nine-digit string setup as the identifier field
								// rules.
								Id = "f47e1563-f5a4-4cd2-8fb7-d2a6a184c8b2",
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
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN",
					Component = -1,
					Generator = new Generator
					{
						Id = "94b7b949-e64d-4a03-9992-1f75d8a6a904",
						Name = string.Empty,
						Format = "{0} {1}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// CN joins two workbook values with a single space: column 1, then
								// column 2, of Demographics3. In the PID rules, column 1 feeds
								// first-name components and column 2 last-name components.
								Id = "52df8fd4-be7d-419e-8139-720bf1075b26",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics3",
								ColumnId = 1
							},
							new ExcelFileVariable
							{
								Id = "90f314d4-e288-4228-a38e-d46fe42be0a9",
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
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "FT",
					Component = -1,
					Generator = new Generator
					{
						Id = "006c31eb-5b28-4fda-b698-2fdd9cb8ec29",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new UnstructuredDataVariable
							{
								// FT has a single UnstructuredDataVariable, the same kind as in
								// the OBX 5 field rule.
								Id = "c1f36a2c-6f44-4b4c-91ae-5b699702a2b7"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PN",
					Component = -1,
					Generator = new Generator
					{
						Id = "bb78ff76-39cc-40e6-9772-95dee4219d68",
						Name = string.Empty,
						Format = "{0} {1}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PN also joins two workbook values with a single space, both from
								// sheet Demographics4.
								Id = "8e93f3d5-f353-4108-bb0a-15cac97d87f0",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = "C:\\ProgramData\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
								WorksheetName = "Demographics4",
								ColumnId = 1
							},
							new ExcelFileVariable
							{
								Id = "8c07bcdb-6808-4b47-8f58-7226f4df494e",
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
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "TN",
					Component = -1,
					Generator = new Generator
					{
						Id = "2576e42f-a231-4c59-a89c-a02fae5172b0",
						Name = string.Empty,
						Format = "{0}{1}",
						ValueType = GeneratorValueType.String,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// TN concatenates a StaticVariable whose ValueContent is '555'
								// with a four-digit string under Format '{0}{1}', which has no
								// separator. Every result is therefore seven characters, 555
								// followed by four digits, as in 5550042. This is the only
								// StaticVariable in the method with ValueContent set.
								Id = "578ab8eb-8416-4503-acb6-ff2d9c216fac",
								ValueContent = "555"
							},
							new StringVariable
							{
								Id = "9aed186c-4269-4bd6-bbb4-afd86d17a0f7",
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
			});
			
			// Returns the newly built object without keeping a reference, so a second call builds
			// and returns a separate graph.
			return settings;
		}
	}
}

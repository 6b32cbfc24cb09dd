/*
 * Builds the default de-identification rule set for HL7 messages as a new object graph, and only
 * assigns values while doing so. The rules go into two lists. Field rules name a position by
 * segment, field, component and subcomponent. Data-type rules name a component of a data type by
 * its type code. Every rule holds a Generator whose ordered Variables produce the replacement
 * value: fixed-length digit strings, bounded numbers, dates offset from a reference, spreadsheet
 * column lookups, static entries or unstructured-data handling. Generators with several variables
 * join them through a Format string that has one placeholder per variable.
 */
namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
	/// <summary>
	/// The class has no fields and no state. Its one method builds everything from literals each
	/// time it is called. Changing a default therefore means editing the values written here, and
	/// two calls never share any object.
	/// </summary>
	public static class DefaultDeIdentificationSettings_2_6
	{
		/// <summary>
		/// Takes no arguments. It creates the settings object, appends every field rule, then
		/// appends every data-type rule, and returns that same object. The workbook paths below are
		/// only assigned as strings. Whether the workbook exists or can be read does not affect
		/// what this method builds, so a bad path only shows up wherever those variables are later
		/// used.
		/// </summary>
		public static DeIdentificationSettings CreateDefaultSettings()
		{
			// Both AddRange calls below dereference settings.Fields and settings.DataTypes
			// directly. They rely on the parameterless constructor having created both
			// collections. If either were null, the first call to reach it would throw
			// NullReferenceException and no settings object would be returned.
			var settings = new DeIdentificationSettings();

			#region De-Identification Field Settings

			// Each field rule names a location by Segment, Field, Component and SubComponent.
			// SubComponent is -1 in every entry of this list. Component is -1 on entries that give
			// a whole field one rule, and a positive number where one field is split across
			// several rules, as PID-5 is across components 1, 2 and 3, each with its own
			// generator. The array passes the entries in the order written.
			settings.Fields.AddRange(new[] {
				new DeIdentificationField
				{
					// This PID-3 component 1 rule is the only entry in either list with IsId set
					// to true; every other field rule sets it to false, and data-type rules have
					// no such property. Its single StringVariable turns on only IncludeDigit, with
					// LimitationMin and LimitationMax both 9. Read as a length range, that pins
					// the value to exactly nine digits, for example 304918275.
					Enabled = true,
					Name = @"Patient Id Number",
					Segment = @"PID",
					Field = 3,
					Component = 1,
					SubComponent = -1,
					IsId = true,
					Generator = new Generator
					{
						Id = "Patient Id Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// In this list each generator Id is the rule's Name followed by
						// _Generator, and each variable Id is the Name followed by _Variable- and
						// a 1-based position. The Ids are written out as literals rather than
						// built from Name, so renaming a rule does not update them. They have to
						// be edited by hand to keep matching.
						Id = "Patient Id Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Brought In By (Person Or Organization)",
					Segment = @"ACC",
					Field = 9,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Brought In By (Person Or Organization)_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// ACC-9 gets a StaticVariable that sets only its Id. No limits, character
						// flags or ValueContent are given, unlike the two XTN data-type rules
						// further down, which set ValueContent. The output here therefore rests
						// entirely on how a StaticVariable behaves when its content is left at its
						// default.
						Id = "Brought In By (Person Or Organization)_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Authorizing Payor Entity",
					Segment = @"AUT",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Authorizing Payor Entity_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// AUT-3 uses the same static pattern as ACC-9, with Component and
						// SubComponent both -1. No other rule in this list targets AUT, so this
						// entry alone decides what replaces the authorizing payor entity field.
						Id = "Authorizing Payor Entity_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Certificat Subject ID",
					Segment = @"CER",
					Field = 12,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Certificat Subject ID_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// CER-12 copies the nine-digit, digits-only StringVariable settings used
						// for PID-3, but leaves IsId false. The Name is spelled Certificat, and
						// the generator and variable Ids repeat that spelling, so a search for the
						// usual spelling will not find this rule.
						Id = "Certificat Subject ID_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Certificat Subject Name",
					Segment = @"CER",
					Field = 13,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Certificat Subject Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// CER-13 is the second CER rule. Like the other static rules it sets only
						// an Id. The two CER rules are independent entries, so changing one has no
						// effect on the other.
						Id = "Certificat Subject Name_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Guarantor Date/Time Of Birth",
					Segment = @"GT1",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// GT1-8 uses the date variable settings that most date rules in this list
						// share. The limits run from -180 to 180, DateModifier is Month and
						// DateReferenceBase is Now. If the limits count DateModifier steps from
						// the reference, that gives 180 months, fifteen years, either side of the
						// current time. IsSequence is false, so the Day increment modifier and
						// increment 0 are present but not turned on. Input and output both use the
						// 14-character yyyyMMddHHmmss layout.
						Id = "Guarantor Date/Time Of Birth_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Guarantor SSN",
					Segment = @"GT1",
					Field = 12,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor SSN_Generator",
						Name = string.Empty,
						Format = @"{0}-{1}-{2}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// GT1-12 builds its value from three digit-only StringVariables with fixed
						// lengths 3, 3 and 4. Reading Format as a .NET composite format string,
						// placeholder {0} takes the first variable in the list, and so on. The
						// result is 3 + 1 + 3 + 1 + 4 = 12 characters, for example 482-917-3056.
						// Reordering the Variables list changes which length lands in which slot.
						Id = "Guarantor SSN_Variable-1",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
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
						AllowNull = false,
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
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Guarantor Date/Time of Death",
					Segment = @"GT1",
					Field = 24,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Date/Time of Death_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// GT1-24 is configured exactly like the GT1-8 birth rule: the same range,
						// the same Month modifier, the same Now reference and the same
						// 14-character formats. The two rules are separate generators, and nothing
						// in these settings ties the generated death value to come after the
						// generated birth value for the same guarantor.
						Id = "Guarantor Date/Time of Death_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Guarantor Birth Place",
					Segment = @"GT1",
					Field = 56,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Guarantor Birth Place_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// GT1-56 is a static rule targeting field 56 as a whole. It is the last of
						// the four GT1 rules. All of them address a whole field with Component -1,
						// so none splits a guarantor field into components.
						Id = "Guarantor Birth Place_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Insured's Group Number",
					Segment = @"IN1",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Group Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN1-8 uses the shared nine-digit pattern: StringVariable limits of 9 and
						// 9 with only digits enabled. Any ID-like field in this list that should
						// take a different length needs its own LimitationMin and LimitationMax,
						// because each entry carries its own copy of these values.
						Id = "Insured's Group Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Insured's Date/Time Of Birth",
					Segment = @"IN1",
					Field = 18,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// IN1-18 is the only date rule whose input and output formats differ.
						// DateInputFormat is the 8-character yyyyMMdd, while DateOutputFormat is
						// the 14-character yyyyMMddHHmmss. The generated value therefore carries
						// hour, minute and second digits that the input layout does not include.
						// The range and Month modifier match the other birth rules.
						Id = "Insured's Date/Time Of Birth_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMdd",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Insured's Policy Number",
					Segment = @"IN1",
					Field = 36,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Policy Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN1-36 uses a digits-only, nine-character StringVariable, the same as
						// IN1-8. The two IN1 number rules are separate objects with separate Ids,
						// so changing the length of one leaves the other unchanged.
						Id = "Insured's Policy Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Insured's Birth Place",
					Segment = @"IN1",
					Field = 52,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's Birth Place_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IN1-52 is a static rule. It matches the birth-place pattern used for
						// GT1-56, NK1-38 and PID-23: each of those four rules holds a single
						// StaticVariable with only its Id set.
						Id = "Insured's Birth Place_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Insured's SSN",
					Segment = @"IN2",
					Field = 2,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Insured's SSN_Generator",
						Name = string.Empty,
						Format = @"{0}-{1}-{2}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN2-2 repeats the three-part SSN layout of GT1-12: digit strings of 3, 3
						// and 4 characters joined by Format {0}-{1}-{2}. The rules for GT1-12,
						// IN2-2, NK1-37 and PID-19 each hold their own identical copy of this
						// layout. Changing the pattern means editing all four.
						Id = "Insured's SSN_Variable-1",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						},
						new StringVariable
						{
						Id = "Insured's SSN_Variable-2",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						},
						new StringVariable
						{
						Id = "Insured's SSN_Variable-3",
						LimitationMin = 4,
						LimitationMax = 4,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Medicare Health Ins Card Number",
					Segment = @"IN2",
					Field = 6,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Medicare Health Ins Card Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN2-6 uses the nine-digit StringVariable pattern with AllowNull false.
						// It is one of three IN2 number fields, with fields 8 and 10, that share
						// these exact settings while keeping distinct Ids.
						Id = "Medicare Health Ins Card Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Medicaid Case Number",
					Segment = @"IN2",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Medicaid Case Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN2-8 has the same nine-digit, digits-only configuration as IN2-6.
						// Setting IncludeLowercaseLetter, IncludeUppercaseLetter or
						// IncludeSpecialCharacter to true here would widen the characters allowed
						// for this field alone.
						Id = "Medicaid Case Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Military ID Number",
					Segment = @"IN2",
					Field = 10,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Military ID Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// IN2-10 completes the three nine-digit IN2 rules. Like the others it has
						// a single variable and an empty Format, which is the pattern every
						// single-variable generator in this file follows.
						Id = "Military ID Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Military Organization",
					Segment = @"IN2",
					Field = 12,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Military Organization_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IN2-12 gets a static replacement rather than a generated digit string.
						// It is the only IN2 rule built on StaticVariable.
						Id = "Military Organization_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Military Retire Date",
					Segment = @"IN2",
					Field = 17,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Military Retire Date_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// IN2-17 is the date rule that uses the 8-character yyyyMMdd layout for
						// both input and output. It keeps the ±180 Month range and the Now
						// reference used by the birth and death rules, so only the format
						// distinguishes it from them.
						Id = "Military Retire Date_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMdd",
						DateOutputFormat = "yyyyMMdd",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Certification Contact",
					Segment = @"IN3",
					Field = 15,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Certification Contact_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IN3-15 is the only IN3 rule. It uses a StaticVariable with Component -1,
						// so the whole field is covered by one rule rather than split per
						// component.
						Id = "Certification Contact_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Invoice Provider Tax ID",
					Segment = @"IVC",
					Field = 26,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Invoice Provider Tax ID_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IVC-26 is the first of three IVC tax ID rules, for fields 26, 27 and 30.
						// All three are StaticVariables rather than the nine-digit StringVariables
						// used for most other ID-like fields in this list.
						Id = "Invoice Provider Tax ID_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Invoice Payer Tax ID",
					Segment = @"IVC",
					Field = 27,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Invoice Payer Tax ID_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IVC-27 matches IVC-26: it has a single StaticVariable, an empty Format,
						// and Component and SubComponent of -1.
						Id = "Invoice Payer Tax ID_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Invoice Sales Tax ID",
					Segment = @"IVC",
					Field = 30,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Invoice Sales Tax ID_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// IVC-30 closes the IVC group with the same static configuration. The
						// three IVC rules cover fields 26, 27 and 30, and each field has one rule.
						Id = "Invoice Sales Tax ID_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Contact Person Date/Time Of Birth",
					Segment = @"NK1",
					Field = 16,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Contact Person Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// NK1-16 has the same date settings as the other birth rules: ±180 Month
						// offsets from Now and yyyyMMddHHmmss for both formats. Its sequence
						// fields are present with IsSequence false.
						Id = "Contact Person Date/Time Of Birth_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Contact Person SSN",
					Segment = @"NK1",
					Field = 37,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Contact Person SSN_Generator",
						Name = string.Empty,
						Format = @"{0}-{1}-{2}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// NK1-37 is the third copy of the 3-3-4 digit SSN layout. The Format
						// separators are literal hyphens, so with variables of 3, 3 and 4 digits
						// the output always puts hyphens at character positions 4 and 8.
						Id = "Contact Person SSN_Variable-1",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						},
						new StringVariable
						{
						Id = "Contact Person SSN_Variable-2",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						},
						new StringVariable
						{
						Id = "Contact Person SSN_Variable-3",
						LimitationMin = 4,
						LimitationMax = 4,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Contact Person Birth Place",
					Segment = @"NK1",
					Field = 38,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Contact Person Birth Place_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// NK1-38 is a static birth-place rule. It is the last of the three NK1
						// rules, which cover fields 16, 37 and 38.
						Id = "Contact Person Birth Place_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Observation Value",
					Segment = @"OBX",
					Field = 5,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Observation Value_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new UnstructuredDataVariable
						{
						// OBX-5 is one of two rules that use UnstructuredDataVariable; the other
						// is the FT data-type rule. The variable sets nothing except its Id, so
						// how the value is handled depends entirely on that variable type and not
						// on limits or formats set here.
						Id = "Observation Value_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Id",
					Segment = @"PID",
					Field = 2,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-2 uses Component -1, while PID-3 and PID-4 target component 1. Its
						// variable is the nine-digit, digits-only StringVariable, and unlike PID-3
						// it has IsId false.
						Id = "Patient Id_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Alternate Id",
					Segment = @"PID",
					Field = 4,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Alternate Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-4 component 1 repeats the nine-digit pattern. Because each PID
						// identifier field has its own generator, PID-2, PID-3 and PID-4 receive
						// separately generated values, and nothing here makes them equal.
						Id = "Patient Alternate Id_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Last Name",
					Segment = @"PID",
					Field = 5,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Last Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-5 component 1 reads from a workbook through ExcelFileVariable:
						// worksheet Demographics1, column 2. The path is a regular C# string, so
						// each \\ pair becomes one backslash. It begins with a %AllUsersProfile%
						// token in Windows environment-variable syntax. Both limits are 0, and
						// sequence use is off.
						Id = "Patient Last Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient First Name",
					Segment = @"PID",
					Field = 5,
					Component = 2,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient First Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-5 component 2 reads column 1 of the same Demographics1 sheet that
						// component 1 reads as column 2. The two lookups are separate variables,
						// and nothing in these settings links the row that one reads to the row
						// the other reads.
						Id = "Patient First Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Middle Name",
					Segment = @"PID",
					Field = 5,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Middle Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PID-5 component 3 is static, while components 1 and 2 come from the
						// workbook. All three name components therefore get values from different
						// kinds of variables.
						Id = "Patient Middle Name_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Mother Last Name",
					Segment = @"PID",
					Field = 6,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Mother Last Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-6 component 1 reads Demographics2, column 2. The mother-name rules
						// use their own sheet but keep the same column roles as the patient-name
						// rules: column 2 for component 1 and column 1 for component 2.
						Id = "Patient Mother Last Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics2",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Mother First Name",
					Segment = @"PID",
					Field = 6,
					Component = 2,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Mother First Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-6 component 2 reads Demographics2, column 1. The CNN data-type rules
						// below read this same sheet and these same two columns for their
						// components 2 and 3.
						Id = "Patient Mother First Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics2",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Mother Middle Name",
					Segment = @"PID",
					Field = 6,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Mother Middle Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PID-6 component 3 is static, which matches how PID-5 component 3 and
						// PID-9 component 3 are handled.
						Id = "Patient Mother Middle Name_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Date/Time Of Birth",
					Segment = @"PID",
					Field = 7,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// PID-7 uses the shared birth-date settings: offsets from -180 to 180 with
						// a Month modifier from Now, and 14-character input and output formats.
						// The same birth settings are repeated for GT1, IN1, NK1 and STF.
						Id = "Patient Date/Time Of Birth_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Alias Last Name",
					Segment = @"PID",
					Field = 9,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Alias Last Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-9 component 1 reads Demographics3, column 2. The FN data-type rules
						// below read that same sheet and column for FN components 1, 3 and 5.
						Id = "Patient Alias Last Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics3",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Alias First Name",
					Segment = @"PID",
					Field = 9,
					Component = 2,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Alias First Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-9 component 2 reads Demographics3, column 1, which is the same
						// column layout as the patient and mother name rules, applied to the third
						// sheet.
						Id = "Patient Alias First Name_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics3",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Alias Middle Name",
					Segment = @"PID",
					Field = 9,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Alias Middle Name_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PID-9 component 3 is static. This completes the three-component split
						// that PID-5, PID-6 and PID-9 each use.
						Id = "Patient Alias Middle Name_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Address Street",
					Segment = @"PID",
					Field = 11,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Address Street_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-11 component 1 reads Demographics1, column 6, the same sheet the
						// patient-name rules read. The address rules for components 1, 3, 4 and 5
						// read columns 6, 7, 8 and 9, and the AD data-type rules below repeat that
						// exact column mapping.
						Id = "Patient Address Street_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 6,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Address Street2",
					Segment = @"PID",
					Field = 11,
					Component = 2,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Address Street2_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PID-11 component 2 is the only address component given a StaticVariable.
						// AD component 2 is handled the same way in the data-type list.
						Id = "Patient Address Street2_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Address City",
					Segment = @"PID",
					Field = 11,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Address City_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-11 component 3 reads column 7 of Demographics1. It is one column
						// past the component 1 lookup, and the next two components keep stepping
						// by one.
						Id = "Patient Address City_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 7,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Address State",
					Segment = @"PID",
					Field = 11,
					Component = 4,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Address State_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-11 component 4 reads column 8 of Demographics1, between the
						// component 3 lookup at column 7 and the component 5 lookup at column 9.
						Id = "Patient Address State_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 8,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Address Zip",
					Segment = @"PID",
					Field = 11,
					Component = 5,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Address Zip_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PID-11 component 5 reads column 9 of Demographics1. The PID-11 rules
						// stop here, so higher components of this field have no field rule in this
						// list.
						Id = "Patient Address Zip_Variable-1",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 9,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Phone Number - Home",
					Segment = @"PID",
					Field = 13,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Phone Number - Home_Generator",
						Name = string.Empty,
						Format = @"{0}{1}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new NumericVariable
						{
						// PID-13 joins two NumericVariables through Format {0}{1}. The first
						// ranges from 100 to 999 and the second from 1000000 to 9999999, and
						// DecimalScale is 0. If the limits are inclusive whole-number bounds, the
						// parts always have 3 and 7 digits. For example, 415 and 5550123 give the
						// ten-digit 4155550123. The lower bounds keep a short value such as 42
						// from shrinking the total.
						Id = "Patient Phone Number - Home_Variable-1",
						LimitationMin = 100,
						LimitationMax = 999,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						IncrementSequenceValue = 1,
						DecimalScale = 0,
						},
						new NumericVariable
						{
						Id = "Patient Phone Number - Home_Variable-2",
						LimitationMin = 1000000,
						LimitationMax = 9999999,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						IncrementSequenceValue = 1,
						DecimalScale = 0,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Phone Number - Business",
					Segment = @"PID",
					Field = 14,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Phone Number - Business_Generator",
						Name = string.Empty,
						Format = @"{0}{1}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new NumericVariable
						{
						// PID-14 copies the PID-13 numeric pair and Format exactly. The two phone
						// fields have separate generators, so home and business numbers are
						// produced independently. Their sequence settings, an increment of 1, are
						// present but switched off by IsSequence false.
						Id = "Patient Phone Number - Business_Variable-1",
						LimitationMin = 100,
						LimitationMax = 999,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						IncrementSequenceValue = 1,
						DecimalScale = 0,
						},
						new NumericVariable
						{
						Id = "Patient Phone Number - Business_Variable-2",
						LimitationMin = 1000000,
						LimitationMax = 9999999,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						IncrementSequenceValue = 1,
						DecimalScale = 0,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Account",
					Segment = @"PID",
					Field = 18,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Account_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-18 component 1 uses the nine-digit, digits-only StringVariable. The
						// rule targets component 1 of the field rather than the field as a whole.
						Id = "Patient Account_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient SSN",
					Segment = @"PID",
					Field = 19,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient SSN_Generator",
						Name = string.Empty,
						Format = @"{0}-{1}-{2}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-19 is the fourth copy of the three-part SSN layout. Its Variables
						// are listed in the order 3, 3, 4 characters, and that order must match
						// Format {0}-{1}-{2} for each group to land in the intended position.
						Id = "Patient SSN_Variable-1",
						LimitationMin = 3,
						LimitationMax = 3,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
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
						AllowNull = false,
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
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Driver License Number",
					Segment = @"PID",
					Field = 20,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Driver License Number_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-20 component 1 gets a nine-digit string. The same field's component
						// 3 has its own date rule next, so each of the two components is replaced
						// by its own generator.
						Id = "Patient Driver License Number_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Driver License Expiration",
					Segment = @"PID",
					Field = 20,
					Component = 3,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Driver License Expiration_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// PID-20 component 3 uses a narrower window: offsets from -30 to 30 with a
						// Month modifier from Now, which spans two and a half years either side if
						// counted in months. It sets IncrementSequenceValue 1 with a Year
						// increment modifier, but IsSequence is false. The DLN component 3
						// data-type rule differs from it, with a ±7 range and 8-character formats.
						Id = "Patient Driver License Expiration_Variable-1",
						LimitationMin = -30,
						LimitationMax = 30,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 1,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Year,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Mother Id",
					Segment = @"PID",
					Field = 21,
					Component = 1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Mother Id_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PID-21 component 1 uses the nine-digit pattern. It is the last of the
						// PID identifier rules that use this pattern, after PID-2, PID-3, PID-4,
						// PID-18 and the PID-20 number.
						Id = "Patient Mother Id_Variable-1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Birth Place",
					Segment = @"PID",
					Field = 23,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Birth Place_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PID-23 is a static birth-place rule, like the GT1, IN1 and NK1
						// birth-place rules.
						Id = "Patient Birth Place_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Date/Time Of Death",
					Segment = @"PID",
					Field = 29,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Date/Time Of Death_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// PID-29 uses the same date settings as PID-7. The two are independent
						// generators, and nothing in these settings keeps the generated death
						// value later than the generated birth value.
						Id = "Patient Date/Time Of Death_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Visit Admit Date/Time",
					Segment = @"PV1",
					Field = 44,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Visit Admit Date/Time_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// PV1-44 counts in Days, from -168 to 0. The next rule counts PV1-45 from
						// 0 to 168. If both are offsets in DateModifier units from the same Now
						// reference, admission falls in the 168 days up to the reference and
						// discharge in the 168 days after it. The two ranges meet only at 0, which
						// keeps discharge from falling before admission. Moving this maximum above
						// 0, or the discharge minimum below 0, would allow inverted stays.
						Id = "Patient Visit Admit Date/Time_Variable-1",
						LimitationMin = -168,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Day,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Patient Visit Discharge Date/Time",
					Segment = @"PV1",
					Field = 45,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Patient Visit Discharge Date/Time_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// PV1-45 mirrors PV1-44's range on the other side of zero, from 0 to 168
						// Days. The discharge value therefore cannot fall before the reference,
						// and through the shared reference it cannot fall before the admission
						// value either. Both rules use 14-character yyyyMMddHHmmss formats for
						// input and output.
						Id = "Patient Visit Discharge Date/Time_Variable-1",
						LimitationMin = 0,
						LimitationMax = 168,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Day,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Staff member Date/Time Of Birth",
					Segment = @"STF",
					Field = 6,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Staff member Date/Time Of Birth_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// STF-6 uses the shared birth-date settings: ±180 Month offsets from Now,
						// 14-character formats and sequence turned off. STF has three rules here,
						// for fields 6, 15 and 31.
						Id = "Staff member Date/Time Of Birth_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Staff E-Mail Address",
					Segment = @"STF",
					Field = 15,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Staff E-Mail Address_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// STF-15 is static. It targets the whole field with Component -1, so the
						// rule does not split the address into components.
						Id = "Staff E-Mail Address_Variable-1"
						}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Name = @"Staff Date/Time Of Death",
					Segment = @"STF",
					Field = 31,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "Staff Date/Time Of Death_Generator",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// STF-31 has the same date configuration as STF-6. It closes the field
						// list, and the array literal that follows ends the set of field rules
						// appended to settings.Fields.
						Id = "Staff Date/Time Of Death_Variable-1",
						LimitationMin = -180,
						LimitationMax = 180,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMddHHmmss",
						DateOutputFormat = "yyyyMMddHHmmss",
						}
						}
					}
				},
});

			#endregion

			#region De-Identification Data Type Settings

			// Data-type rules name a data type by its code and a Component, with no Segment or
			// Field. A data type can appear several times, once per component, as AD does for
			// components 1, 2, 3, 4, 5 and 8. Generator and variable Ids here are fixed GUID-form
			// literals rather than names. When a field rule and a data-type rule could both cover
			// the same position, these settings do not say which one wins.
			settings.DataTypes.AddRange(new[]
			{
				new DeIdentificationDataType
				{
					// AD component 1 reads Demographics1, column 6. That is the same sheet and
					// column as the PID-11 component 1 field rule, so either path draws on the
					// same spreadsheet column for this component.
					Enabled = true,
					DataType = "AD",
					Component = 1,
					Generator = new Generator
					{
						Id = "70627c15-28f0-4608-bdaf-f401b103e1b7",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						Id = "fd22d3df-b830-4503-a736-ab4d50074d47",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 6,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "AD",
					Component = 2,
					Generator = new Generator
					{
						Id = "f833026c-0236-42c8-8cc8-1148badc5a0c",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// AD component 2 is static, matching the PID-11 component 2 field rule.
						// This is the only AD component in the list without a workbook lookup
						// apart from component 8.
						Id = "3e94dd33-d7d0-4f6c-be13-ef4a44d884c3"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "AD",
					Component = 3,
					Generator = new Generator
					{
						Id = "df746bb4-7598-477d-b1c7-7e70b69bfe93",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// AD component 3 reads column 7 of Demographics1, the same lookup that
						// PID-11 component 3 uses.
						Id = "7c49fa11-99d6-45b1-a160-6033e94caeef",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 7,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "AD",
					Component = 4,
					Generator = new Generator
					{
						Id = "2dbdbc0c-a1aa-4b7f-b94b-29f2d893e3e9",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// AD component 4 reads column 8 of Demographics1, matching the PID-11
						// component 4 field rule.
						Id = "1dfeb78b-786f-434c-9b6c-8bd80f5b88dd",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 8,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "AD",
					Component = 5,
					Generator = new Generator
					{
						Id = "f96dcb45-b5c3-405e-89bb-2538bfaf8192",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// AD component 5 reads column 9 of Demographics1. Along with components 1,
						// 3 and 4, it repeats the PID-11 column mapping one-for-one.
						Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics1",
						ColumnId = 9,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "AD",
					Component = 8,
					Generator = new Generator
					{
						Id = "c71ca652-b085-4550-94d8-1f18c0e9fe2e",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// AD component 8 is static. PID-11 has no field rule for component 8, so
						// for that position this data-type rule is the only entry in these
						// settings.
						Id = "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CNN",
					Component = 1,
					Generator = new Generator
					{
						Id = "94d2936a-79d8-4546-8b58-f3885420fac9",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// CNN component 1 uses the nine-digit, digits-only StringVariable.
						// Data-type rules have no IsId property, so there is no ID flag here,
						// unlike the PID-3 field rule.
						Id = "7597d628-6a14-4807-ac85-ebef025b9f56",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CNN",
					Component = 2,
					Generator = new Generator
					{
						Id = "553bf041-00e6-484e-86a9-a0eb15129027",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// CNN component 2 reads Demographics2, column 2, the sheet and column the
						// PID-6 component 1 mother-name rule uses.
						Id = "ee4ac301-095e-4124-b039-c5dec5e76091",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics2",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CNN",
					Component = 3,
					Generator = new Generator
					{
						Id = "2aaf6230-3ceb-4d0b-8ed6-f5d68055a01f",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// CNN component 3 reads Demographics2, column 1, the same as PID-6
						// component 2. CNN components 2 and 3 are thus ordered last-then-first in
						// the same way as PID-6.
						Id = "9a38de15-80fe-4e7a-bb99-4bdbeb86a912",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics2",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CNN",
					Component = 4,
					Generator = new Generator
					{
						Id = "80bab831-d739-49c6-a2eb-1a4bb67def84",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// CNN component 4 is static. This is the same handling as the third name
						// component in the PID-5, PID-6 and PID-9 field rules.
						Id = "63083e76-257b-4866-868d-c63df9cba3a9"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CX",
					Component = 1,
					Generator = new Generator
					{
						Id = "dd0c1135-309f-4cea-8426-b10cd5c00500",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// CX component 1 uses the nine-digit pattern. It is the only CX rule, so
						// other CX components keep whatever the rest of the settings do with them.
						Id = "ca64682f-fdb7-4661-b329-610c3bffec5c",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "DLN",
					Component = 1,
					Generator = new Generator
					{
						Id = "9fee3557-f29d-44dc-8609-37a63230d30a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// DLN component 1 uses a nine-digit string, the same as the PID-20
						// component 1 field rule.
						Id = "2c004713-9ced-43d4-8121-83aa7c9ddd3f",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "DLN",
					Component = 3,
					Generator = new Generator
					{
						Id = "6505d97d-be48-4154-8768-8eec561c0005",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new DateTimeVariable
						{
						// DLN component 3 uses offsets from -7 to 7 with a Month modifier from
						// Now, and the 8-character yyyyMMdd layout for both input and output. The
						// PID-20 component 3 field rule instead uses ±30 and 14-character formats.
						// Which of these applies to a given position changes both the spread of
						// generated dates and their length.
						Id = "f7041c58-158c-4d1e-a5e7-6c26c05f726c",
						LimitationMin = -7,
						LimitationMax = 7,
						AllowNull = false,
						IsSequence = false,
						IncrementSequenceValue = 0,
						IsSequenceRecycling = false,
						DateModifier = DateGeneratorInterval.Month,
						DateReferenceBase = DateGeneratorReferenceBase.Now,
						IncrementSequenceDateModifier = DateGeneratorInterval.Day,
						DateInputFormat = "yyyyMMdd",
						DateOutputFormat = "yyyyMMdd",
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "FN",
					Component = 1,
					Generator = new Generator
					{
						Id = "0d75e64a-a191-4608-a53c-880455805df0",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// FN component 1 reads Demographics3, column 2, the same sheet and column
						// as the PID-9 component 1 field rule.
						Id = "a488bf14-26ed-4938-8009-7b2fb78c7381",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics3",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "FN",
					Component = 3,
					Generator = new Generator
					{
						Id = "fe249c2b-20bc-4e39-8120-fea3019ab43a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// FN component 3 reads the same Demographics3 column 2 as FN component 1.
						// The two are separate variables, so each is looked up on its own.
						Id = "8bed50ec-1980-47bb-9d7d-4e2d7715f196",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics3",
						ColumnId = 2,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "FN",
					Component = 5,
					Generator = new Generator
					{
						Id = "325653f4-1ca0-4a21-b27d-a9ca32a3bfd7",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// FN component 5 is the third FN rule pointing at Demographics3, column 2.
						// All three FN components therefore draw from one column.
						Id = "eedb19d0-2fa3-4f23-85ad-8ea59db1f466",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics3",
						ColumnId = 2,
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
						Id = "f18f464d-f7d4-40d1-9f56-9db221be147e",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new UnstructuredDataVariable
						{
						// FT is the only data-type rule with Component -1. It uses
						// UnstructuredDataVariable, the same type as the OBX-5 field rule, and
						// sets nothing but the Id.
						Id = "67556a6f-8ccd-481a-98a3-bbc2a703a563"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 9,
					Generator = new Generator
					{
						Id = "ccdbb0f9-797a-4987-bfd7-10e0be380372",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// LA2 component 9 reads Demographics4, column 6. The LA2 rules for
						// components 9 to 13 and 16 follow the AD layout for components 1 to 5 and
						// 8, each shifted by 8. For example, 9 − 8 = 1 and 16 − 8 = 8, with the
						// same columns 6 to 9 and the same static positions.
						Id = "2bf56c91-0c47-437e-a709-c2adad6304f5",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics4",
						ColumnId = 6,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 10,
					Generator = new Generator
					{
						Id = "8d0b127b-7946-47be-807c-6e35a32d163c",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// LA2 component 10 is static, the counterpart of AD component 2 under the
						// shift of 8.
						Id = "1ff419a5-3f59-4e97-a838-efe30654a23c"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 11,
					Generator = new Generator
					{
						Id = "00e11063-60ba-4212-ac12-51619242bd57",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// LA2 component 11 reads column 7 of Demographics4, mirroring AD component
						// 3 reading column 7 of Demographics1.
						Id = "7f858c9e-f5eb-4f0a-84d0-232a7a5027f7",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics4",
						ColumnId = 7,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 12,
					Generator = new Generator
					{
						Id = "5dabf649-092c-4321-8c19-3edfa5827b3d",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// LA2 component 12 reads column 8 of Demographics4, mirroring AD component
						// 4.
						Id = "34207231-4a05-4588-b72c-644e8e65c124",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics4",
						ColumnId = 8,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 13,
					Generator = new Generator
					{
						Id = "9cfd34f8-32f4-48c1-b85a-e9f5cb123e1f",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// LA2 component 13 reads column 9 of Demographics4, which completes the
						// run of lookups over columns 6 to 9 on this sheet.
						Id = "cd7e68a4-823a-4ce8-ba25-5517e91aada0",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics4",
						ColumnId = 9,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "LA2",
					Component = 16,
					Generator = new Generator
					{
						Id = "05e408f0-2660-4cff-becc-20c23e856b83",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// LA2 component 16 is static, the counterpart of AD component 8. No LA2
						// rule covers components 14 or 15.
						Id = "f77904eb-bcdb-44b7-a4f9-6aa897e54162"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PLN",
					Component = 1,
					Generator = new Generator
					{
						Id = "05e075c3-7ac6-42b6-ad70-84f46291106b",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PLN component 1 uses the nine-digit, digits-only StringVariable, and it
						// is the only PLN rule.
						Id = "6f866c6a-9f16-411b-b5dd-b306089feb00",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PPN",
					Component = 1,
					Generator = new Generator
					{
						Id = "dc618f01-d288-4d46-a389-473521717a2a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// PPN component 1 uses the nine-digit pattern, like CNN and XCN component
						// 1.
						Id = "9f057117-3c4e-43fa-8844-d47a1939c742",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PPN",
					Component = 3,
					Generator = new Generator
					{
						Id = "9e49915f-6f6f-47cb-85e5-cb0177359c89",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// PPN component 3 reads Demographics5, column 1. It is the only rule that
						// reads that sheet.
						Id = "19bb8446-5da7-44a1-a440-8e5da93a765c",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics5",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PPN",
					Component = 4,
					Generator = new Generator
					{
						Id = "691ee825-4330-4f43-876e-ec09213c48b7",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// PPN component 4 is static, matching the fourth-component handling of CNN
						// and XCN.
						Id = "2e2c00cb-6173-45cf-857c-734e5f4c2361"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "SAD",
					Component = 1,
					Generator = new Generator
					{
						Id = "ce292255-fb85-472a-a0a7-d355e2967ac7",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// SAD component 1 reads Demographics6, column 6. Across the three SAD
						// rules the column numbers fall as the components rise: 1 reads column 6,
						// 2 reads column 5 and 3 reads column 4.
						Id = "f18b6e69-a292-4ba7-8172-1cf692761334",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics6",
						ColumnId = 6,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "SAD",
					Component = 2,
					Generator = new Generator
					{
						Id = "21ecd731-93bc-4438-96d7-a1e7edb0763d",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// SAD component 2 reads Demographics6, column 5. Swapping these column
						// numbers would swap which spreadsheet column fills which part of the
						// address.
						Id = "20018d03-399a-4435-9469-a3bc8a3a9380",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics6",
						ColumnId = 5,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "SAD",
					Component = 3,
					Generator = new Generator
					{
						Id = "b86aedba-f149-4ec1-b627-15295fc4a723",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// SAD component 3 reads Demographics6, column 4, the last of the three SAD
						// lookups.
						Id = "b92869ca-fbbc-45d9-8044-08fa4453ed66",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics6",
						ColumnId = 4,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 2,
					Generator = new Generator
					{
						Id = "2ee1e482-f1ff-48be-8325-22a57195c806",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XAD component 2 is static. The XAD rules cover components 2, 3, 4, 5, 8
						// and 19.
						Id = "22543c77-8dc4-4de6-a133-c3ffc683ad7a"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 3,
					Generator = new Generator
					{
						Id = "d74f07f9-b652-4dd5-a67b-56c91ef7fb4a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// XAD component 3 reads Demographics7, column 7. The XAD rules use columns
						// 7, 8 and 9 for components 3, 4 and 5, the same column numbers the AD
						// rules use for those components, but on a different sheet.
						Id = "6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics7",
						ColumnId = 7,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 4,
					Generator = new Generator
					{
						Id = "d9122e31-5162-4767-ab3b-c01c84583d29",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// XAD component 4 reads Demographics7, column 8, between the component 3
						// lookup at column 7 and the component 5 lookup at column 9.
						Id = "deb772b8-6a83-4908-ba5b-e47067e8668a",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics7",
						ColumnId = 8,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 5,
					Generator = new Generator
					{
						Id = "a8263998-92e0-41bb-9645-82437c216837",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// XAD component 5 reads Demographics7, column 9. It is the last
						// workbook-backed XAD rule.
						Id = "2657f11c-53ea-4d45-a35f-a121cfe7b892",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics7",
						ColumnId = 9,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 8,
					Generator = new Generator
					{
						Id = "63ab67c9-e689-4272-a766-de1783d3efea",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XAD component 8 is static, matching AD component 8 and LA2 component 16.
						Id = "be66bcb1-0f16-4a1e-810d-f909506bbde9"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XAD",
					Component = 19,
					Generator = new Generator
					{
						Id = "c999b59f-699c-42ab-9aea-dd8d118fed10",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XAD component 19 is static and has the highest component number in
						// either list.
						Id = "e5ec1664-84e5-455c-b23a-828b69fef9c8"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XCN",
					Component = 1,
					Generator = new Generator
					{
						Id = "64a5b59c-b848-4e43-b784-eb88993d7989",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// XCN component 1 uses the nine-digit, digits-only StringVariable, like
						// CNN and PPN component 1.
						Id = "0b467b8e-7ed6-4259-9349-ca4e69d4dac5",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XCN",
					Component = 3,
					Generator = new Generator
					{
						Id = "cef38ccf-efa1-4aef-b4a2-50826ac828f8",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// XCN component 3 reads Demographics8, column 1. It is the only rule that
						// reads that sheet.
						Id = "00c5ad04-ab1e-41cd-ba2e-563362b2ab94",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics8",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XCN",
					Component = 4,
					Generator = new Generator
					{
						Id = "e7ae3f99-b474-4589-80ab-1d57f3c9af9a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XCN component 4 is static. The XCN rules thus follow the CNN and PPN
						// pattern of a digit string first and a static fourth component.
						Id = "98f6293d-7ba2-4fea-8abc-9212a21f3b38"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XON",
					Component = 1,
					Generator = new Generator
					{
						Id = "6238f210-9f87-406e-bb63-c6084b4675eb",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XON component 1 is static, while XON components 3 and 10 get digit
						// strings. This is the reverse of the CX, CNN, XCN and PPN rules, where
						// component 1 is the digit string.
						Id = "5593a31d-d9b2-480a-afcf-96cf60268db0"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XON",
					Component = 3,
					Generator = new Generator
					{
						Id = "4cf09705-ab64-472c-8d62-82c1bfe4cf6b",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// XON component 3 uses the nine-digit pattern with AllowNull false.
						Id = "6cc2d92b-4d09-4c6f-960e-8c83510f38f6",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XON",
					Component = 10,
					Generator = new Generator
					{
						Id = "a9e2e771-a491-4e9b-8f9f-6a7ca0bd2a5f",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StringVariable
						{
						// XON component 10 uses the same nine-digit pattern as component 3. The
						// two are separate generators, so nothing here makes their values match.
						Id = "f23645e0-30ef-42ec-a036-9a1cd60971e1",
						LimitationMin = 9,
						LimitationMax = 9,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XPN",
					Component = 2,
					Generator = new Generator
					{
						Id = "f1978c10-c4c9-4492-a6f1-67327a0ddf2e",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new ExcelFileVariable
						{
						// XPN component 2 reads Demographics9, column 1. The PID-5 component 2
						// field rule reads Demographics1, column 1, so the two paths draw on
						// different sheets for a similar position.
						Id = "92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
						LimitationMin = 0,
						LimitationMax = 0,
						AllowNull = false,
						IsSequence = false,
						IsSequenceRecycling = false,
						FilePath = "%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
						WorksheetName = @"Demographics9",
						ColumnId = 1,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XPN",
					Component = 3,
					Generator = new Generator
					{
						Id = "7201dfcb-ab94-4515-b768-8796a28dbb9d",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XPN component 3 is static. No XPN rule covers component 1.
						Id = "e09448f4-9a70-4447-9a44-85e7457cee92"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 1,
					Generator = new Generator
					{
						Id = "9df76bcb-514a-4450-ba7c-b44d9a5e2426",
						Name = string.Empty,
						Format = @"{0}{1}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 1 joins a StaticVariable whose ValueContent is 555 with a
						// digit-only StringVariable of fixed length 4, through Format {0}{1}. The
						// result is 3 + 4 = 7 characters, for example 5550142. This XTN rule and
						// the component 7 rule are the only entries that set ValueContent. The
						// field rules for PID-13 and PID-14 build ten-digit numbers instead.
						Id = "f322d85a-c4be-40d6-bb5c-ffcb999dbf08",
						ValueContent = "555",
						},
						new StringVariable
						{
						Id = "4c6ec76f-511d-44da-9824-5bf6dda4b17d",
						LimitationMin = 4,
						LimitationMax = 4,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 4,
					Generator = new Generator
					{
						Id = "65a55f18-4931-4913-9c66-9bebe22f2afd",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 4 is static with no ValueContent, so unlike component 1 it
						// does not carry the 555 prefix.
						Id = "24c6ee47-5bb8-4781-9d16-53f3bf8adf97"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 6,
					Generator = new Generator
					{
						Id = "68dafd55-2387-4d6a-8181-2b0f020831f2",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 6 is static. It sets only an Id, and its Format is empty
						// because it has one variable.
						Id = "160951f8-ba94-4b08-a19e-4bc617004f17"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 7,
					Generator = new Generator
					{
						Id = "31245d9e-d606-46a6-8bb5-71296b43eeeb",
						Name = string.Empty,
						Format = @"{0}{1}",
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 7 repeats the component 1 construction: static 555
						// followed by a four-digit string, giving seven characters. Editing one of
						// these two rules leaves the other unchanged.
						Id = "c5d73dd3-4d11-4938-ae77-a8a565df331f",
						ValueContent = "555",
						},
						new StringVariable
						{
						Id = "52365d23-32b5-449d-b613-89b7f1b81d6b",
						LimitationMin = 4,
						LimitationMax = 4,
						IncludeLowercaseLetter = false,
						IncludeUppercaseLetter = false,
						IncludeDigit = true,
						IncludeSpecialCharacter = false,
						AllowNull = false,
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 9,
					Generator = new Generator
					{
						Id = "db616eb1-d78b-4e39-9e9f-eec16d087160",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 9 is static, like components 4 and 6.
						Id = "98d360f5-2471-47e8-b954-68750653aa26"
						}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "XTN",
					Component = 12,
					Generator = new Generator
					{
						Id = "3dac1de1-5b62-4f01-8271-8e44e7d4addf",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Variable,
						Variables = new System.Collections.Generic.List<Variable>
						{
						new StaticVariable
						{
						// XTN component 12 is static and is the last data-type rule. The array
						// closes right after it and is passed to settings.DataTypes.
						Id = "7e751372-6aea-4e1c-a8d1-325bac0984e2"
						}
						}
					}
				},
			});

			#endregion

			// Returns the same object that was created at the start, with its two lists now
			// filled. Nothing is cached between calls, so every caller gets a separate set of rule
			// objects.
			return settings;
		}
	}
}

/*
 * Builds the built-in rule set for version 2.2: a list of fixed segment-and-field rules and a list
 * of rules keyed by data type and component, each with a generator made of one or more variables.
 * Every rule here is enabled, and every generator has an empty Name and a Null value type. Format
 * is empty except where several variables are combined. The data-type rules are tied to no
 * position; they are expanded later against a specification's segments into field rules of their
 * own.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
	public partial class DeIdentificationRules : IXmlSerializable
	{
		/// <summary>
		///  Creates new instance of de identification rules with default methas by version 2.2.
		/// </summary>
		private static DeIdentificationRules CreateDefaultDeIdentificationRulesV22()
		{
			// Each call returns a new rule set, but every generator and variable Id below is a
			// fixed literal, so all sets built here carry the same Ids.
			var deIdentificationRules = new DeIdentificationRules();
			// Field rules are appended in the order listed, grouped by segment: PID-2 and PID-3,
			// then GT1, IN1, IN2, IN3, NK1, OBX, the other PID fields, PV1 and STF. Each
			// initializer first runs the parameterless DeIdentificationField constructor, which
			// names the rule and resets ids on a CreateNew generator. The Segment, Field and
			// Generator assigned afterwards replace those values, so the name is not recomputed
			// from them and the Ids written below are kept.
			deIdentificationRules.Fields.AddRange(new DeIdentificationField[]
			{
				new DeIdentificationField
				{
					// PID-2 and PID-3 are the only rules in this list with IsId true; IsId is part
					// of DeIdentificationField equality and hashing, so changing it changes how
					// these rules compare.
					Enabled = true,
					Segment = "PID",
					Field = 2,
					Component = -1,
					SubComponent = -1,
					IsId = true,
					Generator = new Generator
					{
						Id = "1846515e-b1cf-4b5d-9284-cb7a81ec8d9d",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// A digit-only StringVariable with LimitationMin equal to
								// LimitationMax; the hexadecimal literal 0x9 is the integer 9, the
								// same value that later entries write as 9.
								Id = "8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					Segment = "PID",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = true,
					Generator = new Generator
					{
						Id = "7eb57e3b-e2ce-4a9e-b5ac-3475d1f4f187",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID-3 repeats the digit-only settings of PID-2 under its own
								// generator and variable Ids.
								Id = "a63a357e-d694-4cce-b872-c080bb589525",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					Segment = "GT1",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "f6fd084f-b12c-44e4-a204-7de765c722ac",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// First DateTimeVariable. LimitationMin is the int -180 and
								// LimitationMax the double 180.0, so the property must accept a
								// double, to which the int converts. The range is symmetric around
								// zero, paired with DateModifier Year and DateReferenceBase Now,
								// and input and output share the eight-digit yyyyMMdd pattern.
								// Sequence options are all off.
								Id = "9fee97ff-528c-463b-a3d5-9df32a20a375",
								LimitationMin = -180,
								LimitationMax = 180.0,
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
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "GT1",
					Field = 12,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "96493243-1d15-4012-8874-43cc9889b1f1",
						Name = string.Empty,
						Format = "{0}-{1}-{2}",
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// GT1-12 joins three digit-only StringVariables through a Format
								// with three placeholders separated by hyphens; in list order
								// their limits are 3, 3 and 4. IN2-2 and PID-19 repeat this layout
								// with new Ids.
								Id = "1805e30e-0789-4662-a672-003a001d6673",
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
								Id = "5ab905bf-496e-475c-b43e-039109447563",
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
								Id = "cd57612a-fa0b-410e-bbca-27c4ac9b7521",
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
					Segment = "GT1",
					Field = 16,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "fe02d09c-c7e1-4752-b688-80889b2beec6",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// GT1-16 uses a StaticVariable with only an Id. No ValueContent is
								// set here, unlike the TN data-type rule at the end of this
								// method.
								Id = "55c3d353-90ce-4802-929d-4c8dab8bd294"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "GT1",
					Field = 19,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "87184792-737c-4165-91f7-77937660cb61",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// GT1-19 takes the single digit-only StringVariable with both
								// limits at 9, written in decimal but equal to 0x9.
								Id = "4e4b0b7f-61c1-4e49-a7de-163303b66064",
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
					Segment = "GT1",
					Field = 21,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "3402e108-baf6-4ffb-8ed8-2cc1816f6881",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// GT1-21, like GT1-16, gets a StaticVariable carrying nothing but
								// its Id.
								Id = "4287f3d3-accd-4e87-8f04-eb05829a068b"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN1",
					Field = 3,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "4f51b50a-56a0-4ea5-a2ee-cb0239d1b994",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN1 rules start here. From IN1-3 to IN1-11 the rules alternate:
								// fields 3, 8 and 10 get the 9-digit StringVariable, fields 4, 9
								// and 11 a bare StaticVariable.
								Id = "1604f328-8499-4275-bf1e-b03a89164d3c",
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
					Segment = "IN1",
					Field = 4,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "31e8067d-5d3a-484e-b23d-4d24344fc51c",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// IN1-4 is the first of the three alternating StaticVariable rules
								// in IN1.
								Id = "7db21feb-4244-4c04-bd6c-0abdfc3a8503"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN1",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "6a3f6e1d-a853-445e-a6fd-ed5cf9456288",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN1-8 has the same 9-digit settings as IN1-3.
								Id = "8ba99950-0dff-40fb-9efb-d42b60fa59cc",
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
					Segment = "IN1",
					Field = 9,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "bc459d82-99da-4b55-9e80-206e6f2932a7",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// IN1-9, a bare StaticVariable.
								Id = "bc53b146-82da-4a62-a194-3c4bc7051e07"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN1",
					Field = 10,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "f8568774-24cf-47e7-b5fb-e6bd7dc3ae0e",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN1-10, again the 9-digit StringVariable.
								Id = "1a256593-620b-42ba-bde3-788bfdaef220",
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
					Segment = "IN1",
					Field = 11,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "000d3379-009c-4ddd-bea3-58ec3f2e0b31",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// IN1-11 ends the alternating run with a StaticVariable.
								Id = "009f2418-36c3-4be4-98c9-34c728edcfe5"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN1",
					Field = 18,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "518fe1e9-7107-49ac-9a95-a0f88a566453",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// IN1-18 copies the GT1-8 date settings: -180 to 180.0, Year
								// modifier, Now as base, yyyyMMdd in and out.
								Id = "6fd10408-5d05-42ee-9cbc-8e1e2aa805ab",
								LimitationMin = -180,
								LimitationMax = 180.0,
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
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN1",
					Field = 36,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "9a29aa35-bc33-4b89-8c3e-57468ce9a0d5",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN1-36, the last IN1 rule, uses the 9-digit StringVariable
								// again.
								Id = "9f5b6087-4d65-415d-8e89-9696f51b9b27",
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
					Segment = "IN2",
					Field = 1,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "c282b832-5df9-4303-a295-5141dda47ecb",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN2 rules start; IN2-1 uses the 9-digit StringVariable.
								Id = "e77c5e50-b7b8-4573-b780-211233cfda37",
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
					Segment = "IN2",
					Field = 2,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "2d908349-09ed-41f4-b8a7-940813fac8fa",
						Name = string.Empty,
						Format = "{0}-{1}-{2}",
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN2-2 is the second of the three hyphenated 3-3-4 layouts, with
								// the same limits as GT1-12 in the same order.
								Id = "92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1",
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
								Id = "79b19d76-2aea-4ea3-889c-004ec6a682c2",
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
								Id = "677971db-934e-4bf0-8ed5-8fa2a36ba0aa",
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
					Segment = "IN2",
					Field = 6,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "a22d523f-7915-4eaf-8887-c3a66d38fedb",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN2-6, IN2-8 and IN2-10 each take the same 9-digit
								// StringVariable settings.
								Id = "2eabbf50-ccac-45b7-9f42-70ad42f9a142",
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
					Segment = "IN2",
					Field = 8,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "03a921aa-ec10-45c2-92d2-bd2e8d807253",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN2-8, same settings as IN2-6.
								Id = "02b08486-af4d-4699-8b83-6536747e3abf",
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
					Segment = "IN2",
					Field = 10,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "11cfb18a-c496-40ad-b3f1-694686131918",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// IN2-10, same settings as IN2-6.
								Id = "4f7a2cf5-fb90-4540-abac-0ca3eb711c20",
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
					Segment = "IN2",
					Field = 17,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "abbfe47f-5e6f-4a87-b6d6-08a4d5ddd7ef",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// IN2-17 is the third date rule with the GT1-8 settings and the
								// eight-digit yyyyMMdd formats.
								Id = "40404ab0-78d0-457c-b39d-d5e69192ac3e",
								LimitationMin = -180,
								LimitationMax = 180.0,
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
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN3",
					Field = 15,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "44f8c769-0312-4c17-a731-e0ea5d740e7a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// Both IN3 rules, fields 15 and 21, use bare StaticVariables.
								Id = "6cd1d051-2cb5-4d00-8729-2c09d59734f7"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "IN3",
					Field = 21,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "61b40f84-2afe-4d9f-ba53-806f4ac7c56b",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// IN3-21, a StaticVariable with only its Id.
								Id = "d96e178c-85e4-4ef8-ae6b-d2ce77bef08b"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "NK1",
					Field = 10,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "0c471cf7-ad8d-4e51-9a9b-4ad32fea9b94",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// NK1 has three rules: fields 10 and 13 get StaticVariables, field
								// 12 the 9-digit StringVariable.
								Id = "403e4c13-6798-4510-bc90-d532894b569e"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "NK1",
					Field = 12,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "765d5fd4-c476-4069-8fde-c1832e79f096",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// NK1-12, the only NK1 rule with a StringVariable.
								Id = "c1786e71-53eb-4db5-85cb-b8f5b5332f2a",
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
					Segment = "NK1",
					Field = 13,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "02b9733d-b20a-489f-969a-d88524d48a7a",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// NK1-13, the second NK1 StaticVariable.
								Id = "b391c24f-5f0f-4e94-a345-e8244aea611e"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "OBX",
					Field = 5,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "d7a30c86-40b0-4a3a-9b92-7eb5869dcf62",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  UnstructuredDataVariable
							{
								// OBX-5 is the only field rule with an UnstructuredDataVariable;
								// the FT data-type rule is the one other place it appears.
								Id = "6f6fa53f-8c2c-4ba1-bb10-09bffc18c653"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "PID",
					Field = 4,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "8429c8d9-cd7c-4e79-9f75-e285dce25eb1",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID-4 uses the same 9-digit settings as PID-2 and PID-3, but
								// with IsId false.
								Id = "6376ce5b-a6a0-4451-a970-b981435a09eb",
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
					Segment = "PID",
					Field = 6,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "2738c3bc-a8e0-4275-8a91-4b59a60d8c53",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PID-6 is the only field rule that reads an Excel file, worksheet
								// Demographics1, column 2. The $@ prefix gives a verbatim
								// interpolated string with no placeholders, so the value is the
								// literal text, and the %AllUsersProfile% token is stored as
								// written. Like every ExcelFileVariable here, it has limits of 0
								// and sequences off.
								Id = "b7a30f43-549a-4c3b-9278-483d2d7ef516",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics1",
								ColumnId = 2
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "PID",
					Field = 7,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "f19ed026-51d0-44f6-b40c-bb48b015b095",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// PID-7 differs from the other Year-based dates only in its
								// 14-digit yyyyMMddHHmmss formats, which carry a time as well as a
								// date.
								Id = "6fdf07ca-d786-48d2-8562-7ddcb8167bdc",
								LimitationMin = -180,
								LimitationMax = 180.0,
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
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "PID",
					Field = 19,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "5f4cd383-933d-4067-8df6-7270188d1f43",
						Name = string.Empty,
						Format = "{0}-{1}-{2}",
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// PID-19 is the last of the three hyphenated 3-3-4 StringVariable
								// layouts.
								Id = "ae4d7cba-dd90-4b7d-963a-4c7689457da2",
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
								Id = "cd77592a-3d35-431c-b00c-2c9a2fe9c1af",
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
								Id = "95169519-7635-4a5a-8894-6ee73ab07930",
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
					Segment = "PID",
					Field = 23,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "1f18716c-46d5-4876-b4cc-7f8ef2fd5edd",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// PID-23, a bare StaticVariable.
								Id = "298e01ed-ccac-4c1d-9adc-21e0c5bec03a"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "PV1",
					Field = 44,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "9f0bbf52-b04c-433d-aa73-422949779bcc",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// PV1-44 and PV1-45 are the only dates with DateModifier Second
								// and limits of 168 rather than 180. PV1-44 spans -168 to 0 and
								// PV1-45 spans 0 to 168, so one range stays at or below zero and
								// the other at or above. Both LimitationMax values here are
								// integers.
								Id = "b1839ce5-0c75-456d-bba0-3f26000b45b0",
								LimitationMin = -168,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Second,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Day,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "PV1",
					Field = 45,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "481198f8-b543-4e30-bf91-1af59c5278fd",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// PV1-45 mirrors PV1-44, with the range moved to 0 to 168 and the
								// same formats.
								Id = "777b908e-cb1e-4c2f-9f7c-97933f0841fa",
								LimitationMin = 0,
								LimitationMax = 168,
								AllowNull = false,
								IsSequence = false,
								IncrementSequenceValue = 0,
								IsSequenceRecycling = false,
								DateModifier = DateGeneratorInterval.Second,
								DateReferenceBase = DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier = DateGeneratorInterval.Day,
								DateInputFormat = "yyyyMMddHHmmss",
								DateOutputFormat = "yyyyMMddHHmmss"
							}
						}
					}
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "STF",
					Field = 6,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "a8475225-0632-43be-b53f-14c0fbf3767b",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new DateTimeVariable
							{
								// STF-6 matches PID-7: Year modifier, -180 to 180.0, and 14-digit
								// formats.
								Id = "ba54cb34-66da-46c1-a9ab-f1b5d2b9b590",
								LimitationMin = -180,
								LimitationMax = 180.0,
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
				},
				new DeIdentificationField
				{
					Enabled = true,
					Segment = "STF",
					Field = 15,
					Component = -1,
					SubComponent = -1,
					IsId = false,
					Generator = new Generator
					{
						Id = "ae28f52e-0dbf-415a-8741-0510339b1dc8",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// STF-15, the last field rule, uses a bare StaticVariable.
								Id = "a4e86387-ff7f-41f2-b90d-4129fda8df33"
							}
						}
					}
				}
			});
			// DeIdentificationDataType.GetDeIdenticationFields turns each of these into field
			// rules for every segment field, and every field component, whose DataType matches. It
			// copies the variables and suffixes their Ids with -1, -2 and so on for each use. Each
			// initializer replaces the CreateNew generator made by the parameterless
			// DeIdentificationDataType constructor. The rules with Component -1 pass that value on
			// as the generated rule's component.
			deIdentificationRules.DataTypes.AddRange(new DeIdentificationDataType[]
			{
				new DeIdentificationDataType
				{
					// AD has rules for components 1 to 5 and 8; with no rule for components 6 and
					// 7, expansion produces nothing for them.
					Enabled = true,
					DataType = "AD",
					Component = 1,
					Generator = new Generator
					{
						Id = "1ccb23f2-cf9b-4229-815a-3bf755636682",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// AD component 1 reads Demographics2 column 6; components 3, 4 and
								// 5 continue with columns 7, 8 and 9.
								Id = "fd22d3df-b830-4503-a736-ab4d50074d47",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 6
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
						Id = "ee10d39b-1073-44bd-ad9c-92c28efc64cb",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// AD components 2 and 8 use bare StaticVariables.
								Id = "8cd2ef86-dcc5-43da-9127-2f4d0d34d9f2"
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
						Id = "cdd8b4fc-44d1-4887-a94f-28c2a471679c",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// AD component 3, Demographics2 column 7.
								Id = "7c49fa11-99d6-45b1-a160-6033e94caeef",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 7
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
						Id = "1055a6e9-9f8b-4a4d-9371-6e0bd1c86ea8",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// AD component 4, Demographics2 column 8.
								Id = "9cb0251a-8a75-4731-b31b-779ac2d2b388",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 8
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
						Id = "187e4aef-6067-45b5-9500-d6930058ca73",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// AD component 5, Demographics2 column 9.
								Id = "5631f6d8-6def-46b3-9e62-fc83e77ec711",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics2",
								ColumnId = 9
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
						Id = "cda5215d-7b9b-4f32-b3d0-46d97ba398f6",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// AD component 8, a StaticVariable with only its Id.
								Id = "7adb9f20-0cad-4e45-a57c-f1e80cad1ee4"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CK_ACCOUNT_NO",
					Component = 1,
					Generator = new Generator
					{
						Id = "3db01192-fb33-4b1b-8b93-36dee569d0a0",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CK_ACCOUNT_NO, CK_PAT_ID, CM_LICENSE_NO, CM_PAT_ID,
								// CM_PAT_ID_0192 and CM_PLN each have one rule for component 1,
								// with the 9-digit StringVariable written as 0x9.
								Id = "6afe77c9-3c15-4ad2-8951-3f93ab23d14d",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CK_PAT_ID",
					Component = 1,
					Generator = new Generator
					{
						Id = "f845a4ac-223c-4cd0-9717-6fdc96635c43",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CK_PAT_ID, component 1, same 9-digit settings.
								Id = "dafbdd16-d6e0-48db-9088-d3debf1dd166",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CM_INTERNAL_LOCATION",
					Component = -1,
					Generator = new Generator
					{
						Id = "533ffbed-17dc-455b-9888-28e5655e3a97",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// CM_INTERNAL_LOCATION is the only CK_ or CM_ type with Component
								// -1 and a StaticVariable instead of a digit string.
								Id = "e07c4c18-4491-4f1a-9bde-dbc148f9704f"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CM_LICENSE_NO",
					Component = 1,
					Generator = new Generator
					{
						Id = "ef8c5144-cf3c-44c5-9f13-0a38f67750c3",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CM_LICENSE_NO, component 1, 9-digit StringVariable.
								Id = "59813a4a-b267-4d08-b468-d43358654e9d",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CM_PAT_ID",
					Component = 1,
					Generator = new Generator
					{
						Id = "0a759a1f-8da5-4e9e-b00d-d083b8f33058",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CM_PAT_ID, component 1, 9-digit StringVariable.
								Id = "6cb1f55a-a587-4da9-ab39-61bc2e7d9417",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CM_PAT_ID_0192",
					Component = 1,
					Generator = new Generator
					{
						Id = "fc7d5db7-4bf1-4935-b258-0a3963dccee2",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CM_PAT_ID_0192 is listed as a separate type from CM_PAT_ID,
								// since matching on DataType is by exact string.
								Id = "7957bce0-dd4d-4fc7-86a7-52507f97288a",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CM_PLN",
					Component = 1,
					Generator = new Generator
					{
						Id = "447b2b64-b2a4-466c-9ea3-ba5b978441db",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CM_PLN, component 1, 9-digit StringVariable.
								Id = "aa4fc4ab-d332-4bc6-9165-9f80a3b0ce24",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CN_PERSON",
					Component = 1,
					Generator = new Generator
					{
						Id = "a038da57-1717-480e-ace0-c6e710cb29b3",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CN_PERSON and CN_PHYSICIAN share one layout: component 1 is a
								// 9-digit StringVariable, components 2 and 3 read columns 2 and 1
								// of their own worksheet, and component 4 is static.
								Id = "57c9d89d-a538-4eb8-8ba1-5e1768bd65e6",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CN_PERSON",
					Component = 2,
					Generator = new Generator
					{
						Id = "4ebc9306-a7c7-4be2-a7b8-432b92efff75",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// CN_PERSON component 2 reads Demographics3 column 2.
								Id = "3cdba69a-d92e-42dd-a36f-8792ca9be1cd",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics3",
								ColumnId = 2
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN_PERSON",
					Component = 3,
					Generator = new Generator
					{
						Id = "a2a0b9c0-b3cd-4f7b-8333-44bd4f00327c",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// CN_PERSON component 3 reads Demographics3 column 1, the reverse
								// of the column order of the components.
								Id = "9be031d4-e455-4b20-b025-a50b41e791e2",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics3",
								ColumnId = 1
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN_PERSON",
					Component = 4,
					Generator = new Generator
					{
						Id = "bfdea084-d0a7-41f7-aaa5-04b35ce3ec13",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// CN_PERSON component 4, a bare StaticVariable.
								Id = "d7815d0f-c3bc-4b62-b7be-9f7634ce44c0"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN_PHYSICIAN",
					Component = 1,
					Generator = new Generator
					{
						Id = "bfc6ae2f-fb00-425b-9066-88b5a4ce1fcd",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// CN_PHYSICIAN component 1, the 9-digit StringVariable.
								Id = "5914bbd9-8773-4d8e-972c-98e13cf8c2a2",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "CN_PHYSICIAN",
					Component = 2,
					Generator = new Generator
					{
						Id = "3d239774-e950-4c39-9c42-e5c36acf1eff",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// CN_PHYSICIAN component 2 reads Demographics4 column 2.
								Id = "231d039f-3337-4faf-bb20-4e8d38712e1e",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics4",
								ColumnId = 2
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN_PHYSICIAN",
					Component = 3,
					Generator = new Generator
					{
						Id = "8d195a92-08d8-4c85-aeb1-84fea44ae278",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// CN_PHYSICIAN component 3 reads Demographics4 column 1.
								Id = "b67f88f0-f17e-4d85-8529-65392cbc1a0d",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics4",
								ColumnId = 1
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "CN_PHYSICIAN",
					Component = 4,
					Generator = new Generator
					{
						Id = "adae68ee-1e71-4c9c-9054-126082c54d84",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// CN_PHYSICIAN component 4, a bare StaticVariable.
								Id = "5d8d89a8-4007-457e-b86c-213f1194fdd8"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "COMP_ID_DIGIT",
					Component = -1,
					Generator = new Generator
					{
						Id = "b5bee9b9-bd31-4ea3-864e-eccef417d5c2",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StringVariable
							{
								// COMP_ID_DIGIT applies to the whole type (Component -1) with the
								// 9-digit StringVariable.
								Id = "e64d77b3-82bb-4129-90fb-501856c6d1c2",
								LimitationMin = 0x9,
								LimitationMax = 0x9,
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
					DataType = "FT",
					Component = -1,
					Generator = new Generator
					{
						Id = "685a690b-b13b-4bac-9ef0-2382a43b37e9",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  UnstructuredDataVariable
							{
								// FT, for the whole type, uses the UnstructuredDataVariable also
								// used by OBX-5.
								Id = "06fc1f94-0f96-42c0-9860-891c5eb37b8a"
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PN",
					Component = 1,
					Generator = new Generator
					{
						Id = "0677dc89-2552-4ac5-ad09-119af367dad1",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PN has rules for components 1 to 3: components 1 and 2 read
								// Demographics5 columns 2 and 1, and component 3 is static.
								Id = "baa1cdb4-c53b-44be-9689-fd113e651734",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics5",
								ColumnId = 2
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PN",
					Component = 2,
					Generator = new Generator
					{
						Id = "3350da24-083e-48bb-9063-e0a0f4440cf6",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new ExcelFileVariable
							{
								// PN component 2 reads Demographics5 column 1.
								Id = "e3f92152-c7a0-4534-97bb-a0aebd9becdd",
								LimitationMin = 0,
								LimitationMax = 0,
								AllowNull = false,
								IsSequence = false,
								IsSequenceRecycling = false,
								FilePath = $@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName = "Demographics5",
								ColumnId = 1
							}
						}
					}
				},
				new DeIdentificationDataType
				{
					Enabled = true,
					DataType = "PN",
					Component = 3,
					Generator = new Generator
					{
						Id = "1223e03a-8fe5-4d09-a93d-a2d539310b7d",
						Name = string.Empty,
						Format = string.Empty,
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new  StaticVariable
							{
								// PN component 3, a StaticVariable with only its Id.
								Id = "64b143c9-8bd4-440c-af75-f284bdf73c53"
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
						Id = "bd9e94cb-9e8a-422b-9159-b1fff0f12471",
						Name = string.Empty,
						Format = "{0}{1}",
						ValueType = GeneratorValueType.Null,
						Variables = new List<Variable>
						{
							new StaticVariable
							{
								// TN joins two variables through the Format {0}{1} with no
								// separator: this StaticVariable, the only one in the method that
								// sets ValueContent, followed by a 4-digit StringVariable.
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
			});
			// Returned as built, with no specification applied yet; the data-type rules are still
			// unexpanded.
			return deIdentificationRules;
		}
	}
}

/*
 * Builds a default HL7 v2 de-identification rule set as one hard-coded object graph. One private
 * static factory creates a new DeIdentificationRules and appends two lists to it. The first list
 * holds rules addressed by segment and field position; the second holds rules addressed by data
 * type code and component number. Each rule carries a Generator whose ordered Variables list
 * supplies the replacement value, and a few generators join several variables through a Format
 * string. The method itself reads no input and keeps no state, so every call rebuilds the whole
 * graph with the same literal Ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public partial class DeIdentificationRules : IXmlSerializable
    {
        /// <summary>
        /// Returns a newly allocated rule set on every call, so no instance is shared between
        /// callers and editing one result never changes another. Every Id is a string literal, so
        /// two calls still produce generators and variables with equal Ids, and anything that
        /// matches defaults by Id sees the same values each time. Being private and static, it can
        /// only be called from inside DeIdentificationRules and needs no existing instance.
        /// </summary>
        private static DeIdentificationRules CreateDefaultDeIdentificationRulesV27()
        {
            // The rules object is created first and filled afterwards. Both AddRange calls below
            // rely on the constructor leaving Fields and DataTypes non-null; otherwise the first
            // AddRange throws a NullReferenceException. AddRange appends, so these entries go
            // after anything the constructor may already have put in those collections.
            var de = new DeIdentificationRules();
            #region Fields
            // These are the position-based rules: each DeIdentificationField names a segment
            // identifier and a field number, and Component and SubComponent can narrow it further.
            // The whole array goes in through one AddRange, so the order written here becomes the
            // list order. That matters if anything downstream walks Fields in sequence or stops at
            // the first match.
            de.Fields.AddRange(new DeIdentificationField[]{
				new DeIdentificationField(){
					// Every entry in both lists is created with Enabled set to true, so the whole
					// default set is active until a caller switches entries off. PID-3 is the only
					// Fields entry whose Component is not -1 (here it is 1), and the only one with
					// IsId true. Every other field rule leaves both Component and SubComponent at
					// -1.
					Enabled=true,
					Segment="PID",
					Field=3,
					Component=1,
					SubComponent=-1,
					IsId=true,
					Generator=new Generator()
					{
						Id="c79412b4-88ad-4f58-864a-4d0c304b8c76",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// PID-3 has a single StringVariable. Its LimitationMin and
								// LimitationMax are both 9, and digits are its only enabled
								// character class: lowercase, uppercase and special characters are
								// off, and AllowNull is false. Because min equals max, the
								// configured range holds one value, 9, not a span. This
								// nine-and-digits-only combination recurs for many identifier-like
								// fields and data types below.
								Id="8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="ACC",
					Field=9,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="de94dddb-bf3d-48be-a67c-d8f100651c68",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// ACC-9 uses a StaticVariable that sets only its Id, so its
								// ValueContent keeps whatever default the StaticVariable type
								// gives it. The only static variables in this method that set
								// ValueContent explicitly are the two on XTN near the end.
								Id="41b46052-6dd4-4feb-8723-3dd8ac15bf3e",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="AUT",
					Field=3,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="b573c160-8ed2-4377-81d0-b8181ca2cd4a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// AUT-3 has the same shape as ACC-9: one StaticVariable with
								// nothing but an Id, an empty Format and a String value type. To
								// make this rule emit a fixed text, set ValueContent on this
								// variable, as the XTN rules do.
								Id="728bc4ae-80ab-4291-9b6d-07bcf0a7c52a",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="CER",
					Field=12,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="e824bb88-c0ec-4055-8bea-3057e6e632ad",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// CER-12 reuses the digit-only StringVariable settings of PID-3,
								// with min and max both 9, but leaves IsId false. In the Fields
								// list only PID-3 is flagged as an identifier, so this value is
								// not marked that way even though its generator is configured the
								// same.
								Id="b07eb4e5-a2a1-4a19-87c1-17831586c05d",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="CER",
					Field=13,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="f76377d8-3436-4d10-a731-bdec9e82736b",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// CER-13 sits next to CER-12 in the same segment but is a separate
								// rule with its own independent generator: CER-12 gets a digit
								// string and CER-13 a static variable. Editing one leaves the
								// other untouched.
								Id="5942d72e-9dac-4d33-ba97-8abefda43f20",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="GT1",
					Field=8,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="47f158a4-d8fe-44f6-a3ac-ed3f12f80042",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// GT1-8 uses a DateTimeVariable with limits -180 and 180,
								// DateModifier set to Second and DateReferenceBase set to Now. If
								// the limits count in DateModifier units, the window is 180 + 180
								// = 360 seconds wide, six minutes centred on the reference.
								// IsSequence is false; IncrementSequenceValue 0,
								// IncrementSequenceDateModifier Year and IsSequenceRecycling false
								// are set alongside it as neutral values. Input and output share
								// the 14-character pattern yyyyMMddHHmmss.
								Id="9fee97ff-528c-463b-a3d5-9df32a20a375",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="GT1",
					Field=12,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="39f71215-d064-4ba2-90c1-fe453d7f79f1",
						Name=string.Empty,
						Format="{0}-{1}-{2}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// GT1-12 builds its value from three digit-only StringVariables
								// with limits 3, 3 and 4, joined by the Format {0}-{1}-{2}. Read
								// as a .NET composite format string, placeholder 0 takes the first
								// variable, 1 the second and 2 the third. With each part at its
								// limit that gives 3 + 1 + 3 + 1 + 4 = 12 characters including the
								// two hyphens. Reordering the Variables list reorders the parts.
								Id="1805e30e-0789-4662-a672-003a001d6673",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="971e68eb-5c51-4110-8a7a-67e05e40e3ea",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="09884786-c156-4e5d-8bba-3e8281c08a80",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="GT1",
					Field=24,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="99010e0e-458e-4e7c-8e2d-ccff5595ff9c",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// GT1-24 repeats the GT1-8 date settings exactly: limits of minus
								// and plus 180 in Second units from Now, with yyyyMMddHHmmss for
								// both input and output. The two rules are separate objects, so a
								// change to one does not carry over to the other.
								Id="2ce60060-3d19-44ba-8ea8-8c90194ecef7",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="GT1",
					Field=56,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d93f5f75-b017-4180-be7d-ec3ccc5a2bb9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// GT1-56 is another bare StaticVariable. No static variable in the
								// Fields list sets ValueContent; all of them carry only an Id.
								Id="75885282-bc05-42b9-ae63-453cdd8f7403",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN1",
					Field=8,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d3c8261d-eaa6-49b4-b2c6-2378aaf0b941",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN1-8 uses the nine-digit configuration: min 9, max 9, digits
								// only and no null. It is identical to PID-3 except that IsId
								// stays false on the field rule.
								Id="b2c2eac1-77a4-4a41-9020-71f584096cf2",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN1",
					Field=18,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="22c798a8-3362-49cc-aa36-f0c0f0469013",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// IN1-18 differs from the other plus-or-minus-180-second date
								// rules only in its input pattern. DateInputFormat is the
								// 8-character yyyyMMdd, while DateOutputFormat stays the
								// 14-character yyyyMMddHHmmss. So the incoming value is described
								// as date-only, but the output pattern also carries hours, minutes
								// and seconds. To align them, change both properties together.
								Id="6fd10408-5d05-42ee-9cbc-8e1e2aa805ab",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMdd",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN1",
					Field=36,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="f748221a-3f0c-4ef4-9a2c-ad975b995647",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN1-36 again applies the digit-only StringVariable with both
								// limits at 9. AllowNull is false here, as it is on every
								// StringVariable, DateTimeVariable and ExcelFileVariable in this
								// method.
								Id="9f5b6087-4d65-415d-8e89-9696f51b9b27",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN1",
					Field=52,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="2a85cab6-50d4-4e70-bea3-5a78dd901745",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IN1-52 takes a StaticVariable with only an Id, like the other
								// static replacements on segment fields. Its generator has an
								// empty Format and a single variable.
								Id="befed174-a187-467c-a739-ff3980fd6f52",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=2,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="16fcffb8-0b6c-4545-bdff-a7b18b4a2d16",
						Name=string.Empty,
						Format="{0}-{1}-{2}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN2-2 uses the same three-part 3-3-4 digit layout and
								// {0}-{1}-{2} format as GT1-12. The format has exactly three
								// placeholders for exactly three variables. If the parts are
								// combined with string.Format, a fourth variable without a {3}
								// placeholder would be left out of the result. Removing a variable
								// while keeping {2} would raise a FormatException.
								Id="92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="4e5091c9-944a-4f60-adf6-b2489f2c41ff",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="43aef5da-10db-4429-aa62-89e12e8c885e",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=6,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="f21e02a8-ff0b-48aa-ae89-6f65c85fc91c",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN2-6 is a single digit-only StringVariable with min and max
								// both 9, the same settings as PID-3. Like every single-variable
								// generator in this method, it leaves Format empty.
								Id="2eabbf50-ccac-45b7-9f42-70ad42f9a142",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=8,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="f141e034-08e0-469b-8f20-07bd5d581b4a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN2-8 repeats the nine-digit, digit-only StringVariable. Each
								// such variable is a distinct object with its own Id, so none of
								// them shares state through the object graph built here.
								Id="02b08486-af4d-4699-8b83-6536747e3abf",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=10,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="a769c791-37ac-47b7-ac24-bac778d03de9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// IN2-10 follows the same nine-digit pattern as IN2-6 and IN2-8:
								// one StringVariable whose only true character flag is
								// IncludeDigit.
								Id="4f7a2cf5-fb90-4540-abac-0ca3eb711c20",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=12,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="1c81f146-9187-4dac-8284-40d02e08d9c3",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IN2-12 uses a StaticVariable with no ValueContent, like the
								// other static entries that set only an Id.
								Id="d5f9afeb-92ac-443e-8510-c0237df98d94",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN2",
					Field=17,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="0000589c-be56-487a-a79e-1be4dec2a8a9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// IN2-17 is the only field date rule with yyyyMMdd for both input
								// and output, yet its limits are still -180 and 180 with a Second
								// modifier. With an 8-character date-only output pattern, an
								// offset of at most 180 seconds from Now would change the printed
								// value only when it crosses midnight.
								Id="1e646bb0-6ec6-4bae-a1cd-4374f70f6ed4",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMdd",
								DateOutputFormat="yyyyMMdd",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IN3",
					Field=15,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d470d603-dbe4-4531-b429-64ee54192ece",
						Name=string.Empty,
						Format=string.Empty ,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IN3-15 takes a StaticVariable with only an Id and an empty
								// Format, matching the three IVC rules that follow.
								Id="4e41d2f4-99e2-41bb-bdb2-073d8832ba02",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IVC",
					Field=26,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="c25286d3-aee8-45b6-89a7-04a83fd12f47",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IVC-26, like the next two IVC entries, is replaced through a
								// bare StaticVariable. The three entries are independent objects
								// even though their settings match, so editing one leaves the
								// other two unchanged.
								Id="4af3fd94-140a-4d08-bf53-5daf8e1bddfb",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IVC",
					Field=27,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="c00e418d-97fc-455a-a781-74e69a8238a9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IVC-27 has the same single static variable with no ValueContent
								// as IVC-26, under its own generator and variable Ids.
								Id="febdfa4f-21d1-4ac1-84c4-0e4e46d8f699",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="IVC",
					Field=30,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d193c0e8-6119-49f7-9d38-53712aab61b8",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// IVC-30 completes the run of three IVC rules, each with one
								// StaticVariable that sets only an Id.
								Id="834fd3dc-734f-4d47-8fc1-c2151e5f8f0e",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="NK1",
					Field=16,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="53b521cc-0486-44c9-9512-0c17ced253e0",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// NK1-16 uses this method's usual field date settings: offsets
								// between -180 and 180 in Second units from Now, with the
								// 14-character yyyyMMddHHmmss pattern for input and output.
								Id="273f2b66-f13c-4095-9f3e-1a700a521c08",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="NK1",
					Field=37,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d8221360-d607-4444-b5ff-3ea6d4bb5962",
						Name=string.Empty,
						Format="{0}-{1}-{2}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// NK1-37 is one of four field rules built from three digit-only
								// StringVariables (limits 3, 3 and 4) under the Format
								// {0}-{1}-{2}; the others are GT1-12, IN2-2 and PID-19. Every
								// single-variable generator in this method leaves Format empty,
								// and every multi-variable one sets it.
								Id="2da06a2e-a309-46c4-b22f-e5f5a98e61e9",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="5747119d-2828-463d-a855-bf0304bd816b",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="77434494-4404-44d7-8c02-9cf01a041131",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="NK1",
					Field=38,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="fa4e0a2e-1f55-4560-a280-5028ce2cd9e8",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// NK1-38 takes a StaticVariable with only an Id, like NK1's
								// neighbouring static rules elsewhere in the list.
								Id="4af18cc3-429d-4ed0-bbb5-990ef0fa2507",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="OBX",
					Field=5,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="d75e6785-9c0b-41dd-b30a-64919a9260ad",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new UnstructuredDataVariable()
							{
								// OBX-5 is the only Fields entry whose generator uses an
								// UnstructuredDataVariable; the only other one in this method is
								// on data type FT. The variable sets nothing but its Id.
								Id="6f6fa53f-8c2c-4ba1-bb10-09bffc18c653",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PID",
					Field=7,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="207ac861-cafd-4975-9e74-c5533a0ff32e",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// PID-7 uses the same plus-or-minus-180 Second-unit date
								// configuration as GT1-8, referenced to Now, with yyyyMMddHHmmss
								// in both directions.
								Id="6fdf07ca-d786-48d2-8562-7ddcb8167bdc",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PID",
					Field=19,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="b55087fe-1542-4306-a874-b16c93a56fe8",
						Name=string.Empty,
						Format="{0}-{1}-{2}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// PID-19 is another three-part 3-3-4 digit value joined with
								// hyphens through {0}-{1}-{2}. With every part at its limit the
								// result is 12 characters: three digits, a hyphen, three digits, a
								// hyphen, then four digits.
								Id="ae4d7cba-dd90-4b7d-963a-4c7689457da2",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="3da66981-5951-4b2f-8456-a2466a0b0fab",
								LimitationMin=3,
								LimitationMax=3,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
							new StringVariable()
							{
								Id="94d70965-408e-4fe4-86d9-6b48751851a4",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PID",
					Field=23,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="21c07c4d-fa13-45df-9fbd-784124d68812",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// PID-23 takes a StaticVariable with only an Id.
								Id="1edcba0e-4353-481a-941a-7da5c51c9202",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PID",
					Field=29,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="ce2f9ae7-f70f-4090-8de8-d9ec4413efb3",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// PID-29 repeats the PID-7 date settings: limits -180 and 180,
								// Second modifier, Now reference, AllowNull false, and the same
								// 14-character pattern on both sides.
								Id="254373b0-6c30-449e-ba80-217763b815eb",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PV1",
					Field=44,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="c52453cf-e524-4d57-b5cc-c7ac66796c92",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// PV1-44 is one of only two rules that use Hour as the
								// DateModifier, and its range is one-sided: LimitationMin is -168
								// and LimitationMax is 0. Counted in hours, 168 = 7 × 24. So if
								// the limits are offsets from Now, the window covers the seven
								// days up to the reference and nothing after it.
								Id="b1839ce5-0c75-456d-bba0-3f26000b45b0",
								LimitationMin=-168,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Hour,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="PV1",
					Field=45,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="75c79062-ddd2-4f68-8411-274f9caf1f10",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// PV1-45 mirrors PV1-44 with LimitationMin 0 and LimitationMax 168
								// in Hour units. Read as offsets from Now, its window runs up to
								// seven days forward instead of back. Because the two ranges sit
								// on opposite sides of zero, they meet only at an offset of zero.
								Id="777b908e-cb1e-4c2f-9f7c-97933f0841fa",
								LimitationMin=0,
								LimitationMax=168,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Hour,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="STF",
					Field=6,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="85ffdc0f-8ff0-4f72-8a44-7eca7d258b8c",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// STF-6 uses the common -180 to 180 Second-unit date settings,
								// with yyyyMMddHHmmss for input and output.
								Id="c1e111ef-95df-4529-b592-f6dbab786496",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="STF",
					Field=15,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="f57cbe6c-02f4-49dc-82d6-72908be08588",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// STF-15 takes a StaticVariable with only an Id, between the two
								// STF date rules.
								Id="70a4afaa-f2cf-4904-b8d2-1dede724fff0",
							},
						}
					}
				},
				new DeIdentificationField(){
					Enabled=true,
					Segment="STF",
					Field=31,
					Component=-1,
					SubComponent=-1,
					IsId=false,
					Generator=new Generator()
					{
						Id="0e29e0ff-7332-4c7a-b6fd-2fa399d3f010",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// STF-31 is the last Fields entry and repeats the STF-6 date
								// settings. A field rule added after it becomes the new end of the
								// Fields list.
								Id="70b2308a-d1f9-4c28-b19e-49e339cbc0be",
								LimitationMin=-180,
								LimitationMax=180,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMddHHmmss",
								DateOutputFormat="yyyyMMddHHmmss",
							},
						}
					}
				},
			});
            #endregion
            #region Data types
            // These are the type-based rules: each DeIdentificationDataType names an HL7 data type
            // code and a component number instead of a segment and a field, and sets no IsId or
            // SubComponent. Several entries share a data type with different components; AD, for
            // example, has entries for components 1, 2, 3, 4, 5 and 8. So one data type can carry
            // several independent generators. As with Fields, one AddRange call fixes the written
            // order.
            de.DataTypes.AddRange(new DeIdentificationDataType[]{
				new DeIdentificationDataType(){
					// As in the Fields list, Enabled is true here and on every other data type
					// entry. FT is the only data type entry with Component -1; every other entry
					// names a positive component number.
					Enabled=true,
					DataType="AD",
					Component=1,
					Generator=new Generator()
					{
						Id="70627c15-28f0-4608-bdaf-f401b103e1b7",
						Name=string.Empty,
						Format=string.Empty ,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// AD component 1 draws from an ExcelFileVariable, which holds a
								// workbook path, a worksheet name and a ColumnId, with
								// LimitationMin and LimitationMax both 0. The path starts with the
								// %AllUsersProfile% environment-variable token and is stored
								// unexpanded, so the string is not a usable file system path until
								// that token is resolved. Every ExcelFileVariable in this method
								// uses the same path.
								Id="fd22d3df-b830-4503-a736-ab4d50074d47",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics1",
								ColumnId=6,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="AD",
					Component=2,
					Generator=new Generator()
					{
						Id="f833026c-0236-42c8-8cc8-1148badc5a0c",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// AD component 2 is replaced through a StaticVariable with only an
								// Id. It sits between the workbook reads for component 1 (ColumnId
								// 6) and component 3 (ColumnId 7).
								Id="3e94dd33-d7d0-4f6c-be13-ef4a44d884c3",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="AD",
					Component=3,
					Generator=new Generator()
					{
						Id="df746bb4-7598-477d-b1c7-7e70b69bfe93",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// AD component 3 reads ColumnId 7 of Demographics1, one column
								// after component 1's ColumnId 6.
								Id="7c49fa11-99d6-45b1-a160-6033e94caeef",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics1",
								ColumnId=7,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="AD",
					Component=4,
					Generator=new Generator()
					{
						Id="2dbdbc0c-a1aa-4b7f-b94b-29f2d893e3e9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// AD component 4 reads ColumnId 8 of the same worksheet. The
								// columns for components 3, 4 and 5 run 7, 8 and 9, keeping step
								// with the components.
								Id="1dfeb78b-786f-434c-9b6c-8bd80f5b88dd",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics1",
								ColumnId=8,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="AD",
					Component=5,
					Generator=new Generator()
					{
						Id="f96dcb45-b5c3-405e-89bb-2538bfaf8192",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// AD component 5 reads ColumnId 9 of Demographics1. All four AD
								// workbook rules point at the same file and worksheet, so renaming
								// that sheet means editing each of them separately.
								Id="5631f6d8-6def-46b3-9e62-fc83e77ec711",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics1",
								ColumnId=9,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="AD",
					Component=8,
					Generator=new Generator()
					{
						Id="c71ca652-b085-4550-94d8-1f18c0e9fe2e",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// AD component 8 takes a StaticVariable with only an Id, the last
								// AD entry.
								Id="7adb9f20-0cad-4e45-a57c-f1e80cad1ee4",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="CNN",
					Component=1,
					Generator=new Generator()
					{
						Id="94d2936a-79d8-4546-8b58-f3885420fac9",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// CNN component 1 uses the nine-digit StringVariable settings.
								// Component 1 of CX, DLN, PLN, PPN and XCN uses the same settings,
								// each as its own object.
								Id="7597d628-6a14-4807-ac85-ebef025b9f56",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="CNN",
					Component=2,
					Generator=new Generator()
					{
						Id="553bf041-00e6-484e-86a9-a0eb15129027",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// CNN component 2 reads ColumnId 2 of Demographics2, while
								// component 3 reads ColumnId 1 of the same sheet. Here the column
								// order runs opposite to the component order.
								Id="ee4ac301-095e-4124-b039-c5dec5e76091",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics2",
								ColumnId=2,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="CNN",
					Component=3,
					Generator=new Generator()
					{
						Id="2aaf6230-3ceb-4d0b-8ed6-f5d68055a01f",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// CNN component 3 is the ColumnId 1 half of that pair. Swapping
								// the two ColumnId values would swap which column feeds which
								// component.
								Id="9a38de15-80fe-4e7a-bb99-4bdbeb86a912",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics2",
								ColumnId=1,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="CNN",
					Component=4,
					Generator=new Generator()
					{
						Id="80bab831-d739-49c6-a2eb-1a4bb67def84",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// CNN component 4 takes a StaticVariable with only an Id.
								Id="63083e76-257b-4866-868d-c63df9cba3a9",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="CX",
					Component=1,
					Generator=new Generator()
					{
						Id="dd0c1135-309f-4cea-8426-b10cd5c00500",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// CX component 1 is the only CX rule and uses nine digits. PID-3
								// in the Fields list also targets component 1 with the same
								// settings, but this rule is keyed by data type, so it is not tied
								// to one segment and field.
								Id="ca64682f-fdb7-4661-b329-610c3bffec5c",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="DLN",
					Component=1,
					Generator=new Generator()
					{
						Id="9fee3557-f29d-44dc-8609-37a63230d30a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// DLN component 1 is a nine-digit, digit-only string with
								// AllowNull false.
								Id="2c004713-9ced-43d4-8121-83aa7c9ddd3f",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="DLN",
					Component=3,
					Generator=new Generator()
					{
						Id="6505d97d-be48-4154-8768-8eec561c0005",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new DateTimeVariable()
							{
								// DLN component 3 has the narrowest date window in this method:
								// limits -7 and 7 with a Second modifier, 14 seconds wide if
								// counted in those units. It uses the 8-character yyyyMMdd pattern
								// for input and output. As offsets from Now, a shift this small
								// would change the date-only output only across midnight.
								Id="f7041c58-158c-4d1e-a5e7-6c26c05f726c",
								LimitationMin=-7,
								LimitationMax=7,
								AllowNull=false,
								IsSequence=false,
								IncrementSequenceValue=0,
								IsSequenceRecycling=false,
								DateModifier=DateGeneratorInterval.Second,
								DateReferenceBase=DateGeneratorReferenceBase.Now,
								IncrementSequenceDateModifier=DateGeneratorInterval.Year,
								DateInputFormat="yyyyMMdd",
								DateOutputFormat="yyyyMMdd",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="FN",
					Component=1,
					Generator=new Generator()
					{
						Id="0d75e64a-a191-4608-a53c-880455805df0",
						Name=string.Empty,
						Format=string.Empty ,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// FN component 1 reads ColumnId 2 of Demographics3.
								Id="a488bf14-26ed-4938-8009-7b2fb78c7381",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics3",
								ColumnId=2,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="FN",
					Component=3,
					Generator=new Generator()
					{
						Id="fe249c2b-20bc-4e39-8120-fea3019ab43a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// FN component 3 also reads ColumnId 2 of Demographics3, the same
								// sheet and column as components 1 and 5. The three rules differ
								// only in Component and in their Ids.
								Id="8bed50ec-1980-47bb-9d7d-4e2d7715f196",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics3",
								ColumnId=2,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="FN",
					Component=5,
					Generator=new Generator()
					{
						Id="325653f4-1ca0-4a21-b27d-a9ca32a3bfd7",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// FN component 5 completes that trio with the same file, sheet and
								// column. Each FN entry owns its own variable, so changing the
								// source column for one FN component does not affect the other
								// two.
								Id="eedb19d0-2fa3-4f23-85ad-8ea59db1f466",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics3",
								ColumnId=2,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="FT",
					Component=-1,
					Generator=new Generator()
					{
						Id="f18f464d-f7d4-40d1-9f56-9db221be147e",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new UnstructuredDataVariable()
							{
								// FT pairs Component -1 with an UnstructuredDataVariable, the same
								// variable type OBX-5 uses in the Fields list. It sets no property
								// other than Id.
								Id="67556a6f-8ccd-481a-98a3-bbc2a703a563",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=9,
					Generator=new Generator()
					{
						Id="ccdbb0f9-797a-4987-bfd7-10e0be380372",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// LA2 component 9 reads ColumnId 6 of Demographics4. Components
								// 11, 12 and 13 follow with ColumnIds 7, 8 and 9, all on the same
								// sheet.
								Id="2bf56c91-0c47-437e-a709-c2adad6304f5",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics4",
								ColumnId=6,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=10,
					Generator=new Generator()
					{
						Id="8d0b127b-7946-47be-807c-6e35a32d163c",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// LA2 component 10 takes a StaticVariable with only an Id. It sits
								// between the workbook reads of components 9 and 11, whose
								// ColumnIds run 6 then 7.
								Id="1ff419a5-3f59-4e97-a838-efe30654a23c",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=11,
					Generator=new Generator()
					{
						Id="00e11063-60ba-4212-ac12-51619242bd57",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// LA2 component 11 reads ColumnId 7 of Demographics4.
								Id="7f858c9e-f5eb-4f0a-84d0-232a7a5027f7",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics4",
								ColumnId=7,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=12,
					Generator=new Generator()
					{
						Id="5dabf649-092c-4321-8c19-3edfa5827b3d",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// LA2 component 12 reads ColumnId 8 of Demographics4.
								Id="34207231-4a05-4588-b72c-644e8e65c124",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics4",
								ColumnId=8,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=13,
					Generator=new Generator()
					{
						Id="9cfd34f8-32f4-48c1-b85a-e9f5cb123e1f",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// LA2 component 13 reads ColumnId 9 and is the last
								// workbook-backed LA2 entry.
								Id="cd7e68a4-823a-4ce8-ba25-5517e91aada0",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics4",
								ColumnId=9,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="LA2",
					Component=16,
					Generator=new Generator()
					{
						Id="05e408f0-2660-4cff-becc-20c23e856b83",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// LA2 component 16 is replaced by a StaticVariable with only an
								// Id.
								Id="f77904eb-bcdb-44b7-a4f9-6aa897e54162",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="PLN",
					Component=1,
					Generator=new Generator()
					{
						Id="05e075c3-7ac6-42b6-ad70-84f46291106b",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// PLN component 1 uses the nine-digit, digit-only StringVariable;
								// PLN has no other rule here.
								Id="6f866c6a-9f16-411b-b5dd-b306089feb00",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="PPN",
					Component=1,
					Generator=new Generator()
					{
						Id="dc618f01-d288-4d46-a389-473521717a2a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// PPN component 1 uses the same nine-digit StringVariable
								// settings.
								Id="9f057117-3c4e-43fa-8844-d47a1939c742",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="PPN",
					Component=3,
					Generator=new Generator()
					{
						Id="9e49915f-6f6f-47cb-85e5-cb0177359c89",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// PPN component 3 reads ColumnId 1 of Demographics5, the only rule
								// that points at that worksheet.
								Id="19bb8446-5da7-44a1-a440-8e5da93a765c",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics5",
								ColumnId=1,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="PPN",
					Component=4,
					Generator=new Generator()
					{
						Id="691ee825-4330-4f43-876e-ec09213c48b7",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// PPN component 4 takes a StaticVariable with only an Id.
								Id="2e2c00cb-6173-45cf-857c-734e5f4c2361",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="SAD",
					Component=1,
					Generator=new Generator()
					{
						Id="ce292255-fb85-472a-a0a7-d355e2967ac7",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// SAD components 1, 2 and 3 read Demographics6 at ColumnIds 6, 5
								// and 4, so the column falls as the component rises. Each mapping
								// is a separate literal, so editing one does not shift the others.
								Id="f18b6e69-a292-4ba7-8172-1cf692761334",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics6",
								ColumnId=6,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="SAD",
					Component=2,
					Generator=new Generator()
					{
						Id="21ecd731-93bc-4438-96d7-a1e7edb0763d",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// SAD component 2 reads ColumnId 5 of Demographics6.
								Id="20018d03-399a-4435-9469-a3bc8a3a9380",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics6",
								ColumnId=5,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="SAD",
					Component=3,
					Generator=new Generator()
					{
						Id="b86aedba-f149-4ec1-b627-15295fc4a723",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// SAD component 3 reads ColumnId 4 of Demographics6, the last SAD
								// entry.
								Id="b92869ca-fbbc-45d9-8044-08fa4453ed66",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics6",
								ColumnId=4,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=2,
					Generator=new Generator()
					{
						Id="2ee1e482-f1ff-48be-8325-22a57195c806",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XAD component 2 is a StaticVariable with only an Id, as AD
								// component 2 is. Otherwise the XAD set parallels AD, with
								// workbook reads on components 3, 4 and 5 at ColumnIds 7, 8 and 9.
								// The differences are that it reads from Demographics7 and has no
								// rule for component 1.
								Id="22543c77-8dc4-4de6-a133-c3ffc683ad7a",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=3,
					Generator=new Generator()
					{
						Id="d74f07f9-b652-4dd5-a67b-56c91ef7fb4a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// XAD component 3 reads ColumnId 7 of Demographics7.
								Id="6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics7",
								ColumnId=7,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=4,
					Generator=new Generator()
					{
						Id="d9122e31-5162-4767-ab3b-c01c84583d29",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// XAD component 4 reads ColumnId 8 of Demographics7.
								Id="deb772b8-6a83-4908-ba5b-e47067e8668a",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics7",
								ColumnId=8,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=5,
					Generator=new Generator()
					{
						Id="a8263998-92e0-41bb-9645-82437c216837",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// XAD component 5 reads ColumnId 9 of Demographics7.
								Id="2657f11c-53ea-4d45-a35f-a121cfe7b892",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics7",
								ColumnId=9,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=8,
					Generator=new Generator()
					{
						Id="63ab67c9-e689-4272-a766-de1783d3efea",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XAD component 8 takes a StaticVariable with only an Id, matching
								// AD component 8.
								Id="be66bcb1-0f16-4a1e-810d-f909506bbde9",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XAD",
					Component=19,
					Generator=new Generator()
					{
						Id="c999b59f-699c-42ab-9aea-dd8d118fed10",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XAD component 19 is the highest component number in this method
								// and also takes a StaticVariable with only an Id.
								Id="e5ec1664-84e5-455c-b23a-828b69fef9c8",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XCN",
					Component=1,
					Generator=new Generator()
					{
						Id="64a5b59c-b848-4e43-b784-eb88993d7989",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// XCN component 1 uses the nine-digit StringVariable.
								Id="0b467b8e-7ed6-4259-9349-ca4e69d4dac5",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XCN",
					Component=3,
					Generator=new Generator()
					{
						Id="cef38ccf-efa1-4aef-b4a2-50826ac828f8",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// XCN component 3 reads ColumnId 1 of Demographics8, the only rule
								// on that worksheet.
								Id="00c5ad04-ab1e-41cd-ba2e-563362b2ab94",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics8",
								ColumnId=1,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XCN",
					Component=4,
					Generator=new Generator()
					{
						Id="e7ae3f99-b474-4589-80ab-1d57f3c9af9a",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XCN component 4 takes a StaticVariable with only an Id.
								Id="98f6293d-7ba2-4fea-8abc-9212a21f3b38",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XON",
					Component=1,
					Generator=new Generator()
					{
						Id="6238f210-9f87-406e-bb63-c6084b4675eb",
						Name=string.Empty,
						Format=string.Empty ,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XON component 1 takes a StaticVariable with only an Id, while
								// components 3 and 10 below get nine-digit strings.
								Id="5593a31d-d9b2-480a-afcf-96cf60268db0",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XON",
					Component=3,
					Generator=new Generator()
					{
						Id="4cf09705-ab64-472c-8d62-82c1bfe4cf6b",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// XON component 3 uses the nine-digit StringVariable settings.
								Id="6cc2d92b-4d09-4c6f-960e-8c83510f38f6",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XON",
					Component=10,
					Generator=new Generator()
					{
						Id="a9e2e771-a491-4e9b-8f9f-6a7ca0bd2a5f",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StringVariable()
							{
								// XON component 10 repeats those nine-digit settings on a separate
								// variable object.
								Id="f23645e0-30ef-42ec-a036-9a1cd60971e1",
								LimitationMin=9,
								LimitationMax=9,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XPN",
					Component=2,
					Generator=new Generator()
					{
						Id="f1978c10-c4c9-4492-a6f1-67327a0ddf2e",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new ExcelFileVariable()
							{
								// XPN component 2 reads ColumnId 1 of Demographics9, the only rule
								// using that sheet.
								Id="92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
								LimitationMin=0,
								LimitationMax=0,
								AllowNull=false,
								IsSequence=false,
								IsSequenceRecycling=false,
								FilePath=@"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx",
								WorksheetName="Demographics9",
								ColumnId=1,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XPN",
					Component=3,
					Generator=new Generator()
					{
						Id="7201dfcb-ab94-4515-b768-8796a28dbb9d",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XPN component 3 takes a StaticVariable with only an Id.
								Id="e09448f4-9a70-4447-9a44-85e7457cee92",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=1,
					Generator=new Generator()
					{
						Id="9df76bcb-514a-4450-ba7c-b44d9a5e2426",
						Name=string.Empty,
						Format="{0}{1}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 1 is one of two generators that join a fixed part
								// to a generated one. The Format {0}{1} puts the StaticVariable's
								// ValueContent, the three characters 555, directly before a
								// digit-only StringVariable with limits 4 and 4. There is no
								// separator, so a four-digit second part gives 3 + 4 = 7
								// characters. These XTN variables are the only StaticVariables in
								// this method that set ValueContent.
								Id="f322d85a-c4be-40d6-bb5c-ffcb999dbf08",
								ValueContent="555",
							},
							new StringVariable()
							{
								Id="4c6ec76f-511d-44da-9824-5bf6dda4b17d",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=4,
					Generator=new Generator()
					{
						Id="65a55f18-4931-4913-9c66-9bebe22f2afd",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 4 takes a StaticVariable with only an Id.
								Id="24c6ee47-5bb8-4781-9d16-53f3bf8adf97",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=6,
					Generator=new Generator()
					{
						Id="68dafd55-2387-4d6a-8181-2b0f020831f2",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 6 takes a StaticVariable with only an Id.
								Id="160951f8-ba94-4b08-a19e-4bc617004f17",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=7,
					Generator=new Generator()
					{
						Id="31245d9e-d606-46a6-8bb5-71296b43eeeb",
						Name=string.Empty,
						Format="{0}{1}",
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 7 repeats component 1's two-variable layout: the
								// fixed 555 from ValueContent, then four digits, joined by {0}{1}.
								// Its variables are new objects with their own Ids, so editing
								// component 1's ValueContent leaves this one unchanged.
								Id="c5d73dd3-4d11-4938-ae77-a8a565df331f",
								ValueContent="555",
							},
							new StringVariable()
							{
								Id="52365d23-32b5-449d-b613-89b7f1b81d6b",
								LimitationMin=4,
								LimitationMax=4,
								IncludeLowercaseLetter=false,
								IncludeUppercaseLetter=false,
								IncludeDigit=true,
								IncludeSpecialCharacter=false,
								AllowNull=false,
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=9,
					Generator=new Generator()
					{
						Id="db616eb1-d78b-4e39-9e9f-eec16d087160",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 9 takes a StaticVariable with only an Id.
								Id="98d360f5-2471-47e8-b954-68750653aa26",
							},
						}
					}
				},
				new DeIdentificationDataType(){
					Enabled=true,
					DataType="XTN",
					Component=12,
					Generator=new Generator()
					{
						Id="3dac1de1-5b62-4f01-8271-8e44e7d4addf",
						Name=string.Empty,
						Format=string.Empty,
						ValueType=GeneratorValueType.String,
						Variables= new List<Variable>()
						{
							new StaticVariable()
							{
								// XTN component 12 is the last DataTypes entry, and any data type
								// rule added after it is appended at the end of that list.
								Id="7e751372-6aea-4e1c-a8d1-325bac0984e2",
							},
						}
					}
				},
			});
            #endregion
            // Returns the filled object directly; the method keeps no reference to it, so the
            // caller owns it outright.
            return de;
        }
    }
}

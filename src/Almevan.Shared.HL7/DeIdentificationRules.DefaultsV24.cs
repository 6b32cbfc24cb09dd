/*
 * Builds a default de-identification rule set for HL7 messages from hard-coded data, creating a
 * new object graph on every call. It fills two tables. The first holds 27 field rules, each keyed
 * by segment code and field number. The second holds 54 data-type rules, each keyed by data-type
 * code and component number. Every rule is enabled and owns a Generator whose Variables describe
 * the replacement: digit-only StringVariables, DateTimeVariables tied to Now, StaticVariables,
 * spreadsheet-column ExcelFileVariables, or an UnstructuredDataVariable. Both arrays are built
 * first and then appended to a fresh DeIdentificationRules, which is returned.
 */
namespace Almevan.Shared.HL7 {
    
    public partial class DeIdentificationRules : System.Xml.Serialization.IXmlSerializable {

        /// <summary>
        /// Reads nothing from outside, so every value below is a literal, including the GUID-shaped
        /// Ids. Two calls therefore return rule sets with equal contents and equal Ids. Each call
        /// still allocates new arrays, rules, generators and variable lists. A caller may edit or
        /// extend the returned object without changing what the next call returns.
        /// </summary>
        private static DeIdentificationRules CreateDefaultDeIdentificationRulesV24() {
            // The explicit length 27 must match the number of initializers exactly, or the C#
            // compiler rejects the array. Adding or removing a field rule therefore also means
            // changing this number. After the leading PID 3 entry, the entries run alphabetically
            // by segment code: AUT, GT1, IN1, IN2, IN3, NK1, OBX, PID, PV1, STF. Within a segment
            // they run in ascending field order.
            DeIdentificationField[] defaultFields = new DeIdentificationField[27] {
                new DeIdentificationField {
                    // This PID field 3 rule is the only one of the 27 with IsId set to true. It is
                    // also the only one with a Component other than -1; here it is 1. All the
                    // other field rules use Component -1 together with SubComponent -1. Its
                    // generator has an empty Format and a single variable.
                    Enabled=true, 
                    Segment="PID", 
                    Field=3, 
                    Component=1, 
                    SubComponent=-1,
                    IsId=true, 
                    Generator = new Generator {
                        Id="0619b915-dde1-4ce8-bc97-ad8e66576224", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // Minimum and maximum limits are both 9, so the limit range has no
                                // width. IncludeDigit is the only character-class flag switched
                                // on, and AllowNull is false. The same nine-and-digits-only
                                // StringVariable setup is repeated as separate instances for IN1
                                // 8, IN1 36, IN2 6, IN2 8, IN2 10 and several data types.
                                Id="8f7b621b-1e2c-4d76-b24b-8d2cd2cfdaac", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="AUT", 
                    Field=3, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="a81e40a1-9183-4816-83d1-c235174781aa", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // The AUT field 3 generator holds one StaticVariable that sets
                                // only its Id. ValueContent and every other property keep their
                                // type's default. By contrast, the TN and XTN component 7
                                // generators give their StaticVariable an explicit ValueContent.
                                // This static-only shape is shared by IN2 12, IN3 15, IN3 21, PID
                                // 23 and STF 15.
                                Id="4938c454-fedd-49ca-94b6-381add477586"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="GT1", 
                    Field=8, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="562b61b3-473e-469a-b18e-c5394d311781", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // The GT1 field 8 date variable has limits of -180 and 180, and
                                // its DateModifier is Day. DateReferenceBase is Now rather than a
                                // value read from the message. The sequence settings are all
                                // inactive: IsSequence false, increment 0, recycling false. The
                                // input and output patterns are the same 14-character layout, four
                                // year digits followed by two-digit month, day, 24-hour hour,
                                // minute and second.
                                Id="9fee97ff-528c-463b-a3d5-9df32a20a375", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="GT1", 
                    Field=12, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="07a7e9c7-e210-4bb6-bf3b-54e67555fe2c", 
                        Name=string.Empty, 
                        Format="{0}-{1}-{2}", 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // The GT1 field 12 Format holds three indexed placeholders,
                                // matched to the three StringVariables by list position. The
                                // pieces have fixed limits of 3, 3 and 4 digits. If each piece is
                                // exactly its limit long, the result is 3+1+3+1+4 = 12 characters
                                // with two hyphens. Reordering the list moves the four-digit piece
                                // to a different position.
                                Id="1805e30e-0789-4662-a672-003a001d6673", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="1250f9ee-23c1-4805-92c6-a2b14c5d488c", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="d56c65d5-df44-46f7-8cba-8008d5d1bae7", 
                                LimitationMin=4d, 
                                LimitationMax=4d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="GT1", 
                    Field=24, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="6f8ab808-86bd-4ee4-bb35-7f2d7afca717", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // GT1 field 24 repeats the GT1 field 8 date settings: a ±180 Day
                                // range from Now and the 14-character year-to-second pattern.
                                // Still, it is a separate DateTimeVariable with its own Id.
                                // Editing one rule's limits or formats does not affect the other.
                                Id="2ce60060-3d19-44ba-8ea8-8c90194ecef7", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN1", 
                    Field=8, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="cf676a46-9792-45a4-a8b3-9cc7643f2896", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN1 field 8 uses a single nine-digit StringVariable with an
                                // empty Format, the same configuration as the PID 3 identifier
                                // rule. The only difference is that this rule has IsId false and
                                // Component -1, not 1.
                                Id="0443b185-b51a-42e7-adce-25aab2110ab5", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN1", 
                    Field=18, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="9aaabfaa-84b0-4617-8e5d-0c7ac5751244", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // Unlike the GT1 and PID date rules, IN1 field 18 uses the
                                // 8-character yyyyMMdd pattern for both input and output. That
                                // pattern has no hour, minute or second part. The limits stay at
                                // -180 to 180 with a Day modifier, so the range is 360 units wide
                                // and centred on zero.
                                Id="6fd10408-5d05-42ee-9cbc-8e1e2aa805ab", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMdd", 
                                DateOutputFormat="yyyyMMdd"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN1", 
                    Field=36, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="12b8a22c-ed35-416f-be02-5c876a7fc454", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN1 field 36 is the second nine-digit rule in the IN1 segment.
                                // It sits after the IN1 18 date rule, so the IN1 entries keep
                                // ascending field order: 8, 18, 36.
                                Id="9f5b6087-4d65-415d-8e89-9696f51b9b27", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=2, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="deb93150-8456-425d-bf27-c9ba6fcb66ed", 
                        Name=string.Empty, 
                        Format="{0}-{1}-{2}", 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN2 field 2 uses the same hyphen-joined three-part pattern as
                                // GT1 12. The Format is "{0}-{1}-{2}", and the pieces have 3, 3
                                // and 4 digits from three separate StringVariables. The four field
                                // rules built this way are GT1 12, IN2 2, NK1 37 and PID 19.
                                Id="92120b83-8f8a-4f79-bb1c-b3c78dd0f8e1", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="5ecdde94-5237-48dd-873f-87c0e28fae7b", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="88e6ac01-7146-45eb-9c9f-a907399ba727", 
                                LimitationMin=4d, 
                                LimitationMax=4d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=6, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="3c9092bd-99c8-45cd-927a-2d048a6fc57e", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN2 fields 6, 8 and 10 come next, in that order. Each has its
                                // own Generator holding one nine-digit StringVariable. No
                                // instances are shared, so a change to one leaves the other two as
                                // they are.
                                Id="2eabbf50-ccac-45b7-9f42-70ad42f9a142", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=8, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="dced2e34-f2c8-4015-9ef6-e0ea71bdffbe", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN2 field 8 is the middle of the three consecutive nine-digit
                                // IN2 rules. It has an empty Format and a single variable. With a
                                // single variable and no Format pattern, there is no positional
                                // matching to keep in step.
                                Id="02b08486-af4d-4699-8b83-6536747e3abf", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=10, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="b1e5e6a0-366d-40c9-b84a-c23daf042b55", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // IN2 field 10 is the last of the three nine-digit IN2 rules. Its
                                // settings are the same as IN2 6 and IN2 8: limits 9 and 9, digits
                                // only, AllowNull false.
                                Id="4f7a2cf5-fb90-4540-abac-0ca3eb711c20", 
                                LimitationMin=9d, 
                                LimitationMax=9d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=12, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="512b4c17-a1d2-4f3d-83e7-ac73fb7b5272", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // IN2 field 12 uses a StaticVariable that sets only its Id. It is
                                // the only static rule in the IN2 group; the other six IN2 rules
                                // use string or date variables.
                                Id="d98366b0-c890-42d8-8f42-6c9bd38c3f6d"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN2", 
                    Field=17, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="7b0d83cb-bf61-4c16-996e-fcc899e9fd9c", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // IN2 field 17 is a date rule with the 8-character year-month-day
                                // pattern, like IN1 18. All other field-level date rules use the
                                // 14-character pattern, apart from the two PV1 rules, which differ
                                // only in their limits and modifier.
                                Id="3acb4617-d418-4947-b688-c07edd042b2f", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMdd", 
                                DateOutputFormat="yyyyMMdd"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN3", 
                    Field=15, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="727791a9-4bb0-4886-82cb-ee5d84ee7098", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // IN3 field 15 is a static rule, set up like AUT 3: an empty
                                // Format and one StaticVariable with only an Id.
                                Id="46e05fec-a98e-4ddd-bd9b-3c152ea842fe"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="IN3", 
                    Field=21, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="9f2cf00b-e7c9-4171-9e62-474f90b5e3ef", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // IN3 field 21 repeats the IN3 15 setup with different GUIDs, so
                                // both IN3 rules in this table are static-only.
                                Id="d88b8c15-ebcf-44cc-8965-95151983705e"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="NK1", 
                    Field=16, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="a5d8649e-0a26-4341-aa06-6209a803a201", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // NK1 field 16 is a date rule with a ±180 Day range from Now and
                                // the 14-character pattern. Its sequence increment is 0 and its
                                // IncrementSequenceDateModifier is Millisecond, and IsSequence is
                                // false here.
                                Id="90378216-bfdb-4a19-ae49-744742e4b0ed", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="NK1", 
                    Field=37, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="a9477c7f-8057-4c0b-b7db-491308d0a035", 
                        Name=string.Empty, 
                        Format="{0}-{1}-{2}", 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // NK1 field 37 is the third three-part hyphen rule. If each piece
                                // is exactly its limit long, the pieces give a 3-digit, 3-digit
                                // and 4-digit result joined at {0}, {1} and {2}.
                                Id="17de8fe1-5440-4d5f-afbd-e31b12874003", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="cc0c7b29-e013-4368-9c4b-73e9fa4914e0", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="17467c48-1422-4176-99cf-af1e1623d084", 
                                LimitationMin=4d, 
                                LimitationMax=4d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="OBX", 
                    Field=5, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="0a5fc008-d071-459d-a4f5-4c573faa0586", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new UnstructuredDataVariable { 
                                // OBX field 5 is the only field rule whose generator holds an
                                // UnstructuredDataVariable. Apart from its Id, the variable has no
                                // properties set, so all of them keep their defaults. Among the
                                // data-type rules, only FT uses the same variable type.
                                Id="6f6fa53f-8c2c-4ba1-bb10-09bffc18c653"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PID", 
                    Field=7, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="ea5c7240-0bd1-47a4-b60f-3e006b940044", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // PID field 7 uses the common date setup: Day modifier, -180 to
                                // 180 limits, reference Now, and the 14-character pattern for both
                                // parsing and output.
                                Id="6fdf07ca-d786-48d2-8562-7ddcb8167bdc", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PID", 
                    Field=19, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="ec027dd2-b246-4a60-91c8-efc607165de4", 
                        Name=string.Empty, 
                        Format="{0}-{1}-{2}", 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable { 
                                // PID field 19 is the last of the four three-part hyphen rules.
                                // Its three StringVariables have limits of 3, 3 and 4, and digits
                                // are the only character class enabled. The second and third
                                // variables sit on unnumbered lines but follow the same shape.
                                Id="ae4d7cba-dd90-4b7d-963a-4c7689457da2", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="4a2de339-97da-43c0-bc7e-9c50d51c8dda", 
                                LimitationMin=3d, 
                                LimitationMax=3d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            },
                            new StringVariable { 
                                Id="7f979bbb-f244-42be-a276-d4fe4085e19c", 
                                LimitationMin=4d, 
                                LimitationMax=4d, 
                                IncludeLowercaseLetter=false, 
                                IncludeUppercaseLetter=false, 
                                IncludeDigit=true, 
                                IncludeSpecialCharacter=false, 
                                AllowNull=false
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PID", 
                    Field=23, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="de541145-8b36-4b50-9cad-74fb679aaaa6", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // PID field 23 is static and matches the other Id-only static
                                // field rules.
                                Id="b705bbb3-cc0b-492c-8e77-ac47c709b541"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PID", 
                    Field=29, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="7d02ad27-bcd9-4f39-bb87-5277e6de5548", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // PID field 29 is another ±180 Day date rule on the 14-character
                                // pattern. It is the last PID entry in this table; the PID rules
                                // run 3, 7, 19, 23, 29.
                                Id="254373b0-6c30-449e-ba80-217763b815eb", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PV1", 
                    Field=44, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="a1d73bb4-e398-46d0-81d4-693c952393ba", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // PV1 field 44 pairs an Hour DateModifier with limits of -168 and
                                // 0, so its range lies entirely at or below zero. 168 hours equals
                                // seven days. Where every other date rule is Day-based, this rule
                                // and PV1 45 are Hour-based.
                                Id="b1839ce5-0c75-456d-bba0-3f26000b45b0", 
                                LimitationMin=-168d, 
                                LimitationMax=0d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Hour, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="PV1", 
                    Field=45, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="f806932b-036e-4910-8758-a2a7fbae7243", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // PV1 field 45 mirrors PV1 44 with limits of 0 and 168, so its
                                // range lies at or above zero. The two PV1 ranges meet only at
                                // zero, and both use Now as the reference base.
                                Id="777b908e-cb1e-4c2f-9f7c-97933f0841fa", 
                                LimitationMin=0d, 
                                LimitationMax=168d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Hour, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="STF", 
                    Field=6, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="2285e053-cefb-41f2-9ad5-b9e7d476d1db", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable { 
                                // STF field 6 is the last date rule in the field table. It uses
                                // the ±180 Day range and the 14-character pattern.
                                Id="ca483b78-7723-4df6-8328-3fd716a56a74", 
                                LimitationMin=-180d, 
                                LimitationMax=180d, 
                                AllowNull=false, 
                                IsSequence=false, 
                                IncrementSequenceValue=0d, 
                                IsSequenceRecycling=false, 
                                DateModifier=DateGeneratorInterval.Day, 
                                DateReferenceBase=DateGeneratorReferenceBase.Now, 
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond, 
                                DateInputFormat="yyyyMMddHHmmss", 
                                DateOutputFormat="yyyyMMddHHmmss"
                            }
                        })
                    }
                },
                new DeIdentificationField {
                    Enabled=true, 
                    Segment="STF", 
                    Field=15, 
                    Component=-1, 
                    SubComponent=-1,
                    IsId=false, 
                    Generator = new Generator {
                        Id="af62ec0b-ada2-4ffe-ab3b-a64eb8786d84", 
                        Name=string.Empty, 
                        Format=string.Empty, 
                        ValueType=GeneratorValueType.String, 
                        Variables=new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable { 
                                // STF field 15 is the final field rule and is static. The closing
                                // brace after it ends the 27-entry initializer.
                                Id="ab65e09c-6e01-4e60-9575-f8a9e86e645f"
                            }
                        })
                    }
                }
            };

            // The explicit length 54 must equal the number of entries below, or the array does not
            // compile. The entries are ordered alphabetically by data-type code, and by ascending
            // component within each code. Each rule names a DataType and a Component and has no
            // segment, field or IsId settings.
            DeIdentificationDataType[] defaultDataTypes = new DeIdentificationDataType[54] {
                new DeIdentificationDataType { 
                    // AD component 1 opens the six AD rules, which use components 1, 2, 3, 4, 5
                    // and 8. Components 6 and 7 have no AD rule in this table.
                    Enabled=true, 
                    DataType="AD", 
                    Component=1, 
                    Generator = new Generator {
                        Id="2a406726-3e0e-42ab-b3be-f4e6fbc33133",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new ExcelFileVariable {
                                // The spreadsheet variable sets both limits to 0 and turns off the
                                // null and sequence options. FilePath is stored exactly as
                                // written, so it includes the %AllUsersProfile% token in Windows
                                // environment-variable syntax. The doubled backslashes are C#
                                // escapes, each standing for one backslash in the stored path.
                                // Worksheet Demographics1, column 6, feeds AD component 1.
                                Id="fd22d3df-b830-4503-a736-ab4d50074d47",
                                LimitationMin=0d,
                                LimitationMax=0d,
                                AllowNull=false,
                                IsSequence=false,
                                IsSequenceRecycling=false,
                                FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                WorksheetName="Demographics1",
                                ColumnId=6
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="AD", 
                    Component=2, 
                    Generator = new Generator {
                        Id="8c1d9e0b-010b-4d3f-8a26-55da20b96a2d",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // AD component 2 is static, with only an Id set. It breaks the run
                                // of spreadsheet-backed AD components, so column numbering resumes
                                // at 7 for component 3.
                                Id="393f8f15-598c-4217-855d-38624b01f0bd"
                                }
                        })

                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="AD", 
                    Component=3, 
                    Generator = new Generator {
                        Id="9e5ebc25-6f04-433c-ac73-b6c1796cebaf",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new ExcelFileVariable {
                                // AD component 3 reads column 7 of Demographics1. Column 6 belongs
                                // to component 1, so the column advances by one for each
                                // spreadsheet-backed AD component and skips the static component
                                // 2.
                                Id="7c49fa11-99d6-45b1-a160-6033e94caeef",
                                LimitationMin=0d,
                                LimitationMax=0d,
                                AllowNull=false,
                                IsSequence=false,
                                IsSequenceRecycling=false,
                                FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                WorksheetName="Demographics1",
                                ColumnId=7
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="AD", 
                    Component=4, 
                    Generator = new Generator {
                        Id="ff6f1766-f513-487c-afc9-14ea28cc30b6",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable { 
                                // AD component 4 maps to column 8 of the same workbook and
                                // worksheet. This continues the sequence: component 1 reads 6, 3
                                // reads 7, 4 reads 8.
                                Id="f8635fa0-7a10-4134-8681-180238cb9d39", 
                                LimitationMin=0d, 
                                LimitationMax=0d, 
                                AllowNull=false,
                                IsSequence=false,
                                IsSequenceRecycling=false,
                                FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", 
                                WorksheetName="Demographics1", 
                                ColumnId=8
                            }
                        })
                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="AD", 
                    Component=5, 
                    Generator = new Generator {
                        Id="f1fab777-843a-4b68-97df-faec70917982",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable { 
                                // AD component 5 takes column 9, the last of the four
                                // spreadsheet-backed AD components. Together, AD components 1, 3,
                                // 4 and 5 read Demographics1 columns 6 through 9.
                                Id="5631f6d8-6def-46b3-9e62-fc83e77ec711", 
                                LimitationMin=0d, 
                                LimitationMax=0d, 
                                AllowNull=false,
                                IsSequence=false,
                                IsSequenceRecycling=false,
                                FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx", 
                                WorksheetName="Demographics1", 
                                ColumnId=9
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="AD", 
                    Component=8, 
                    Generator = new Generator {
                        Id="93dbd2a2-f6f2-4e9d-93b9-ad907516590a",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // AD component 8 is static and closes the AD group. The same
                                // static pattern for components 2 and 8 appears again for XAD
                                // below.
                                Id="7adb9f20-0cad-4e45-a57c-f1e80cad1ee4"
                                }
                        })

                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CK", 
                    Component=1, 
                    Generator = new Generator {
                        Id="9a17e875-d610-4288-b4f5-6da93ee85785",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // CK component 1 is the only CK rule. It uses the nine-digit
                                // StringVariable setup with an empty Format.
                                Id="181f4984-3fbc-4b3e-ad77-7264b923886c",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="3e631fdd-0a58-40e1-99ac-11fe71ed4b3d",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // CN component 1 opens a three-rule pattern: a nine-digit
                                // component 1, a spreadsheet component 3 and a static component 4.
                                // The same pattern is repeated for PPN and XCN.
                                Id="678b1ad8-b7df-4b2e-bf8b-30698c49b85c",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="3e6ea6a1-748b-4560-82dc-46e327e8d98d",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new ExcelFileVariable {
                                // CN component 3 reads column 1 of worksheet Demographics2. That
                                // worksheet is used only by this rule.
                                Id="0e7dde83-7708-4da8-a75f-38e66ef549e3",
                                LimitationMin=0d,
                                LimitationMax=0d,
                                AllowNull=false,
                                IsSequence=false,
                                IsSequenceRecycling=false,
                                FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                WorksheetName="Demographics2",
                                ColumnId=1
                                }
                        })

                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CN", 
                    Component=4, 
                    Generator = new Generator {
                        Id="b33aea4f-5fa2-47e8-ac86-3953130af3c3",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // CN component 4 is static and ends the CN group. CN has no rule
                                // for component 2.
                                Id="77d72613-ab98-4f00-920f-66b3889db1ee"
                                }
                        })

                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CNN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="e4ff7a3e-f000-41ee-860b-de355d1b66d1",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // CNN component 1 is the nine-digit string rule. CNN is the only
                                // code in the table with rules for all four components 1 through
                                // 4.
                                Id="7597d628-6a14-4807-ac85-ebef025b9f56",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CNN", 
                    Component=2, 
                    Generator = new Generator {
                        Id="0975be05-3102-4f89-b4df-07d4d1b52141",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // Here the ExcelFileVariable properties are written in a
                                    // different order from the AD entries. C# object initializers
                                    // assign properties in textual order, so this matters only if
                                    // a setter depends on another property. Worksheet
                                    // Demographics3, column 2, feeds CNN component 2.
                                    Id="ee4ac301-095e-4124-b039-c5dec5e76091",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics3",
                                    ColumnId=2,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CNN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="7d8b33bf-4f85-43de-983d-f6fd5e67baa7",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // CNN component 3 reads column 1 of Demographics3, while
                                    // component 2 reads column 2. So within CNN the higher
                                    // component maps to the lower column.
                                    Id="9a38de15-80fe-4e7a-bb99-4bdbeb86a912",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics3",
                                    ColumnId=1,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CNN", 
                    Component=4, 
                    Generator = new Generator {
                        Id="3674f988-19c7-4374-ac66-4dfed506282c",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // CNN component 4 is static and closes the four CNN rules.
                                Id="63083e76-257b-4866-868d-c63df9cba3a9"
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="CX", 
                    Component=1, 
                    Generator = new Generator {
                        Id="5144ae64-c5d9-4ea3-9d9d-436ad7fc2db8",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // CX component 1 is the only CX rule. Its generator holds one
                                // nine-digit StringVariable and no Format pattern.
                                Id="ca64682f-fdb7-4661-b329-610c3bffec5c",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="DLN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="5c13757a-e4cb-4fe4-890a-4bcc531f18c9",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // DLN component 1 uses the nine-digit string setup. DLN component
                                // 3 follows with a date.
                                Id="2c004713-9ced-43d4-8121-83aa7c9ddd3f",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="DLN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="245ea151-137f-4caf-8b07-24762483cef1",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new DateTimeVariable {
                                // DLN component 3 has a Day-based range of only -7 to 7, a 14-wide
                                // range centred on zero. That is much narrower than the ±180 used
                                // by the field-level date rules. Input and output use the
                                // 8-character year-month-day pattern, and the reference is Now.
                                Id="f7041c58-158c-4d1e-a5e7-6c26c05f726c",
                                LimitationMin=-7d,
                                LimitationMax=7d,
                                AllowNull=false,
                                IsSequence=false,
                                IncrementSequenceValue=0d,
                                IsSequenceRecycling=false,
                                DateModifier=DateGeneratorInterval.Day,
                                DateReferenceBase=DateGeneratorReferenceBase.Now,
                                IncrementSequenceDateModifier=DateGeneratorInterval.Millisecond,
                                DateInputFormat="yyyyMMdd",
                                DateOutputFormat="yyyyMMdd"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="FN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="ccb60448-bafb-4a7e-933a-84f771c985b0",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // FN component 1 reads column 2 of worksheet Demographics4.
                                    // The FN rules for components 3 and 5 name the same worksheet
                                    // and column.
                                    Id="484e17cf-fdbb-4c00-876c-929e3ab8bd3a",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics4",
                                    ColumnId=2,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="FN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="edb86539-fb75-4d1d-85e0-0dd156af2200",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // FN component 3 has its own ExcelFileVariable instance and
                                    // Id, but its file, worksheet and column 2 are the same as FN
                                    // component 1.
                                    Id="fe7e254f-e0ed-4b5c-8aac-ed870534cf78",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics4",
                                    ColumnId=2,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="FN", 
                    Component=5, 
                    Generator = new Generator {
                        Id="7a012774-694a-4eac-8789-f253db4afbb8",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // FN component 5 also names Demographics4 column 2. All three
                                    // FN rules share this spreadsheet source but keep separate
                                    // Generator objects.
                                    Id="6b191548-86aa-4213-893c-62342c6c6bad",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics4",
                                    ColumnId=2,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="FT", 
                    Component=-1, 
                    Generator = new Generator {
                        Id="d24443c4-db94-4116-ac2c-651f9398dc61",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new UnstructuredDataVariable {
                                // FT is one of the two data-type entries with Component -1; TN is
                                // the other. Its generator holds an UnstructuredDataVariable with
                                // only an Id, the same variable type as the OBX 5 field rule.
                                Id="823b44b3-97c6-4b0b-8147-c5ffd740a4ab"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=9, 
                    Generator = new Generator {
                        Id="111a4319-052f-4dc7-be87-97faccf5622e",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // LA2 component 9 reads column 6 of Demographics5. The LA2
                                    // components 9 to 16 repeat the AD mapping shifted by 8. AD
                                    // component 1 reads column 6 and LA2 component 9 reads column
                                    // 6; AD component 3 reads 7 and LA2 component 11 reads 7.
                                    Id="bfc15d5c-17e0-48fe-9377-24da461e3691",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics5",
                                    ColumnId=6,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=10, 
                    Generator = new Generator {
                        Id="dda2bf55-cc98-47a4-a4ce-f263c1daee30",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // LA2 component 10 is static, in the same position as AD component
                                // 2 once the offset of 8 is applied.
                                Id="73d7d2f9-74af-4e9a-86a7-336cf909d804"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=11, 
                    Generator = new Generator {
                        Id="9ddf9d05-6602-4340-abc1-46384b1d2f40",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // LA2 component 11 reads column 7 of Demographics5, like AD
                                    // component 3 on its own worksheet.
                                    Id="232544fd-790c-40d5-8331-4c004ec8088a",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics5",
                                    ColumnId=7,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=12, 
                    Generator = new Generator {
                        Id="09c61152-22bc-4f0a-b8ac-8baf40b92003",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // LA2 component 12 reads column 8 and matches AD component 4
                                    // under the offset of 8.
                                    Id="c8dc5b39-519b-42ab-ba85-faaa5022264b",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics5",
                                    ColumnId=8,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=13, 
                    Generator = new Generator {
                        Id="cfe947ad-c54f-4701-899e-ba662edef4d6",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // LA2 component 13 reads column 9, the last spreadsheet-backed
                                    // LA2 rule. Components 9, 11, 12 and 13 thus cover columns 6
                                    // through 9.
                                    Id="ff9a216d-7bbe-4423-b57f-5908bedd1c2e",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics5",
                                    ColumnId=9,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="LA2", 
                    Component=16, 
                    Generator = new Generator {
                        Id="ff7c19eb-ba22-4087-a150-bfdf45a4f611",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // LA2 component 16 is static and matches AD component 8, since 8 +
                                // 8 = 16. It closes the six LA2 rules.
                                Id="410867f2-e1db-4bff-bcf8-d3affb8d5f32"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PI", 
                    Component=1, 
                    Generator = new Generator {
                        Id="eb35ba18-f936-4b41-97db-4edf0e251292",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // PI component 1 is the only PI rule. It uses a single nine-digit
                                // StringVariable.
                                Id="0e6593cf-e968-47da-9938-c5d4bbe046f9",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PLN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="0307d32e-6f04-4718-838f-2d1bb94760c7",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // PLN component 1 is likewise the only PLN rule and has the same
                                // nine-digit configuration.
                                Id="75de4a0d-26e9-4062-b94a-19e629bb62f4",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PN", 
                    Component=2, 
                    Generator = new Generator {
                        Id="a61bb27c-c3dc-49e4-afee-ffdb65190897",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // PN component 2 reads column 1 of worksheet Demographics6. PN
                                    // has no component 1 rule; its two rules cover components 2
                                    // and 3.
                                    Id="b5ccfdb8-9de8-4ddc-aea2-4e8400a7a86d",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics6",
                                    ColumnId=1,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="f948ec79-435f-487a-99f7-8172897dc6c6",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // PN component 3 is static. The same pairing of a spreadsheet
                                // component 2 with a static component 3 is repeated for XPN.
                                Id="345fd537-d709-404c-8c53-87d77bcaed17"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PPN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="aa127118-d256-46f8-90c6-74f72bf4dbbf",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // PPN component 1 is the nine-digit rule in the PPN triple. It
                                // follows the same shape as CN and XCN: a string component 1, a
                                // spreadsheet component 3 and a static component 4.
                                Id="7a7084d2-f76c-4a75-94dc-df7770e575d2",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PPN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="00654f35-4ec5-4a9e-80e3-49ca2bf62e37",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // PPN component 3 reads column 1 of Demographics7.
                                    Id="e6f98c9d-c70f-45a8-90c3-66302d95d49a",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics7",
                                    ColumnId=1,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="PPN", 
                    Component=4, 
                    Generator = new Generator {
                        Id="f3db9486-f32b-44fc-bd6e-f24b0018adfe",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // PPN component 4 is static and ends the PPN group.
                                Id="dd1e6fc3-df7f-4760-b7e6-a8d41db34347"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="SAD", 
                    Component=1, 
                    Generator = new Generator {
                        Id="c8028d2b-9d14-44b9-bf8b-8e3e4386c243",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // SAD component 1 reads column 6 of Demographics8. The SAD
                                    // columns run downward as the component rises: component 1
                                    // reads 6, 2 reads 5, 3 reads 4.
                                    Id="f18b6e69-a292-4ba7-8172-1cf692761334",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics8",
                                    ColumnId=6,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="SAD", 
                    Component=2, 
                    Generator = new Generator {
                        Id="bc23502c-1b2a-4c86-960f-7cb4d2537af6",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // SAD component 2 reads column 5 of Demographics8, one lower
                                    // than component 1.
                                    Id="20018d03-399a-4435-9469-a3bc8a3a9380",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics8",
                                    ColumnId=5,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="SAD", 
                    Component=3, 
                    Generator = new Generator {
                        Id="8d8971a6-0484-4a8f-aac4-7048c969deb3",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // SAD component 3 reads column 4, the last and lowest column
                                    // in the SAD group.
                                    Id="b92869ca-fbbc-45d9-8044-08fa4453ed66",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics8",
                                    ColumnId=4,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                }, 
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="TN", 
                    Component=-1, 
                    Generator = new Generator {
                        Id="b3c8ee86-3f2e-4253-9a8b-e9a8a15f3051",
                        Name=string.Empty,
                        Format="{0}{1}",
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                    // TN has Component -1 and a two-placeholder Format "{0}{1}".
                                    // The placeholders match by list position: first this
                                    // StaticVariable, whose ValueContent is "555", then a
                                    // StringVariable with limits 4 and 4, digits only. If the
                                    // second piece is four characters, the result is 3 + 4 = 7
                                    // characters with no separator.
                                    Id="f26ffb36-d2e8-495c-a342-8f23117083d0", 
                                    ValueContent="555"
                                },
                            new StringVariable {
                                Id="476d0487-64c4-470e-8bbd-85ce45c1e9c2",
                                LimitationMin=4d,
                                LimitationMax=4d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XAD", 
                    Component=2, 
                    Generator = new Generator {
                        Id="7dcedad8-20fc-431c-aa35-c5a9ca584cb2",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XAD component 2 is static. XAD has no component 1 rule, but
                                // components 2 to 8 follow the AD layout.
                                Id="22543c77-8dc4-4de6-a133-c3ffc683ad7a"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XAD", 
                    Component=3, 
                    Generator = new Generator {
                        Id="b0c8f2d5-47fd-4bcf-8539-18bdb2aa4431",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // XAD component 3 reads column 7 of Demographics9, the same
                                    // column AD component 3 reads on Demographics1.
                                    Id="6afc83af-2985-4dcf-9e42-cf1c53cb41e6",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics9",
                                    ColumnId=7,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XAD", 
                    Component=4, 
                    Generator = new Generator {
                        Id="e3cfad72-8736-4ac9-9c58-0031315fd6eb",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // XAD component 4 reads column 8 of Demographics9.
                                    Id="374858fc-4bc1-472a-933a-11a5868ed534",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics9",
                                    ColumnId=8,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XAD", 
                    Component=5, 
                    Generator = new Generator {
                        Id="6a315f23-dcf1-4284-a917-3ae623675ef2",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // XAD component 5 reads column 9 of Demographics9, ending the
                                    // spreadsheet-backed XAD rules.
                                    Id="2657f11c-53ea-4d45-a35f-a121cfe7b892",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics9",
                                    ColumnId=9,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XAD", 
                    Component=8, 
                    Generator = new Generator {
                        Id="4c4bc944-4aa6-4949-b66b-6679502f4441",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XAD component 8 is static and closes the five XAD rules.
                                Id="be66bcb1-0f16-4a1e-810d-f909506bbde9"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XCN", 
                    Component=1, 
                    Generator = new Generator {
                        Id="9b4d70fa-ed2b-4578-87bb-1a4cd54af64e",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // XCN component 1 is the nine-digit string rule in the XCN triple.
                                Id="0b467b8e-7ed6-4259-9349-ca4e69d4dac5",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XCN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="481260c7-514a-4f11-a2ce-1a828e1182b7",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // XCN component 3 reads column 1 of Demographics10. Every
                                    // worksheet name used in this method ends in a number from 1
                                    // to 10.
                                    Id="00c5ad04-ab1e-41cd-ba2e-563362b2ab94",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics10",
                                    ColumnId=1,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XCN", 
                    Component=4, 
                    Generator = new Generator {
                        Id="1c868bb4-e769-403a-8ba8-ddf032eb7cdd",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XCN component 4 is static, completing the same shape used by CN
                                // and PPN.
                                Id="98f6293d-7ba2-4fea-8abc-9212a21f3b38"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XON", 
                    Component=1, 
                    Generator = new Generator {
                        Id="98a7b89a-eb09-452c-b89d-c05aff479d37",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XON component 1 is static, while its component 3 gets a
                                // nine-digit string. That is the reverse of CN, CNN, PPN and XCN,
                                // where component 1 is the string rule.
                                Id="6cd3326d-bc8d-4d81-863b-3b34f5ec4d05"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XON", 
                    Component=3, 
                    Generator = new Generator {
                        Id="0cfec30e-0d4e-4598-8263-b3218b9dc203",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StringVariable {
                                // XON component 3 uses the nine-digit StringVariable setup.
                                Id="4f893381-97dc-40d9-908c-bb37317f22d2",
                                LimitationMin=9d,
                                LimitationMax=9d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XPN", 
                    Component=2, 
                    Generator = new Generator {
                        Id="77230d60-a4f3-471e-ad20-f84207e1ee75",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{

                            new ExcelFileVariable {
                                    // XPN component 2 reads column 1 of Demographics1. That
                                    // worksheet also supplies AD components 1, 3, 4 and 5 through
                                    // columns 6 to 9.
                                    Id="92e9e9f7-2f8f-4f92-8624-eaa5e5cbc3b5",
                                    FilePath="%AllUsersProfile%\\Application Data\\Almevan\\Common\\Samples\\Excel\\PatientProfile.xlsx",
                                    WorksheetName="Demographics1",
                                    ColumnId=1,
                                    LimitationMin=0d,
                                    LimitationMax=0d,
                                    AllowNull=false,
                                    IsSequence=false,
                                    IsSequenceRecycling=false
                            }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XPN", 
                    Component=3, 
                    Generator = new Generator {
                        Id="ede29404-9b04-4c38-9743-b42472e75e60",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XPN component 3 is static and mirrors PN component 3.
                                Id="e09448f4-9a70-4447-9a44-85e7457cee92"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XTN", 
                    Component=4, 
                    Generator = new Generator {
                        Id="9c7492ba-15ac-48fd-bf3e-ab9e2440a5be",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XTN component 4 is static. The four XTN rules cover components
                                // 4, 6, 7 and 9, and only component 7 builds a value from more
                                // than one variable.
                                Id="24c6ee47-5bb8-4781-9d16-53f3bf8adf97"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XTN", 
                    Component=6, 
                    Generator = new Generator {
                        Id="d0f4dc0c-86d3-432d-958a-ff7d7cbd848d",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XTN component 6 is another Id-only static rule.
                                Id="160951f8-ba94-4b08-a19e-4bc617004f17"
                                }
                        })

                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XTN", 
                    Component=7, 
                    Generator = new Generator {
                        Id="919ba29d-cf92-4961-a856-d5fe97f9d13a",
                        Name=string.Empty,
                        Format="{0}{1}",
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                    // XTN component 7 repeats the TN generator shape: Format
                                    // "{0}{1}" with a StaticVariable whose ValueContent is "555",
                                    // followed by a four-digit StringVariable. Unlike TN, this
                                    // rule targets a specific component (7) rather than Component
                                    // -1. It still creates its own instances with their own Ids.
                                    Id="c5d73dd3-4d11-4938-ae77-a8a565df331f", 
                                    ValueContent="555"
                                },
                            new StringVariable {
                                Id="9b9ee430-79d4-446e-8947-df1f4636d522",
                                LimitationMin=4d,
                                LimitationMax=4d,
                                IncludeLowercaseLetter=false,
                                IncludeUppercaseLetter=false,
                                IncludeDigit=true,
                                IncludeSpecialCharacter=false,
                                AllowNull=false
                                }
                        })
                    }
                },
                new DeIdentificationDataType { 
                    Enabled=true, 
                    DataType="XTN", 
                    Component=9, 
                    Generator = new Generator {
                        Id="36714259-4832-41a0-9fd6-14ea20737b21",
                        Name=string.Empty,
                        Format=string.Empty,
                        ValueType=GeneratorValueType.String,
                        Variables = new System.Collections.Generic.List<Variable>(new Variable[]{
                            new StaticVariable {
                                // XTN component 9 is static and is the 54th and last data-type
                                // entry.
                                Id="968df475-93e9-4174-b85f-a84fbb688c98"
                                }
                        })

                    }
                }
            };

            // The parameterless constructor must leave Fields and DataTypes non-null, because
            // AddRange is called on both right away with no null check.
            DeIdentificationRules rules = new DeIdentificationRules();
            // All 27 field rules are appended in the order the array lists them.
            rules.Fields.AddRange(defaultFields);
            // All 54 data-type rules are appended in array order, after the field rules.
            rules.DataTypes.AddRange(defaultDataTypes);
            // The caller receives the only reference to this newly built rule set, so later edits
            // to it do not affect other calls.
            return rules;
        }
    }
}

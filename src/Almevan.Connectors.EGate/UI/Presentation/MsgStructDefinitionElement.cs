/*
 * Turns one text line of a message structure definition into a tree node, and turns a tree of such
 * nodes into segment and field definitions. ReadLine fills only the node's own values: optional
 * flags in an inner parenthesis, then name, type, occurrence bounds and either tag and default
 * data or a reference path and name; Children and Parent are assigned from outside. Conversion
 * starts at GetMessageDefinition on the message root and walks down through segment, field and
 * component links. Each definition is added to the shared BaseSpecificationDefinition only the
 * first time its key appears, so later elements with the same key reuse the first definition.
 * Elements that reference a global template are resolved by path through GlobalTemplates.
 */
using System.Text.RegularExpressions;
using Almevan.Shared.Util;
using System.Collections.Generic;
using Almevan.Connectors.HL7;
using System;
using Almevan.Connectors.Util;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class MsgStructDefinitionElement
    {
        /// <summary>
        /// Flag markers are found with Contains on the flag text, so a flag group such as "(PpNt)"
        /// sets both ParentPrecedence and DoesNotMatch.
        /// </summary>
        public const string PARAMETER_PARENT_PRECENDENCE = "Pp";
        public const string PARAMETER_DOES_NOT_MATCH = "Nt";
        public const string PARAMETER_POSITION = ";:=";

        /// <summary>
        /// IsReference treats GTN and GTS as references, and ContainsSetDefinition looks for a
        /// single child of type OS or GTS.
        /// </summary>
        public const string TYPE_ON = "ON";
        public const string TYPE_OS = "OS";
        public const string TYPE_GTN = "GTN";
        public const string TYPE_GTS = "GTS";

        /// <summary>
        /// A segment's first child with this name supplies the segment ID instead of the segment's
        /// own name.
        /// </summary>
        public const string FIELD_SEGMENT_ID = "segment_ID";

        /// <summary>
        /// Both backing fields stay null until set or first read, which lets ContainsPosition and
        /// ContainsChild tell "never touched" apart without allocating.
        /// </summary>
        private MsgStructDefinitionElementPosition _position = null;
        private List<MsgStructDefinitionElement> _children = null;

        public MsgStructDefinitionElement()
        {

        }

        /// <summary>
        /// A line that does not start with "(" or yields fewer than eight tokens leaves every
        /// property unset.
        /// </summary>
        public MsgStructDefinitionElement(string line)
        {
            ReadLine(line);
        }

        public string Name { get; set; }
        public string Type { get; set; }
        public string MinOccurs { get; set; }
        public string MaxOccurs { get; set; }
        public string InputTagData { get; set; }
        public string OutputDefaulData { get; set; }
        public string ScavengerCharacters { get; set; }
        public string LastParameter { get; set; }
        public string ReferencePath { get; set; }
        public string ReferenceName { get; set; }
        public bool ParentPrecedence { get; set; }
        public bool DoesNotMatch { get; set; }

        public MsgStructDefinitionElement Parent { get; set; }

        /// <summary>
        /// Reading Position creates an empty position, so even a read flips ContainsPosition to
        /// true; test ContainsPosition before reading.
        /// </summary>
        public MsgStructDefinitionElementPosition Position
        {
            get
            {
                if (_position == null)
                {
                    _position = new MsgStructDefinitionElementPosition();
                }
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        public bool ContainsPosition => _position != null;

        /// <summary>
        /// Reading Children likewise creates an empty list, but ContainsChild stays false until the
        /// list actually holds an element.
        /// </summary>
        public List<MsgStructDefinitionElement> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new List<MsgStructDefinitionElement>();
                }
                return _children;
            }
            set
            {
                _children = value;
            }
        }


        public bool ContainsChild => _children != null && this.Children.Count > 0;

        /// <summary>
        /// True only for exactly one child of type OS or GTS; with two children, or one child of
        /// type ON, the element is treated as a composite instead.
        /// </summary>
        public bool ContainsSetDefinition => ContainsChild && this.Children.Count == 1 && (this.Children[0].Type == TYPE_OS || this.Children[0].Type == TYPE_GTS);

        public bool IsReference => Type == TYPE_GTN || Type == TYPE_GTS;

        /// <summary>
        /// "INF" becomes "*"; any other value, including null, passes through unchanged, so "1"
        /// stays "1".
        /// </summary>
        public string BaseMax => MaxOccurs == "INF" ? "*" : MaxOccurs;

        

        /// <summary>
        /// Walks Parent links recursively, so Parent chains must not form a cycle or the recursion
        /// never ends.
        /// </summary>
        public MsgStructDefinitionElement GetRootElement()
        {
            if (Parent == null)
            {
                return this;
            }
            return Parent.GetRootElement();
        }

        /// <summary>
        /// Produces one segment link per child, in child order; an element with no children yields
        /// an empty list. As a side effect, every segment, field and component definition reached
        /// is added to specificationDefinition.
        /// </summary>
        public List<BaseSegmentGroupOrSegmentLink> GetMessageDefinition(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition)
        {
            List<BaseSegmentGroupOrSegmentLink> messageDefinition = new List<BaseSegmentGroupOrSegmentLink>();
            if (ContainsChild)
            {
                messageDefinition.Add(new BaseSegmentGroupOrSegmentLink() { SegmentReference = this.Children[0].GetSegmentLink(msgStruct, specificationDefinition) });
                for (int i = 1; i < this.Children.Count; i++)
                {
                    messageDefinition.Add(new BaseSegmentGroupOrSegmentLink() { SegmentReference = this.Children[i].GetSegmentLink(msgStruct, specificationDefinition) });
                }
            }
            return messageDefinition;
        }

        /// <summary>
        /// Usage is Required only when MinOccurs is exactly "1"; "0", "2" or null all give
        /// Optional. The segment definition is built only when no segment with this Name exists
        /// yet, so the first element seen with a given name defines it.
        /// </summary>
        public BaseSegmentLink GetSegmentLink(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition)
        {
            BaseSegmentLink segmentLink = new BaseSegmentLink() { Name = this.Name, Min = this.MinOccurs, Max = this.BaseMax };
            segmentLink.Usage = segmentLink.Min == "1" ? BaseUsageType.Required : BaseUsageType.Optional;
            if (!specificationDefinition.ContainsSegment(this.Name))
            {
                specificationDefinition.AddSegment(this.GetSegmentDefinition(msgStruct, specificationDefinition));
            }
            return segmentLink;
        }

        /// <summary>
        /// Worked example: ((Pp) PID ON 1 INF "" "" "" -1) loses its outer "(", sets
        /// ParentPrecedence from "Pp", and then gives eight tokens: Name PID, Type ON, MinOccurs 1,
        /// MaxOccurs INF, three empty quoted values and LastParameter -1.
        /// </summary>
        private void ReadLine(string line)
        {
            if (!string.IsNullOrEmpty(line))
            {
                line = line.Trim();
                // A lone "(" is rejected by the length test, which keeps Substring from producing
                // an empty line that would then be tokenized.
                if (line.StartsWith("(") && line.Length > 1)
                {
                    line = line.Substring(1, line.Length - 1); // Remove first "("
                    if (line.StartsWith("("))
                    {
                        int parametersEndIndex = line.IndexOf(")");
                        // The ")" must come after the first character and before the last. If it
                        // does not, the flag text is left in the line and is read as the first
                        // token.
                        if (parametersEndIndex > 0 && parametersEndIndex < line.Length - 1)
                        {
                            string parameters = line.Substring(0, parametersEndIndex).Trim('(', ')');
                            if (parameters.Contains(PARAMETER_PARENT_PRECENDENCE))
                            {
                                ParentPrecedence = true;
                            }
                            if (parameters.Contains(PARAMETER_DOES_NOT_MATCH))
                            {
                                DoesNotMatch = true;
                            }

                            // Keeps only the text after the ")" so that the flags are not counted
                            // as tokens.
                            line = line.Substring(parametersEndIndex + 1, line.Length - parametersEndIndex - 1);
                        }
                    }

                    // The first alternative takes a double-quoted run as one token, spaces
                    // included, so quoted data stays intact. The second alternative takes a run of
                    // non-space characters; both alternatives also take one trailing whitespace
                    // character.
                    MatchCollection matches = Regex.Matches(line, "(\\\"{1}[^\\\"]*\\\"{1}\\s?)|([^\\s]*\\s?)");
                    List<Match> definitionMatches = new List<Match>();
                    foreach (Match match in matches)
                    {
                        // The second alternative can match empty or whitespace-only text, for
                        // example between spaces and at the end of the line, so those matches are
                        // dropped before tokens are counted by position.
                        if (!string.IsNullOrEmpty(match.Value.Trim()))
                        {
                            definitionMatches.Add(match);
                        }
                    }

                    // At least eight tokens are needed even for references, which use only tokens
                    // four and five after the bounds; tokens six and seven are still required to
                    // be present.
                    if (definitionMatches.Count > 7)
                    {
                        Name = definitionMatches[0].Value.Trim();
                        Type = definitionMatches[1].Value.Trim();
                        MinOccurs = definitionMatches[2].Value.Trim();
                        MaxOccurs = definitionMatches[3].Value.Trim();
                        if (!IsReference)
                        {
                            InputTagData = definitionMatches[4].Value.Trim(' ', '"');
                            OutputDefaulData = definitionMatches[5].Value.Trim(' ', '"');
                            ScavengerCharacters = definitionMatches[6].Value.Trim(' ', '"');
                            // Trimming ')' removes the parenthesis that closes the definition line
                            // when this is its last token.
                            LastParameter = definitionMatches[7].Value.Trim(' ', ')', '\t');
                        }
                        else
                        {
                            ReferencePath = definitionMatches[4].Value.Trim(' ', '"');
                            ReferenceName = definitionMatches[5].Value.Trim();
                        }

                        // A position needs both the marker as the ninth token and a tenth token
                        // holding its content.
                        if (definitionMatches.Count > 9 && definitionMatches[8].Value.Trim() == PARAMETER_POSITION)
                        {
                            Position = new MsgStructDefinitionElementPosition(definitionMatches[9].Value.Trim());
                        }
                    }
                }
            }
        }

        #region segmentDefinitionHandling
        private BaseSegmentDefinition GetSegmentDefinition(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition)
        {
            // if the element is a reference to a global template, 
            // and the reference name is the same as the global template's,
            // then use the matching global template to return the definition
            if (IsReference && msgStruct.GlobalTemplates.ContainsKey(this.ReferencePath))
            {
                STCMsgStruct globalTemplate = msgStruct.GlobalTemplates[this.ReferencePath];
                if (globalTemplate.RootStruct != null && globalTemplate.RootStruct.Name == Name)
                {
                    // The template itself is passed as msgStruct, so references nested inside it
                    // resolve against that template's own GlobalTemplates.
                    return globalTemplate.RootStruct.GetSegmentDefinition(globalTemplate, specificationDefinition);
                }
            }

            // SegmentId starts as the name and may be replaced below by the data of a segment_ID
            // child.
            BaseSegmentDefinition segmentDefinition = new BaseSegmentDefinition();
            segmentDefinition.Name = this.Name;
            segmentDefinition.SegmentId = this.Name;

            // MSH type segments require a special handling since the e*Gate definition removes
            // the first field while the C# SDK restores it.
            // Setting offset to 1 adds a 'one' value that represents that the first field is 
            // actually missing from between two delimiters
            int fieldOffset = Name == "MSH" ? 1 : 0;

            // The first MSH field is the field delimiter.
            if (Name == "MSH")
            {
                // Added before any child field, so for MSH this link takes position 1 and the
                // first child field becomes index 2.
                segmentDefinition.FieldReferences.Add(new BaseFieldLink()
                {
                    Name = "Field Delimiter",
                    DataType = GetSTFieldDefinition(specificationDefinition),
                    Min = "1",
                    Max = "1",
                    Usage = BaseUsageType.Required,
                    Length = 1
                });
            }

            if (ContainsChild)
            {
                // whenever a MSH field starts with a segment_ID property type, the segment ID is
                // replaced with the default data defined for it (mostlikey using the ON template)
                if (this.Children[0].Name == FIELD_SEGMENT_ID)
                {
                    segmentDefinition.SegmentId = this.Children[0].OutputDefaulData;
                }

                // Child 0 is never emitted as a field, whatever its name. For PID, child 1 becomes
                // PID.1; for MSH, child 1 becomes MSH.2 because of the offset.
                for (int i = 1; i < this.Children.Count; i++)
                {
                    segmentDefinition.FieldReferences.Add(this.Children[i].GetFieldLink(msgStruct, specificationDefinition, this.Name, i + fieldOffset));
                }
            }

            return segmentDefinition;
        }

        /// <summary>
        /// Chooses one of three data types: the name of a single OS or GTS child, a local composite
        /// keyed by segment and field index, or the shared ST string type for a leaf.
        /// </summary>
        private BaseFieldLink GetFieldLink(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition, string segmentName, int indexField)
        {
            BaseFieldLink fieldLink = new BaseFieldLink();
            // For example, segment PID at index 3 gives "PID.3".
            string fieldRef = $"{segmentName}.{indexField}";
            fieldLink.Name = GetFieldName(Name, segmentName, indexField);
            fieldLink.Min = MinOccurs;
            fieldLink.Max = BaseMax;
            fieldLink.Usage = fieldLink.Min == "1" ? BaseUsageType.Required : BaseUsageType.Optional;

            if (ContainsSetDefinition)
            {
                MsgStructDefinitionElement component = Children[0];
                // The child's definition is registered under the child's own name, so every field
                // using the same child shares one definition.
                fieldLink.DataType = component.Name;
                if (!specificationDefinition.ContainsField(component.Name))
                {
                    specificationDefinition.AddField(component.GetFieldDefinition(msgStruct, specificationDefinition, segmentName, indexField));
                }
            }
            else if (ContainsChild)
            {
                // The composite definition is rebuilt on every call but is added only the first
                // time its "SEG.n" key appears.
                BaseFieldDefinition fieldDefinition = this.GetFieldDefinition(msgStruct, specificationDefinition, segmentName, indexField);
                fieldDefinition.DataType = fieldRef;
                fieldDefinition.Name = fieldRef;

                // Since a field in the C# SDK represents both a field and a field group, the local
                // field definition is needed since field groups are not actually defined within the
                // e*Gate template.
                fieldLink.DataType = fieldRef;
                if (!specificationDefinition.ContainsField(fieldDefinition.DataType))
                {
                    specificationDefinition.AddField(fieldDefinition);
                }
            }
            else
            {
                fieldLink.DataType = GetSTFieldDefinition(specificationDefinition);
            }
            return fieldLink;
        }

        /// <summary>
        /// Builds a definition whose DataType is the element name, with one component link per
        /// child. For example, children of PID.3 become PID.3.1, PID.3.2 and so on.
        /// </summary>
        private BaseFieldDefinition GetFieldDefinition(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition, string segmentName, int indexField)
        {
            // if the element is a reference to a global template, 
            // and the reference name is the same as the global template's,
            // then use the matching global template to return the definition
            if (IsReference && msgStruct.GlobalTemplates.ContainsKey(this.ReferencePath))
            {
                STCMsgStruct globalTemplate = msgStruct.GlobalTemplates[this.ReferencePath];
                if (globalTemplate.RootStruct != null && globalTemplate.RootStruct.Name == Name)
                {
                    return globalTemplate.RootStruct.GetFieldDefinition(globalTemplate, specificationDefinition, segmentName, indexField);
                }
            }

            BaseFieldDefinition fieldDefinition = new BaseFieldDefinition();
            fieldDefinition.DataType = Name;

            if (ContainsChild)
            {
                for (int i = 0; i < Children.Count; i++)
                {
                    fieldDefinition.FieldReferences.Add(this.Children[i].GetComponentLink(msgStruct, specificationDefinition, segmentName, indexField, i));
                }
            }

            return fieldDefinition;
        }

        /// <summary>
        /// Mirrors GetFieldLink one level down, using the zero-based component index shifted by one
        /// for the key.
        /// </summary>
        private BaseFieldLink GetComponentLink(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition, string segmentName, int indexField, int indexComponent)
        {
            BaseFieldLink fieldLink = new BaseFieldLink();
            // For example, segment PID, field 5 and component index 0 give "PID.5.1".
            string fieldRef = $"{segmentName}.{indexField}.{indexComponent + 1}";
            fieldLink.Name = GetComponentName(Name, segmentName, indexField, indexComponent);
            fieldLink.Min = MinOccurs;
            fieldLink.Max = BaseMax;
            fieldLink.Usage = fieldLink.Min == "1" ? BaseUsageType.Required : BaseUsageType.Optional;

            if (ContainsSetDefinition)
            {
                MsgStructDefinitionElement component = Children[0];
                fieldLink.DataType = component.Name;
                if (!specificationDefinition.ContainsField(component.Name))
                {
                    specificationDefinition.AddField(component.GetFieldDefinition(msgStruct, specificationDefinition, segmentName, indexField));
                }
            }
            else if (ContainsChild)
            {
                // Reuses GetFieldDefinition, so this component's own children are linked by
                // GetComponentLink with the same field index.
                BaseFieldDefinition fieldDefinition = this.GetFieldDefinition(msgStruct, specificationDefinition, segmentName, indexField);

                // Since a field in the C# SDK represents both a field and a field group, the local
                // field definition is needed since field groups are not actually defined within the
                // e*Gate template.
                fieldDefinition.DataType = fieldRef;
                fieldDefinition.Name = fieldRef;
                fieldLink.DataType = fieldRef;
                if (!specificationDefinition.ContainsField(fieldDefinition.DataType))
                {
                    specificationDefinition.AddField(fieldDefinition);
                }
            }
            else
            {
                fieldLink.DataType = GetSTFieldDefinition(specificationDefinition);
            }
            return fieldLink;
        }

        private BaseFieldDefinition GetComponentDefinition(STCMsgStruct msgStruct, BaseSpecificationDefinition specificationDefinition, string segmentName, int indexField, int indexComponent)
        {
            // if the element is a reference to a global template, 
            // and the reference name is the same as the global template's,
            // then use the matching global template to return the definition
            if (IsReference && msgStruct.GlobalTemplates.ContainsKey(this.ReferencePath))
            {
                STCMsgStruct globalTemplate = msgStruct.GlobalTemplates[this.ReferencePath];
                if (globalTemplate.RootStruct != null && globalTemplate.RootStruct.Name == Name)
                {
                    return globalTemplate.RootStruct.GetComponentDefinition(globalTemplate, specificationDefinition, segmentName, indexField, indexComponent);
                }
            }

            BaseFieldDefinition fieldDefinition = new BaseFieldDefinition();
            fieldDefinition.DataType = Name;

            if (ContainsChild)
            {
                for (int i = 0; i < Children.Count; i++)
                {
                    MsgStructDefinitionElement subComponent = Children[i];
                    BaseFieldLink fieldLink = new BaseFieldLink();
                    fieldLink.Name = GetSubComponentName(subComponent.Name, segmentName, indexField, indexComponent, i);
                    fieldLink.Min = subComponent.MinOccurs;
                    fieldLink.Max = subComponent.BaseMax;
                    fieldLink.Usage = fieldLink.Min == "1" ? BaseUsageType.Required : BaseUsageType.Optional;
                    fieldLink.DataType = GetSTFieldDefinition(specificationDefinition);
                    fieldDefinition.FieldReferences.Add(fieldLink);
                }
            }
            return fieldDefinition;
        }

        /// <summary>
        /// Adds the ST string definition only once per specification and returns its key, so every
        /// leaf element points to that single definition.
        /// </summary>
        private string GetSTFieldDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            string stDataType = "ST";
            if (!specificationDefinition.ContainsField(stDataType))
            {
                BaseFieldDefinition fieldDefinition = new BaseFieldDefinition();
                fieldDefinition.DataType = "ST";
                fieldDefinition.Name = "String";
                fieldDefinition.BasicType = BaseBasicDataType.String;
                specificationDefinition.AddField(fieldDefinition);
            }
            return stDataType;
        }


        /// <summary>
        /// Example: for segment PID at index 3, "PID-3_Patient_Name" loses "PID-3", is trimmed of
        /// leading '_' and becomes "Patient Name" before camel-case formatting. For MSH at index 3,
        /// the second pass removes "MSH-2".
        /// </summary>
        private string GetFieldName(string elementName, string segmentName, int indexField)
        {
            string codeToRemove = $"{segmentName}-{indexField}";
            elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");

            // in MSH type segments, the generated names require a minus one on the
            // index variable to match their syntax - this applies to fields and
            // components
            if (segmentName == "MSH")
            {
                codeToRemove = $"{segmentName}-{indexField - 1}";
                elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");
            }
            return StringUtil.FormatToCamelCase(elementName);
        }

        /// <summary>
        /// Same stripping as GetFieldName with the component number appended. For example, PID,
        /// field 5 and component index 0 remove "PID-5-1".
        /// </summary>
        private string GetComponentName(string elementName, string segmentName, int indexField, int indexComponent)
        {
            string codeToRemove = $"{segmentName}-{indexField}-{indexComponent + 1}";
            elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");

            // in MSH type segments, the generated names require a minus one on the
            // index variable to match their syntax - this applies to fields and
            // components
            if (segmentName == "MSH")
            {
                codeToRemove = $"{segmentName}-{indexField - 1}-{indexComponent + 1}";
                elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");
            }
            return StringUtil.FormatToCamelCase(elementName);
        }

        private string GetSubComponentName(string elementName, string segmentName, int indexField, int indexComponent, int indexSubComponent)
        {
            string codeToRemove = $"{segmentName}-{indexField}-{indexComponent + 1}-{indexSubComponent + 1}";
            elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");

            // in MSH type segments, the generated names require a minus one on the
            // index variable to match their syntax - this applies to fields and
            // components
            if (segmentName == "MSH")
            {
                codeToRemove = $"{segmentName}-{indexField - 1}-{indexComponent + 1}-{indexSubComponent + 1}";
                elementName = elementName.Replace(codeToRemove, string.Empty).Trim('-', '_', ' ').Replace("_", " ");
            }
            return StringUtil.FormatToCamelCase(elementName);
        }
        #endregion
    }
}

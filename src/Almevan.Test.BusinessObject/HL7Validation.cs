/*
 * Describes one condition applied to an HL7 message: a segment and position (field, repetition,
 * component, subcomponent), a comparison and a right-hand value. It also carries a logical
 * operator and parenthesis strings, so several conditions can be combined. Instances are copied
 * for each run through CreateInstantiatedValidation. Only RightCriteria is rewritten by
 * InstantiateContent and searched by GetMatchesArgs. XML loading goes through
 * ScenarioSuiteReaderUtil and CopyProperties. Saving writes the position numbers only when they
 * are positive.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class HL7Validation : Validation
    {
        public const String XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const String XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const String XML_ATTRIBUTE_SEGMENT = "Segment";
        public const String XML_ATTRIBUTE_FIELD = "Field";
        public const String XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const String XML_ATTRIBUTE_COMPONENT = "Component";
        public const String XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const String XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const String XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const String XML_ATTRIBUTE_RIGHT_CRITERIA = "RightCriteria";
        public const String XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";
        public const String XML_ATTRIBUTE_DESCRIPTION = "Description";


        public HL7Validation()
        {

        }

        public HL7Validation(HL7Validation copy)
        {
            CopyProperties(copy);
        }

        public override ValidationType Type => ValidationType.HL7;

        /// <summary>
        /// Joins this condition to the neighbouring ones in the validation list, together with
        /// OpeningParentheses and ClosingParentheses.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        public String OpeningParentheses { get; set; }

        public String Segment { get; set; }

        /// <summary>
        /// Positions are saved only when greater than zero, so 0 means not specified. For example,
        /// Field 3 with Component 0 writes Field="3" and no Component attribute.
        /// </summary>
        public Int32 Field { get; set; }

        public Int32 FieldRepetition { get; set; }

        public Int32 Component { get; set; }

        public Int32 SubComponent { get; set; }

        public FilterIsType IsType { get; set; }

        public FilterOperationType OperationType { get; set; }

        public String RightCriteria { get; set; }

        public String ClosingParentheses { get; set; }

        public String Description { get; set; }


        /// <summary>
        /// Only RightCriteria passes through the function; Segment, the positions and the
        /// parentheses are taken as they are.
        /// </summary>
        public override void InstantiateContent(Func<String, String> instantiateContentFunc)
        {
            RightCriteria = instantiateContentFunc(RightCriteria);
        }

        /// <summary>
        /// Returns a full copy; the `as` cast gives null if T is not a type that HL7Validation can
        /// be assigned to. InstantiateContent is not called here, so the copy keeps the raw
        /// RightCriteria.
        /// </summary>
        public override T CreateInstantiatedValidation<T>()
        {
            return new HL7Validation(this) as T;
        }

        /// <summary>
        /// Searches only RightCriteria and does not add the base class's matches: plain mode uses a
        /// case-sensitive Contains, and regex mode keeps the MatchCollection.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(String pattern, Boolean useRegex)
        {
            List<ObjectPropertyMatchPatternArgs> objectPropertyMatchPatternArgs = new List<ObjectPropertyMatchPatternArgs>();

            // RightCriteria
            if (String.IsNullOrEmpty(RightCriteria) == false)
            {
                if (useRegex)
                {
                    var matchCollection = Regex.Matches(RightCriteria, pattern);
                    if (matchCollection.Count > 0)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_RIGHT_CRITERIA, matchCollection));
                    }
                }
                else
                {
                    if (RightCriteria.Contains(pattern) == true)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_RIGHT_CRITERIA));
                    }
                }
            }

            return objectPropertyMatchPatternArgs;
        }

        public override Validation Copy()
        {
            return new HL7Validation(this);
        }

        public override void ReadXml(XmlReader reader)
        {
            HL7Validation hl7Validation = ScenarioSuiteReaderUtil.ReadValidation<HL7Validation>(reader);
            // The parsed instance is copied onto this object, since XmlReader-based
            // deserialization fills an existing instance.
            CopyProperties(hl7Validation);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The base attributes are written before this class's attributes, and child elements
            // only after all of them, as XmlWriter requires.
            WriteXmlAttribute(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPENING_PARENTHESES, OpeningParentheses);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment);
            // Zero and negative values are both left out. Reading back such a file is expected to
            // give 0 again, so the value is treated as unset.
            if (Field > 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            }
            if (FieldRepetition > 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_REPETITION, FieldRepetition.ToString());
            }
            if (Component > 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            }
            if (SubComponent > 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_TYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_RIGHT_CRITERIA, RightCriteria);
            writer.WriteAttributeString(XML_ATTRIBUTE_CLOSING_PARENTHESES, ClosingParentheses);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);

            WriteXmlElement(writer);
        }

        private void CopyProperties(HL7Validation copy)
        {
            // The base properties are copied first; the null check below guards only the
            // HL7-specific fields.
            base.CopyProperties(copy);

            if (copy != null)
            {
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                Segment = copy.Segment;
                Field = copy.Field;
                FieldRepetition = copy.FieldRepetition;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                RightCriteria = copy.RightCriteria;
                ClosingParentheses = copy.ClosingParentheses;
                Description = copy.Description;
            }
        }
    }
}

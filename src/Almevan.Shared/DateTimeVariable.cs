using System;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represents a variable representing a date or time.
    /// </summary>
    public class DateTimeVariable : Variable, ISequenceVariable, IListVariable
    {
        #region Constant Fields

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_ALLOW_NULL"/> constant used to bind the <see cref="AllowNull"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_IS_SEQUENCE"/> constant used to bind the <see cref="IsSequence"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING"/> constant used to bind the <see cref="IsSequenceRecycling"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE"/> constant used to bind the <see cref="IncrementSequenceValue"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE = "IncrementSequenceValue";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER"/> constant used to bind the <see cref="IncrementSequenceDateModifier"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER = "IncrementSequenceDateModifier";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_LIMITATION_MIN"/> constant used to bind the <see cref="LimitationMin"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_LIMITATION_MAX"/> constant used to bind the <see cref="LimitationMax"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_DATE_MODIFIER"/> constant used to bind the <see cref="DateModifier"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_DATE_MODIFIER = "DateModifier";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_DATE_REFERENCE_BASE"/> constant used to bind the <see cref="DateReferenceBase"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_DATE_REFERENCE_BASE = "DateReferenceBase";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_REFERENCE"/> constant used to bind the <see cref="Reference"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_REFERENCE = "Reference";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_REFERENCE_VARIABLE"/> constant used to bind the <see cref="ReferenceVariable"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_REFERENCE_VARIABLE = "ReferenceVariable";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_DATE_INPUT_FORMAT"/> constant used to bind the <see cref="DateInputFormat"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_DATE_INPUT_FORMAT = "DateInputFormat";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_DATE_OUTPUT_FORMAT"/> constant used to bind the <see cref="DateOutputFormat"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_DATE_OUTPUT_FORMAT = "DateOutputFormat";

        /// <summary>
        /// Defines the <see cref="XML_ELEMENT_SEQUENCE_VALUE"/> constant used to bind the <see cref="SequenceValue"/> property.
        /// </summary>
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        #endregion
        #region CTORs

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeVariable"/> class.
        /// </summary>
        public DateTimeVariable()
        {
            LimitationMin = DefaultLimitationMin;
            LimitationMax = DefaultLimitationMax;
            DateModifier = DateGeneratorInterval.Year;
            IncrementSequenceValue = 1;
            IncrementSequenceDateModifier = DateGeneratorInterval.Year;
        }

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        /// <param name="copy">Variable to copy.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        public DateTimeVariable(DateTimeVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion
        #region Prop

        /// <summary>
        /// Gets the variable type.
        /// </summary>
        public override VariableType Type { get { return VariableType.DateTime; } }

        /// <summary>
        /// Indicators if the variable can return a null value.
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// Indicates if the variable value is a sequence value.
        /// </summary>
        public bool IsSequence { get; set; }

        /// <summary>
        /// Indicates if the sequence value should be recycled.
        /// </summary>
        public bool IsSequenceRecycling { get; set; }

        /// <summary>
        /// Indicates the increment value for sequence variable.
        /// </summary>
        public double IncrementSequenceValue { get; set; }

        /// <summary>
        /// Gets or sets the date/time modifier used when IsSequence is true.
        /// </summary>
        public DateGeneratorInterval IncrementSequenceDateModifier { get; set; }

        /// <summary>
        /// Minimum date/time limitation.
        /// </summary>
        public double LimitationMin { get; set; }

        /// <summary>
        /// Maximum date/time limitation.
        /// </summary>
        public double LimitationMax { get; set; }

        /// <summary>
        /// Date/time modifier.
        /// </summary>
        public DateGeneratorInterval DateModifier { get; set; }

        /// <summary>
        /// Date/time reference base.
        /// </summary>
        public DateGeneratorReferenceBase DateReferenceBase { get; set; }

        /// <summary>
        /// Reference date used when the DateGeneratorReferenceBase is set to "Specified value".
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Reference date variable used when the DateGeneratorReferenceBase is set to "Specified value".
        /// </summary>
        public string ReferenceVariable { get; set; }

        /// <summary>
        /// Date input format used to parse the date value with the actual value of the variable.
        /// </summary>
        public string DateInputFormat { get; set; }

        /// <summary>
        /// Date output format used to output the date value.
        /// </summary>
        public string DateOutputFormat { get; set; }

        /// <summary>
        /// Instantiated object at the time the sequence is saved.
        /// </summary>
        public object SequenceValue { get; set; }

        /// <summary>
        /// Gets or sets the list result.
        /// </summary>
        public DateTimeVariableListResult ListResult { get; set; }

        /// <summary>
        /// Indicates if the ListResult property contains a list.
        /// </summary>
        public bool ContainsListResult { get { return ListResult != null; } }

        /// <summary>
        /// Gets the default limitation minimum value.
        /// </summary>
        public override int DefaultLimitationMin { get { return 1; } }

        /// <summary>
        /// Gets the default limitation maximum value.
        /// </summary>
        public override int DefaultLimitationMax { get { return 10; } }

        #endregion
        #region Meths [IListVariable]

        /// <summary>
        /// Gets the list result (if any).
        /// </summary>
        /// <returns>List result.</returns>
        public IVariableListResult GetListResult()
        {
            return ListResult;
        }

        #endregion
        #region Meths [Variable]

        /// <summary>
        /// Gets the list of generator names referenced by the variable.
        /// </summary>
        /// <returns>List of generator names.</returns>
        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> generatorNames = base.GetReferencedGeneratorNames();

            if (!string.IsNullOrEmpty(ReferenceVariable))
            {
                generatorNames.Add(ReferenceVariable);
            }

            if (!string.IsNullOrEmpty(DateInputFormat))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(DateInputFormat));
            }

            if (!string.IsNullOrEmpty(DateOutputFormat))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(DateOutputFormat));
            }

            return generatorNames;
        }


        /// <summary>
        /// Produces a new instatiated object.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            ListResult = null;

            if (!string.IsNullOrEmpty(ReferenceVariable))
            {
                Reference = generatorContext.GetGeneratorValue(ReferenceVariable, true);
            }

            string dateInputFormat = (!string.IsNullOrEmpty(DateInputFormat) && generatorContext != null)
                ? generatorContext.ReplaceGeneratorNames(DateInputFormat)
                : DateInputFormat;

            string dateOutputFormat = (!string.IsNullOrEmpty(DateOutputFormat) && generatorContext != null)
                ? generatorContext.ReplaceGeneratorNames(DateOutputFormat)
                : DateOutputFormat;

            if (IsSequence || !this.AllowNull || !RandomUtil.ValidPossibility(10))
            {
                if (this.DateReferenceBase == DateGeneratorReferenceBase.ActualValue && !string.IsNullOrEmpty(this.Reference))
                {
                    dateInputFormat = DateUtil.TryGetFormat(Reference);
                }

                dateOutputFormat = GetDateOutputFormatOrDefault(dateOutputFormat);
                DateTimeOffset referenceDate = GetReferenceDate(dateInputFormat, dateOutputFormat);

                if (IsSequence)
                {
                    object existingSequenceValue = variableContext.GetExistingSequenceValue(Id);

                    // For sequence variable
                    SequenceValue = SequenceUtil.GetDateTimeOffset(
                        existingSequenceValue, referenceDate, dateOutputFormat,
                        (long)LimitationMin, (long)LimitationMax, DateModifier,
                        (long)IncrementSequenceValue, IncrementSequenceDateModifier);

                    InstantiatedObject = SequenceValue;
                }
                else
                {
                    // For non-sequence variable
                    InstantiatedObject = RandomUtil.GetDateTimeOffset(referenceDate, (int)LimitationMin, (int)LimitationMax, DateModifier);
                }

                // Formatting the DateTimeOffset
                if (!string.IsNullOrEmpty(dateOutputFormat) && InstantiatedObject is DateTimeOffset)
                {
                    InstantiatedObject = ((DateTimeOffset)InstantiatedObject).ToString(dateOutputFormat);
                }
            }

            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Lists all possible values without instantiated the variable.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            if (!ContainsListResult)
            {
                ListResult = null;

                if (IsSequence)
                {
                    if (!string.IsNullOrEmpty(ReferenceVariable))
                    {
                        Reference = generatorContext.GetGeneratorValue(ReferenceVariable, true);
                    }

                    string dateInputFormat = (!string.IsNullOrEmpty(DateInputFormat) && generatorContext != null)
                        ? generatorContext.ReplaceGeneratorNames(DateInputFormat)
                        : DateInputFormat;

                    string dateOutputFormat = (!string.IsNullOrEmpty(DateOutputFormat) && generatorContext != null)
                        ? generatorContext.ReplaceGeneratorNames(DateOutputFormat)
                        : DateOutputFormat;

                    dateOutputFormat = GetDateOutputFormatOrDefault(dateOutputFormat);
                    DateTimeOffset referenceDate = GetReferenceDate(dateInputFormat, dateOutputFormat);

                    // For sequence variable
                    ListResult = SequenceUtil.GetDateTimeList(referenceDate.DateTime, dateOutputFormat, (long)LimitationMin, (long)LimitationMax, DateModifier, (long)IncrementSequenceValue, IncrementSequenceDateModifier);
                }
            }
        }

        /// <summary>
        /// Writes a variable to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <remarks>The attribute type is already written.</remarks>        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, IsSequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, IsSequenceRecycling.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE, IncrementSequenceValue.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER, IncrementSequenceDateModifier.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_DATE_MODIFIER, DateModifier.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_DATE_REFERENCE_BASE, DateReferenceBase.ToString());

            if (!string.IsNullOrEmpty(Reference))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE, Reference);
            }

            if (!string.IsNullOrEmpty(ReferenceVariable))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE_VARIABLE, ReferenceVariable);
            }

            if (!string.IsNullOrEmpty(DateInputFormat))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DATE_INPUT_FORMAT, DateInputFormat);
            }

            if (DateOutputFormat != null)
            {
                // Not verifying if the value is null or empty -> it could be empty string
                writer.WriteAttributeString(XML_ATTRIBUTE_DATE_OUTPUT_FORMAT, DateOutputFormat);
            }

            if (SequenceValue != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
                WriteObject(writer, SequenceValue.GetType(), SequenceValue);
                writer.WriteEndElement();
            }
        }

        #endregion
        #region Meths [Protected]

        /// <summary>
        /// Copy given source instance properties values to current instance.
        /// </summary>
        /// <param name="variable">Source instance.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);

            DateTimeVariable src = variable as DateTimeVariable;

            if (src != null)
            {
                this.AllowNull = src.AllowNull;
                this.IsSequence = src.IsSequence;
                this.IsSequenceRecycling = src.IsSequenceRecycling;
                this.IncrementSequenceValue = src.IncrementSequenceValue;
                this.IncrementSequenceDateModifier = src.IncrementSequenceDateModifier;
                this.LimitationMin = src.LimitationMin;
                this.LimitationMax = src.LimitationMax;
                this.DateModifier = src.DateModifier;
                this.DateReferenceBase = src.DateReferenceBase;
                this.Reference = src.Reference;
                this.ReferenceVariable = src.ReferenceVariable;
                this.DateInputFormat = src.DateInputFormat;
                this.DateOutputFormat = src.DateOutputFormat;
                this.SequenceValue = src.SequenceValue;
                this.ListResult = src.ListResult;
                this.InstantiatedObject = src.InstantiatedObject;
            }
        }

        private string GetDateOutputFormatOrDefault(string dateOutputFormat)
        {
            if (string.IsNullOrEmpty(dateOutputFormat) && !string.IsNullOrEmpty(Reference))
            {
                // The desired output format is not define in the variable, try to use Reference
                dateOutputFormat = DateUtil.TryGetFormat(Reference);
            }

            // If no output format can be found, define a default format
            return string.IsNullOrEmpty(dateOutputFormat) ? "yyyyMMddHHmmss" : dateOutputFormat;
        }

        private DateTimeOffset GetReferenceDate(string dateInputFormat, string dateOutputFormat)
        {
            DateTimeOffset referenceDate;

            if (this.DateReferenceBase == DateGeneratorReferenceBase.Now)
            {
                // Use Now as reference date
                referenceDate = DateTimeOffset.Now;
            }
            else
            {
                // This is the default behavior when the DateGeneratorReferenceBase is set to "ActualValue"
                // DateGeneratorReferenceBase.ActualValue or when another .net DateTimeGenerator is the reference
                if (string.IsNullOrEmpty(dateInputFormat) || !DateUtil.TryParse(Reference, dateInputFormat, out referenceDate))
                {
                    DateUtil.TryParse(Reference, dateOutputFormat, out referenceDate);
                }

                if (referenceDate == DateTimeOffset.MinValue)
                {
                    // Set to Now if the parsing to the InputFormat or OutputFormat was unsucessful
                    referenceDate = DateTimeOffset.Now;
                }
            }

            return referenceDate;
        }

        #endregion
    }
}

/*
 * Produces numbers for generated data. A value is either random between LimitationMin and
 * LimitationMax, or a sequence step computed from the value the variable context holds for this
 * variable's Id. DecimalScale 0 selects whole numbers as long; any other scale selects doubles and
 * passes the scale along. For sequences, the variable can also list its possible values, caching
 * the list in ListResult until the next Instantiate clears it. Settings are written as XML
 * attributes, and the last sequence value is written as a child element.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class NumericVariable : Variable, ISequenceVariable, IListVariable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
        public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
        public const string XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE = "IncrementSequenceValue";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        public const string XML_ATTRIBUTE_DECIMAL_SCALE = "DecimalScale";

        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        #endregion


        #region PROPERTIES

        public NumericVariable()
        {
            this.LimitationMin = this.DefaultLimitationMin;
            this.LimitationMax = this.DefaultLimitationMax;
            // Sequences step by 1 unless set otherwise, and the bounds start at 1 and 10 from the
            // overridden defaults.
            IncrementSequenceValue = 1d;
        }
        public NumericVariable(NumericVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        public override VariableType Type { get { return VariableType.Numeric; } }

        public bool AllowNull { get; set; }
        public bool IsSequence { get; set; }
        public bool IsSequenceRecycling { get; set; }
        public double IncrementSequenceValue { get; set; }
        public double LimitationMin { get; set; }
        public double LimitationMax { get; set; }
        public int DecimalScale { get; set; }
        public object SequenceValue { get; set; }

        public NumericVariableListResult ListResult { get; set; }
        public bool ContainsListResult { get { return ListResult != null; } }

        public override int DefaultLimitationMin { get { return 1; } }
        public override int DefaultLimitationMax { get { return 10; } }

        #endregion


        #region METHODS

        public IVariableListResult GetListResult()
        {
            return ListResult;
        }

        public override List<string> GetReferencedGeneratorNames()
        {
            return base.GetReferencedGeneratorNames();
        }

        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            // Clearing ListResult here makes the next ListPossibleValues call build a fresh list.
            ListResult = null;
            // A sequence always yields a value, whatever AllowNull says. Otherwise a null comes
            // only when AllowNull is set and RandomUtil.ValidPossibility(10) returns true.
            if (IsSequence || !AllowNull || !Almevan.Shared.Util.RandomUtil.ValidPossibility(10))
            {
                if (IsSequence)
                {
                    // The value the context holds for this Id is handed to SequenceUtil together
                    // with the bounds and the step.
                    var sequenceValue = variableContext.GetExistingSequenceValue(Id);
                    // In the whole-number path, min, max and step are truncated to long, e.g. a
                    // step of 2.5 becomes 2 and a step of 0.5 becomes 0.
                    if (DecimalScale == 0) { SequenceValue = SequenceUtil.GetLong(sequenceValue, (long)LimitationMin, (long)LimitationMax, (long)IncrementSequenceValue); }
                    else { SequenceValue = SequenceUtil.GetDouble(sequenceValue, LimitationMin, LimitationMax, IncrementSequenceValue, DecimalScale); }
                    // SequenceValue keeps the result, so it is written to XML and copied along
                    // with the variable.
                    InstantiatedObject = SequenceValue;
                }
                else if (DecimalScale == 0) { InstantiatedObject = RandomUtil.GetLong((long)LimitationMin, (long)LimitationMax); }
                else { InstantiatedObject = RandomUtil.GetDouble(LimitationMin, LimitationMax, DecimalScale); }
            }
            variableContext.AddVariable(this);
        }

        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            // The list is built once and reused; only a null ListResult triggers a rebuild.
            if (!ContainsListResult)
            {
                ListResult = null;
                // Non-sequence variables leave ListResult null, so GetListResult returns null for
                // them.
                if (IsSequence)
                {
                    if (DecimalScale == 0) { ListResult = SequenceUtil.GetLongList((long)LimitationMin, (long)LimitationMax, (long)IncrementSequenceValue); }
                    else { ListResult = SequenceUtil.GetDoubleList(LimitationMin, LimitationMax, IncrementSequenceValue, DecimalScale); }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, IsSequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, IsSequenceRecycling.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE, IncrementSequenceValue.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_DECIMAL_SCALE, DecimalScale.ToString());
            // Written as a child element after every attribute, because XmlWriter accepts no
            // further attributes once element content has started. WriteObject receives the
            // value's runtime type.
            if (SequenceValue != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
                WriteObject(writer, SequenceValue.GetType(), SequenceValue);
                writer.WriteEndElement();
            }
        }
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            var copyVariable = variable as NumericVariable;
            if (copyVariable != null)
            {
                AllowNull = copyVariable.AllowNull;
                IsSequence = copyVariable.IsSequence;
                IsSequenceRecycling = copyVariable.IsSequenceRecycling;
                IncrementSequenceValue = copyVariable.IncrementSequenceValue;
                LimitationMin = copyVariable.LimitationMin;
                LimitationMax = copyVariable.LimitationMax;
                DecimalScale = copyVariable.DecimalScale;
                SequenceValue = copyVariable.SequenceValue;
                // ListResult and SequenceValue are taken from the source, so the copy starts with
                // its cached list and last sequence value.
                ListResult = copyVariable.ListResult;
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        #endregion
    }

}

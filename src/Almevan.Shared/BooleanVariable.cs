/*
 * Holds the settings of a variable that yields a boolean on each instantiation: a random true or
 * false, sometimes null, or a value taken from a sequence. Instantiate clears the previous result,
 * picks the value into InstantiatedObject and then registers the variable with the
 * VariableContext. ListPossibleValues builds a BooleanVariableListResult for sequence variables,
 * and WriteXml persists the flags and any last sequence value. BooleanVariableListResult stores
 * bools in a list that is created on first use and renders them as strings for display.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Shared
{
	public class BooleanVariable : Variable, ISequenceVariable, IListVariable
	{
		#region Serialized Fields
		public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
		public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";
		public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
		public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";
		#endregion

		#region Constructors
		public BooleanVariable() { }

		/// <summary>
		/// Runs the parameterless constructor and then CopyProperties, so the copy shares the
		/// source's ListResult and InstantiatedObject references rather than building new ones.
		/// </summary>
		public BooleanVariable(BooleanVariable copy, ObjectIdCreationType createId)
			: this() { CopyProperties(copy, createId); }
		#endregion

		#region Properties
		public override VariableType Type { get { return VariableType.Boolean; } }
		public bool AllowNull { get; set; }
		public bool IsSequence { get; set; }
		public bool IsSequenceRecycling { get; set; }
		public object SequenceValue { get; set; }

		public BooleanVariableListResult ListResult { get; set; }

		public bool ContainsListResult { get { return ListResult != null; } }
		public IVariableListResult GetListResult() { return ListResult; }
		#endregion

		#region Methods
		public override List<string> GetReferencedGeneratorNames() {
			return base.GetReferencedGeneratorNames();
		}

		public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext) {
			// Both results are reset first so that a null outcome, where neither branch below
			// assigns a value, does not leave the previous run's value in place.
			InstantiatedObject = null;
			ListResult = null;
			// The value stays null only when the variable is not a sequence, AllowNull is true and
			// RandomUtil.ValidPossibility(10) returns true; sequence variables and variables with
			// AllowNull false always get a value.
			if (IsSequence || !AllowNull || !RandomUtil.ValidPossibility(10)) {
				if (IsSequence) {
					// The next value is derived from the sequence value already stored for this Id
					// in the variable context, and it is also kept in SequenceValue so WriteXml
					// can save it.
					SequenceValue = SequenceUtil.GetBoolean(variableContext.GetExistingSequenceValue(Id));
					InstantiatedObject = SequenceValue;
				} else {
					InstantiatedObject = RandomUtil.GetBoolean();
				}
			}
			// The variable is registered even when InstantiatedObject is null.
			variableContext.AddVariable(this);
		}

		public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext) {
			// An existing list is kept as it is; non-sequence variables end with ListResult null,
			// so GetListResult returns null for them.
			if (!ContainsListResult) {
				ListResult = null;
				if (IsSequence) {
					ListResult = SequenceUtil.GetBooleanList();
				}
			}
		}

		public override void WriteXml(XmlWriter writer) {
			base.WriteXml(writer);
			writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, IsSequence.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, IsSequenceRecycling.ToString());

			// The SequenceValue element is written only after a sequence instantiation or a copy
			// has set a value.
			if (SequenceValue != null) {
				writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
				WriteObject(writer, SequenceValue.GetType(), SequenceValue);
				writer.WriteEndElement();
			}
		}

		protected override void CopyProperties(Variable variable, ObjectIdCreationType createId) {
			base.CopyProperties(variable, createId);
			var booleanVariable = variable as BooleanVariable;
			// If the source is some other Variable subtype, only the base properties are copied
			// and the boolean settings keep their current values.
			if (booleanVariable != null) {
				AllowNull = booleanVariable.AllowNull;
				IsSequence = booleanVariable.IsSequence;
				IsSequenceRecycling = booleanVariable.IsSequenceRecycling;
				SequenceValue = booleanVariable.SequenceValue;
				ListResult = booleanVariable.ListResult;
				InstantiatedObject = booleanVariable.InstantiatedObject;
			}
		}
		#endregion
	}

	#region Variable List Results
	public class BooleanVariableListResult : IVariableListResult
	{
		#region Properties
		private List<bool> _entries;
		public List<bool> Entries { get { if (_entries == null) { _entries = new List<bool>(); } return _entries; } set { _entries = value; } }
		/// <summary>
		/// Checks the backing field first so that reading ContainsEntry does not allocate the list.
		/// </summary>
		public bool ContainsEntry { get { return _entries != null && Entries.Count > 0; } }
		public int Count { get { if (!ContainsEntry) { return 0; } return Entries.Count; } }
		#endregion

		#region Methods
		public void AddEntry(bool entry) {
			Entries.Add(entry);
		}

		public string GetEntryValue(int index) {
			// An index at or beyond Count, or any index on an empty list, returns an empty string
			// instead of throwing.
			if (ContainsEntry && Count > index) {
				return Entries[index].ToString();
			}
			return string.Empty;
		}

		public override string ToString() {
			if (ContainsEntry) {
				return string.Join(",", Entries.Select(p => p.ToString()).ToArray());
			}
			return string.Empty;
		}
		#endregion
	}
	#endregion
}

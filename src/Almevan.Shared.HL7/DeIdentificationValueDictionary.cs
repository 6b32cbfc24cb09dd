/*
 * Stores generated replacement values per variable name and hands them back in order. Values holds
 * each variable's list of replacements, and VariableUsages is a per-variable cursor into that
 * list. For ID variables, Correspondances maps each original value to the list index of its
 * replacement, so the same original always retrieves the same replacement. AddValue appends a
 * value and advances the cursor. ContainsValue tests availability, RetrieveValue returns a value
 * and advances the cursor, and ResetVariableUsage rewinds every cursor to zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
	public class DeIdentificationValueDictionary
	{
		/// <summary>
		/// Dictionary<VariableName, Dictionary<OriginalValue, Index>>
		/// Used when Idenfication is set to true for a specific variable
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> _correspondances;
		public Dictionary<string, Dictionary<string, int>> Correspondances
		{
			get
			{
				if (_correspondances == null)
				{
					_correspondances = new Dictionary<string, Dictionary<string, int>>();
				}
				return _correspondances;
			}
			set
			{
				_correspondances = value;
			}
		}

		/// <summary>
		/// Dictionary<VariableName, DeIdentified Value>
		/// Used when an appropriate de-identified value is required
		/// When used, the index is incremented by 1
		/// </summary>
		private Dictionary<string, List<object>> _values;
		public Dictionary<string, List<object>> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, List<object>>();
				}
				return _values;
			}
			set
			{
				_values = value;
			}
		}

		private Dictionary<string, int> _variableUsages;
		private Dictionary<string, int> VariableUsages
		{
			get
			{
				if (_variableUsages == null)
				{
					_variableUsages = new Dictionary<string, int>();
				}
				return _variableUsages;
			}
		}

		/// <summary>
		/// The cursors are rebuilt from the keys of Values, all set to 0. For example, Values
		/// {A:[x,y], B:[z]} gives cursors {A:0, B:0}.
		/// </summary>
		public void ResetVariableUsage()
		{
			_variableUsages = Values.ToDictionary(p => p.Key, p => 0);
		}

		public bool ContainsValue(string variableName, bool isId, string originalValue)
		{
			// A deserialized dictionary has no cursors. This lazy reset lets it be read from the
			// start, but only when ContainsValue runs before RetrieveValue. RetrieveValue does not
			// reset, and finds no cursor on a fresh dictionary.
			if (_variableUsages == null)
			{
				ResetVariableUsage();
			}

			if (Values.ContainsKey(variableName) && VariableUsages.ContainsKey(variableName))
			{
				if (isId)
				{
					if (Correspondances.ContainsKey(variableName) 
						&& Correspondances[variableName].ContainsKey(originalValue) 
						&& Correspondances[variableName][originalValue] >= 0
						&& Values[variableName].Count > Correspondances[variableName][originalValue])
					{
						return true;
					}

					return false;
				}
				else if (VariableUsages[variableName] >= 0 && Values[variableName].Count > VariableUsages[variableName])
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns string.Empty when no value qualifies. The ID path takes its index from
		/// Correspondances, yet it still advances the cursor.
		/// </summary>
		public object RetrieveValue(string variableName, bool isId, string originalValue)
		{
			object ret = string.Empty;
			if (Values.ContainsKey(variableName) && VariableUsages.ContainsKey(variableName))
			{
				if (isId)
				{
					if (Correspondances.ContainsKey(variableName) && Correspondances[variableName].ContainsKey(originalValue)
						&& Correspondances[variableName][originalValue] >= 0
						&& Values[variableName].Count > Correspondances[variableName][originalValue])
					{
						ret = Values[variableName][Correspondances[variableName][originalValue]];
						VariableUsages[variableName]++;
					}
				}
				else
				{
					if (VariableUsages[variableName] >= 0 && Values[variableName].Count > VariableUsages[variableName])
					{
						ret = Values[variableName][VariableUsages[variableName]];
						VariableUsages[variableName]++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// On the first sight of a variable, the list and a zero cursor are created. A
		/// Correspondances entry is created only when isId is true on that first add. A later ID
		/// add for a variable first added with isId false finds no Correspondances entry, and the
		/// indexer throws KeyNotFoundException.
		/// </summary>
		public void AddValue(string variableName, object newValue, bool isId, string originalValue)
		{
			if (!Values.ContainsKey(variableName))
			{
				Values.Add(variableName, new List<object>());
				VariableUsages.Add(variableName, 0);
				if (isId)
				{
					Correspondances.Add(variableName, new Dictionary<string, int>());
				}
			}

			Values[variableName].Add(newValue);
			// The cursor follows the count, so after AddValue of "A" and "B" the cursor is 2 with
			// 2 values. Non-ID ContainsValue then returns false until ResetVariableUsage runs.
			VariableUsages[variableName]++;

			// Only the first replacement for an original value is mapped. If "john" is added first
			// as index 0 and again later, it still maps to 0.
			if (isId && !Correspondances[variableName].ContainsKey(originalValue))
			{
				Correspondances[variableName].Add(originalValue, Values[variableName].Count - 1);
			}
		}
	}
}

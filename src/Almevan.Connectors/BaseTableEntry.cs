/*
 * Holds one table entry's value, description, comment and count as strings, plus custom property
 * values keyed by name.
 */
namespace Almevan.Connectors
{
	using System.Collections.Generic;

	public class BaseTableEntry
	{
		Dictionary<string, string> _customPropertyValues;

		public string Value { get; set; }

		public string Description { get; set; }

		public string Comment { get; set; }

		public string Count { get; set; }

		public Dictionary<string, string> CustomPropertyValues
		{
			get
			{
				// The dictionary is created on first read, so the getter never returns null, even
				// after null was assigned.
				if (_customPropertyValues == null)
				{
					_customPropertyValues = new Dictionary<string, string>();
				}
				return _customPropertyValues;
			}
			set { _customPropertyValues = value; }
		}
	}
}

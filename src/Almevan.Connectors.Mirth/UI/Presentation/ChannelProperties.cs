/*
 * Wraps a list of name/value Property entries that serializes as repeated property elements under
 * a properties root element. Reading and writing both look up entries by name and take the first
 * match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	[XmlRoot(ElementName = "properties")]
	public class ChannelProperties
	{
		#region Fields

		private List<Property> _properties;

		#endregion

		#region Properties

		[XmlElement("property")]
		public List<Property> Properties
		{
			// Creates an empty list on first read, so lookups and adds never meet null, even after
			// a caller assigns null.
			get
			{
				if (_properties == null)
				{
					_properties = new List<Property>();
				}
				return _properties;
			}
			set
			{
				_properties = value;
			}
		}

		#endregion

		public string GetProperty(string key)
		{
			Property property = Properties.FirstOrDefault(x => x.Name == key);

			if (property != null)
			{
				return property.Value;
			}

			// A missing key gives an empty string, so callers cannot tell it apart from a stored
			// empty value.
			return string.Empty;
		}

		public void SetProperty(string key, string value)
		{
			Property property = Properties.FirstOrDefault(x => x.Name == key);

			if (property != null)
			{
				property.Value = value;
				return;
			}

			// Unknown keys are appended at the end, so an existing entry's position is kept when
			// its value is replaced.
			Properties.Add(new Property(key, value));
		}

    }
}

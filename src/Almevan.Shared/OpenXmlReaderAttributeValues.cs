/*
 * Copies the attributes of the element an OpenXmlReader is on into a dictionary keyed by local
 * name, and looks them up with an empty string for anything absent.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;

namespace Almevan.Shared
{
  public class OpenXmlReaderAttributeValues
  {
    private Dictionary<string, string> _values;

    public OpenXmlReaderAttributeValues()
    {
    }

    public OpenXmlReaderAttributeValues(DocumentFormat.OpenXml.OpenXmlReader reader)
    {
      if (reader.HasAttributes)
      {
        // Keys drop the namespace, so two attributes sharing a local name make ToDictionary throw.
        this.Values = reader.Attributes.ToDictionary(p => p.LocalName, p => p.Value);
      }
    }

    public Dictionary<string, string> Values 
    {
      get
      {
        if (_values == null)
        {
          _values = new Dictionary<string, string>();
        }
        return _values;
      }
      set { _values = value; } 
    }

    public bool ContainsValue
    {
      get { return _values != null && this.Values.Count > 0; }
    }

    public string GetAttributeValue(string attributeName)
    {
      if (this.ContainsValue && this.Values.ContainsKey(attributeName))
      {
        return this.Values[attributeName];
      }
      return string.Empty;
    }



  }
}

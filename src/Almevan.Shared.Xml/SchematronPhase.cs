/*
 * Represents a phase as an Id plus an ordered list of patterns, read from and written to XML with
 * Pattern child elements. Its check calls each pattern in turn and fails on the first pattern that
 * fails. Its copy constructor clones every pattern through SchematronPattern's copy constructor.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SchematronPhase : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ID="Id";
		public const string XML_ELEMENT_PATTERN="Pattern";
		public string Id{ get; set; }
		private List<SchematronPattern> _patterns;
		/// <summary>
		/// Lazily created on first read. ContainsPattern inspects the field so it does not force
		/// creation.
		/// </summary>
		public List<SchematronPattern> Patterns
		{
			get
			{
				if(_patterns==null)
				{
					_patterns=new List<SchematronPattern>();
				}
				return _patterns;
			}
			set
			{
				_patterns=value;
			}
		}
		public bool ContainsPattern
		{
			get
			{
				if(_patterns==null)
				{
					return false;
				}
				return Patterns.Count>0;
			}
		}
		#region Constructors

		public SchematronPhase()
		{
		}
		public SchematronPhase(SchematronPhase copy)
		{
			if(copy!=null)
			{
				Id=copy.Id;
				if(copy.ContainsPattern)
				{
					foreach(SchematronPattern pattern in copy.Patterns)
					{
						Patterns.Add(new SchematronPattern(pattern));
					}
				}
			}
		}
        #endregion

        /// <summary>
        /// A null element or a phase with no patterns gives false. Because Schematron requires
        /// every phase to pass, one empty phase fails the whole check.
        /// </summary>
        public bool CheckRuleEntries(Element element)
        {
            bool result = false;
            if (element != null && ContainsPattern)
            {
                result = true;
                foreach(SchematronPattern pattern in Patterns)
                {
                    bool tmpResult=pattern.CheckRuleEntries(element);
                    result &= tmpResult;
                    if(!tmpResult)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

		public XmlSchema GetSchema()
		{
			return null;
		}
		/// <summary>
		/// Only children whose local name is exactly Pattern are read, and the comparison is
		/// case-sensitive. Anything else is skipped together with its subtree.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				bool isEmptyElement=reader.IsEmptyElement;
				Id=reader[XML_ATTRIBUTE_ID];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_PATTERN)
						{
							SchematronPattern pattern=new SchematronPattern();
							pattern.ReadXml(reader);
							Patterns.Add(pattern);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		public void WriteXml(XmlWriter writer)
		{
			// Id is written even when empty, unlike the optional attributes of pattern and rule.
			writer.WriteAttributeString(XML_ATTRIBUTE_ID,Id);
			if(ContainsPattern)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronPattern>(writer,XML_ELEMENT_PATTERN,
					Patterns);
			}
		}
	}
}

/*
 * Models a rule with an abstract flag, an Id, a Context string, a list of lets and a list of
 * entries, and reads and writes them as XML. The check tree ends here: each entry's CheckTest runs
 * against the element, and the rule passes only when it has entries and all of them pass.
 * GetNormalizedContext passes Context to XPathUtil.NormalizeXPath.
 */
using System;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SchematronRule : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ABSTRACT="Abstract";
		public const string XML_ATTRIBUTE_ID="Id";
		public const string XML_ATTRIBUTE_CONTEXT="Context";
		public const string XML_ELEMENT_LET="Let";
		public const string XML_ELEMENT_ENTRY="Entry";
		public bool Abstract{ get; set; }
		public string Id{ get; set; }
		public string Context{ get; set; }
		private List<SchematronLet> _lets;
		/// <summary>
		/// Lazily created on first read, as with Entries below.
		/// </summary>
		public List<SchematronLet> Lets
		{
			get
			{
				if(_lets==null)
				{
					_lets=new List<SchematronLet>();
				}
				return _lets;
			}
			set
			{
				_lets=value;
			}
		}
		public bool ContainsLet
		{
			get
			{
				if(_lets==null)
				{
					return false;
				}
				return Lets.Count>0;
			}
		}
		private List<SchematronRuleEntry> _entries;
		public List<SchematronRuleEntry> Entries
		{
			get
			{
				if(_entries==null)
				{
					_entries=new List<SchematronRuleEntry>();
				}
				return _entries;
			}
			set
			{
				_entries=value;
			}
		}
		public bool ContainsEntry
		{
			get
			{
				if(_entries==null)
				{
					return false;
				}
				return Entries.Count>0;
			}
		}
		#region Constructors

		public SchematronRule()
		{
		}
		/// <summary>
		/// Abstract, Id and Context are assigned directly. Lets and entries are rebuilt through
		/// their own copy constructors, so the two rules hold separate Let and Entry instances.
		/// </summary>
		public SchematronRule(SchematronRule copy)
		{
			if(copy!=null)
			{
				Abstract=copy.Abstract;
				Id=copy.Id;
				Context=copy.Context;
				if(copy.ContainsLet)
				{
					foreach(SchematronLet let in copy.Lets)
					{
						Lets.Add(new SchematronLet(let));
					}
				}
				if(copy.ContainsEntry)
				{
					foreach(SchematronRuleEntry entry in copy.Entries)
					{
						Entries.Add(new SchematronRuleEntry(entry));
					}
				}
			}
        }
        #endregion

        /// <summary>
        /// Computed on every call rather than cached, so a changed Context is picked up at once.
        /// </summary>
        public string GetNormalizedContext()
		{
			return XPathUtil.NormalizeXPath(Context);
		}
        /// <summary>
        /// Entries are tested in list order, and the first false result ends the loop. An empty
        /// entry list gives false, which then fails the enclosing pattern, phase and schematron.
        /// </summary>
        public bool CheckRuleEntries(Element element)
        {
            bool result = false;
            if (element != null && ContainsEntry)
            {
                result = true;
                foreach (SchematronRuleEntry entry in Entries)
                {
                    bool tmpResult = entry.CheckTest(element);
                    result &= tmpResult;
                    if (!tmpResult)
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
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				bool isEmptyElement=reader.IsEmptyElement;
				// The raw attribute string, which is null when the attribute is absent, is handed
				// to FormatUtil.TryParseBool.
				Abstract=FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ABSTRACT]);
				Id=reader[XML_ATTRIBUTE_ID];
				Context=reader[XML_ATTRIBUTE_CONTEXT];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_LET)
						{
							SchematronLet let=new SchematronLet();
							let.ReadXml(reader);
							Lets.Add(let);
						}
						else if(reader.LocalName==XML_ELEMENT_ENTRY)
						{
							SchematronRuleEntry entry=new SchematronRuleEntry();
							entry.ReadXml(reader);
							Entries.Add(entry);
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
			// A false flag is left out rather than written. A true one is written as
			// Boolean.ToString formats it, which is True.
			if(Abstract)
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_ABSTRACT,Abstract.ToString());
			}
			// Id is written even when empty, while Context is written only when non-empty.
			writer.WriteAttributeString(XML_ATTRIBUTE_ID,Id);
			if(!String.IsNullOrEmpty(Context))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_CONTEXT,Context);
			}
			// Lets are always written before entries, whatever order they had in the input.
			if(ContainsLet)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronLet>(writer,XML_ELEMENT_LET,
					Lets);
			}
			if(ContainsEntry)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronRuleEntry>(writer,XML_ELEMENT_ENTRY,
					Entries);
			}
		}
	}
}

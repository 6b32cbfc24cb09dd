/*
 * Models one pattern: Id, Name, Title and Reference attributes, a list of parameters and a list of
 * rules, read from and written to XML in the same style as the other schematron classes. It sits
 * between SchematronPhase, which checks its patterns, and SchematronRule, which checks its
 * entries. For a non-null element, a pattern passes only when it has rules and every one of them
 * passes.
 */
using System;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SchematronPattern : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ID="Id";
		public const string XML_ATTRIBUTE_NAME="Name";
		public const string XML_ATTRIBUTE_TITLE="Title";
		public const string XML_ATTRIBUTE_REFERENCE="Reference";
		public const string XML_ELEMENT_PARAM="Param";
		public const string XML_ELEMENT_RULE="Rule";
		public string Id{ get; set; }
		public string Name{ get; set; }
		public string Title{ get; set; }
		public string Reference{ get; set; }
		private List<SchematronParam> _params;
		/// <summary>
		/// Lazily created like the rule list below, so reading the property never returns null.
		/// </summary>
		public List<SchematronParam> Params
		{
			get
			{
				if(_params==null)
				{
					_params=new List<SchematronParam>();
				}
				return _params;
			}
			set
			{
				_params=value;
			}
		}
		/// <summary>
		/// False both for a list that was never created and for an empty one, which lets the writer
		/// and the copy constructor skip Param elements entirely.
		/// </summary>
		public bool ContainsParam
		{
			get
			{
				if(_params==null)
				{
					return false;
				}
				return Params.Count>0;
			}
		}
		private List<SchematronRule> _rules;
		public List<SchematronRule> Rules
		{
			get
			{
				if(_rules==null)
				{
					_rules=new List<SchematronRule>();
				}
				return _rules;
			}
			set
			{
				_rules=value;
			}
		}
		public bool ContainsRule
		{
			get
			{
				if(_rules==null)
				{
					return false;
				}
				return Rules.Count>0;
			}
		}
		#region Constructors

		public SchematronPattern()
		{
		}
		public SchematronPattern(string id)
		{
			Id=id;
		}
		/// <summary>
		/// Parameters and rules are cloned one by one. A null copy yields a pattern with all
		/// attributes null and no children.
		/// </summary>
		public SchematronPattern(SchematronPattern copy)
		{
			if(copy!=null)
			{
				Id=copy.Id;
				Name=copy.Name;
				Title=copy.Title;
				Reference=copy.Reference;
				if(copy.ContainsParam)
				{
					foreach(SchematronParam param in copy.Params)
					{
						Params.Add(new SchematronParam(param));
					}
				}
				if(copy.ContainsRule)
				{
					foreach (SchematronRule rule in copy.Rules)
					{
						Rules.Add(new SchematronRule(rule));
					}
				}
			}
        }
        #endregion

        /// <summary>
        /// An empty rule list yields false, so a pattern without rules fails its phase's check. The
        /// loop returns on the first failing rule: with rules A, B and C where B fails, C is never
        /// evaluated and false comes back.
        /// </summary>
        public bool CheckRuleEntries(Element element)
        {
            bool result = false;
            if (element != null && ContainsRule)
            {
                result = true;
                foreach (SchematronRule rule in Rules)
                {
                    bool tmpResult = rule.CheckRuleEntries(element);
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
		/// <summary>
		/// Reads the four attributes from the start tag, then dispatches each child element by
		/// local name. Param and Rule elements may interleave, and each list keeps document order.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				bool isEmptyElement=reader.IsEmptyElement;
				Id=reader[XML_ATTRIBUTE_ID];
				Name=reader[XML_ATTRIBUTE_NAME];
				Title=reader[XML_ATTRIBUTE_TITLE];
				Reference=reader[XML_ATTRIBUTE_REFERENCE];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_PARAM)
						{
							SchematronParam param=new SchematronParam();
							param.ReadXml(reader);
							Params.Add(param);
						}
						else if(reader.LocalName==XML_ELEMENT_RULE)
						{
							SchematronRule rule=new SchematronRule();
							rule.ReadXml(reader);
							Rules.Add(rule);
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
			// Each attribute is written only when non-empty, so reading this output back gives
			// null, not an empty string, for the omitted ones.
			if(!String.IsNullOrEmpty(Id))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_ID,Id);
			}
			if(!String.IsNullOrEmpty(Name))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_NAME,Name);
			}
			if(!String.IsNullOrEmpty(Title))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_TITLE,Title);
			}
			if(!String.IsNullOrEmpty(Reference))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE,Reference);
			}
			// Parameters are always written before rules, so an interleaved input order is not
			// reproduced.
			if(ContainsParam)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronParam>(writer,XML_ELEMENT_PARAM,
					Params);
			}
			if(ContainsRule)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronRule>(writer,XML_ELEMENT_RULE,
					Rules);
			}
		}
	}
}

/*
 * Models one Schematron rule item: a kind, a test expression and a list of narrative blocks whose
 * messages join into the rule's message text. ReadXml fills the kind and test from attributes and
 * builds a NarrativeBlock for each NarrativeBlock child element, while WriteXml emits the same
 * shape. The list of narrative blocks is created on first access through the NarrativeBlocks
 * getter, so code that only asks whether any exist goes through ContainsNarrativeBlock, which does
 * not allocate it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SchematronRuleEntry : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_TYPE="Type";
		public const string XML_ATTRIBUTE_TEST="Test";
		public const string XML_ELEMENT_NARRATIVE_BLOCK="NarrativeBlock";
		public SchematronRuleEntryType Type{ get; set; }
		public string Test{ get; set; }
		private List<NarrativeBlock> _narrativeBlocks;
		public List<NarrativeBlock> NarrativeBlocks
		{
			get
			{
				if(_narrativeBlocks==null)
				{
					_narrativeBlocks=new List<NarrativeBlock>();
				}
				return _narrativeBlocks;
			}
			set
			{
				_narrativeBlocks=value;
			}
		}
		public bool ContainsNarrativeBlock
		{
			get
			{
				// Checks the backing field, so asking this never creates an empty list.
				if(_narrativeBlocks==null)
				{
					return false;
				}
				return NarrativeBlocks.Count>0;
			}
		}
		#region Constructors

		public SchematronRuleEntry()
		{
		}
		public SchematronRuleEntry(SchematronRuleEntry copy)
		{
			if(copy!=null)
			{
				Type=copy.Type;
				Test=copy.Test;
				if(copy.ContainsNarrativeBlock)
				{
					// Each block is copied through the NarrativeBlock copy constructor, so the new
					// entry does not share block objects with the source.
					foreach (NarrativeBlock narrativeBlock in copy.NarrativeBlocks)
					{
						NarrativeBlocks.Add(new NarrativeBlock(narrativeBlock));
					}
				}
			}
        }
        #endregion

        public string GetNormalizedTest()
		{
			if(!String.IsNullOrEmpty(Test))
			{
				return Test.Replace("*:","xsi:");
			}
			return String.Empty;
		}
		public string GetMessage()
		{
			StringBuilder message=new StringBuilder();
			if(ContainsNarrativeBlock)
			{
				foreach(NarrativeBlock narrativeBlock in NarrativeBlocks)
				{
					// Block messages are joined with no separator, and an entry with no blocks
					// gives an empty string.
					message.Append(narrativeBlock.GetMessage());
				}
			}
			return message.ToString();
		}
		public void SetMessage(string content)
		{
			// Replaces the whole list with the parsed blocks rather than appending to it.
			NarrativeBlocks=NarrativeBlock.ParseContent(content);
		}
		public bool CheckTest(Element element)
		{
			return false;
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
				// Assert is passed as the fallback kind for the Type attribute.
				Type=EnumUtil.TryParse<SchematronRuleEntryType>(reader[XML_ATTRIBUTE_TYPE],
					SchematronRuleEntryType.Assert);
				Test=reader[XML_ATTRIBUTE_TEST];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_NARRATIVE_BLOCK)
						{
							NarrativeBlock narrativeBlock=new NarrativeBlock();
							narrativeBlock.ReadXml(reader);
							// Blocks read here are appended to any blocks already in the list.
							NarrativeBlocks.Add(narrativeBlock);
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
			writer.WriteAttributeString(XML_ATTRIBUTE_TYPE,Type.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_TEST,Test);
			if(ContainsNarrativeBlock)
			{
				// Nothing is written for the blocks when the list is missing or empty.
				XmlUtil.WriteXmlSerializableEnumerable<NarrativeBlock>(writer,XML_ELEMENT_NARRATIVE_BLOCK,
					NarrativeBlocks);
			}
		}
	}
}

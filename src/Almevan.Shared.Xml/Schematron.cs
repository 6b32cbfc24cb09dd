/*
 * Holds a schematron definition as a tree of phases, patterns, rules and entries, and reads and
 * writes it through IXmlSerializable with Id and Title attributes plus Namespace and Phase child
 * elements. The check methods at each level walk the tree from the top down. They combine child
 * results with a logical AND that stops early, so one failing entry makes the whole check fail.
 * Copy constructors at each level clone children through the children's own copy constructors.
 * Each collection property creates its list lazily, so the ContainsX checks can answer without
 * allocating.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
	public class Schematron : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ID="Id";
		public const string XML_ATTRIBUTE_TITLE="Title";
		public const string XML_ELEMENT_NAMESPACE="Namespace";
		public const string XML_ELEMENT_PHASE="Phase";
		public const string TEST_SELF="self";
		public string Id{ get; set; }
		public string Title{ get; set; }
		public SchematronNamespace Namespace{ get; set; }
		private List<SchematronPhase> _phases;
		/// <summary>
		/// The list is created empty on first read, so callers can Add without a null check.
		/// Assigning null makes the next read create a fresh list.
		/// </summary>
		public List<SchematronPhase> Phases
		{
			get
			{
				if(_phases==null)
				{
					_phases=new List<SchematronPhase>();
				}
				return _phases;
			}
			set
			{
				_phases=value;
			}
		}
		/// <summary>
		/// Checks the backing field first so that asking does not allocate a list.
		/// </summary>
		public bool ContainsPhase
		{
			get
			{
				if(_phases==null)
				{
					return false;
				}
				return Phases.Count>0;
			}
		}
		#region Constructors

		public Schematron()
		{
		}
		/// <summary>
		/// A null copy leaves every member unset. Each phase is cloned with new SchematronPhase, so
		/// the copy and the source hold separate phase instances in separate lists.
		/// </summary>
		public Schematron(Schematron copy)
		{
			if(copy!=null)
			{
				Id=copy.Id;
				Title=copy.Title;
				if(copy.Namespace!=null)
				{
					Namespace=new SchematronNamespace(copy.Namespace);
				}
				if(copy.ContainsPhase)
				{
					foreach (SchematronPhase phase in copy.Phases)
					{
						Phases.Add(new SchematronPhase(phase));
					}
				}
			}
        }
        #endregion

        /// <summary>
        /// Only the first entry of the first rule of the first pattern of the first phase is
        /// consulted. Its Test must equal the self string built below: prefix p and name Note give
        /// self::p:Note, and with no Namespace the result is self::Note. A missing level or an
        /// empty name returns false.
        /// </summary>
        public bool IsRelatedToElement(string elementName)
        {
            if (!String.IsNullOrEmpty(elementName) && ContainsPhase)
            {
                SchematronPhase firstPhase = Phases[0];
                if (firstPhase.ContainsPattern)
                {
                    SchematronPattern firstPattern = firstPhase.Patterns[0];
                    if (firstPattern.ContainsRule)
                    {
                        SchematronRule firstRule = firstPattern.Rules[0];
                        if (firstRule.ContainsEntry)
                        {
                            SchematronRuleEntry firstEntry = firstRule.Entries[0];
                            return !String.IsNullOrEmpty(firstEntry.Test) &&
                                firstEntry.Test == GetSelfElementName(elementName);
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns false, not true, for a null element or when there are no phases. Otherwise it
        /// returns at the first phase that fails, and later phases are not evaluated.
        /// </summary>
        public bool CheckRuleEntries(Element element)
        {
            bool result = false;
            if (element != null && ContainsPhase)
            {
                result = true;
                foreach (SchematronPhase phase in Phases)
                {
                    bool tmpResult = phase.CheckRuleEntries(element);
                    result &= tmpResult;
                    if (!tmpResult)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        private string GetSelfElementName(string elementName)
        {
            if (Namespace != null)
            {
                return string.Format("{0}::{1}:{2}", TEST_SELF, Namespace.Prefix, elementName);
            }
            return string.Format("{0}::{1}", TEST_SELF, elementName);
        }

        public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				// Captured before ReadStartElement moves past the start tag. An empty element has
				// no end tag, so ReadEndElement must then be skipped.
				bool isEmptyElement=reader.IsEmptyElement;
				Id=reader[XML_ATTRIBUTE_ID];
				Title=reader[XML_ATTRIBUTE_TITLE];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					// Loops while the next content node is a child element. Unknown elements are
					// skipped whole, a later Namespace element replaces an earlier one, and phases
					// are appended to any already in the list.
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_NAMESPACE)
						{
							Namespace=new SchematronNamespace();
							Namespace.ReadXml(reader);
						}
						else if(reader.LocalName==XML_ELEMENT_PHASE)
						{
							SchematronPhase phase=new SchematronPhase();
							phase.ReadXml(reader);
							Phases.Add(phase);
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
		/// <summary>
		/// Unlike the pattern and rule writers, this writes Id and Title even when they are empty.
		/// Attributes come first because the writer cannot add them after child elements.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_ID,Id);
			writer.WriteAttributeString(XML_ATTRIBUTE_TITLE,Title);
			XmlUtil.WriteXmlSerializable<SchematronNamespace>(writer,XML_ELEMENT_NAMESPACE,
				Namespace);
			if(ContainsPhase)
			{
				XmlUtil.WriteXmlSerializableEnumerable<SchematronPhase>(writer,XML_ELEMENT_PHASE,
					Phases);
			}
		}
	}
}

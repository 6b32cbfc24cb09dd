/*
 * Represents an ordered sequence in a content model, whose children may be choices, nested
 * sequences, elements or element group references. ReadXml picks the child type from each child
 * element's local name and lets that child read itself. WriteXml reverses this by picking the
 * element name from the child's runtime type, so every child type must be handled in both places.
 * Lookups such as GetElementFromName recurse through nested children. Copying goes through
 * ElementChild.CopyOf for each child, so nested children are copied as well.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class Sequence : ElementChild , IXmlSerializable
	{
		public const string XML_ELEMENT_CHOICE="Choice";
		public const string XML_ELEMENT_SEQUENCE="Sequence";
		public const string XML_ELEMENT_ELEMENT="Element";
		public const string XML_ELEMENT_ELEMENT_GROUP_REFERENCE="ElementGroupReference";
		private List<ElementChild> _children;
		public List<ElementChild> Children
		{
			get
			{
				if(_children==null)
				{
					_children=new List<ElementChild>();
				}
				return _children;
			}
			set
			{
				_children=value;
			}
		}
		/// <summary>
		/// Reports false without creating the list when none exists, which the other members use to
		/// avoid allocating it.
		/// </summary>
		public bool ContainsChild
		{
			get
			{
				if(_children==null)
				{
					return false;
				}
				return Children.Count>0;
			}
		}
		#region Constructors

		public Sequence()
		{
		}
		public Sequence(Sequence copy):base(copy)
		{
			if(copy!=null && copy.ContainsChild)
			{
				foreach(ElementChild elementChild in copy.Children)
				{
					Children.Add(ElementChild.CopyOf(elementChild));
				}
			}
        }
        #endregion

        public override bool ContainsElementChild(ElementChild elementChild)
        {
            bool result = false;
            // Matches children with List.Contains, which uses the children's own equality.
            if (ContainsChild && Children.Contains(elementChild))
            {
                result = true;
            }
            return result;
        }
		public override void AddElementChild(ElementChild elementChild)
		{
			Children.Add(elementChild);
		}

		public override int IndexOfElementChild (ElementChild elementChild)
		{
			// A sequence that has never held a child reports -1, the same as List.IndexOf does for
			// a missing item.
			if(!ContainsChild)
			{
				return -1;
			}
			return Children.IndexOf(elementChild);
		}

        public override bool RemoveElementChild(ElementChild elementchild)
        {
            bool result = false;
            if (ContainsChild)
            {
                result = Children.Remove(elementchild);
            }
            return result;
        }

        public override void InsertElementChild(int index, ElementChild elementChild)
        {
            // The index is clamped into 0..Count, so with 4 children an index of -3 inserts at the
            // front and an index of 10 appends at the end, and neither throws.
            index = Math.Max(index, 0);
            index = Math.Min(index, Children.Count);
            Children.Insert(index, elementChild);
        }

        public override Element GetElementFromName(string name)
        {
            Element returnElement = null;
            if (ContainsChild)
            {
                // Searches depth-first in child order and returns the first match, so when two
                // branches hold the same name the earlier branch wins; null means no match.
                foreach (ElementChild elementChild in Children)
                {
                    returnElement = elementChild.GetElementFromName(name);
                    if (returnElement != null)
                    {
                        break;
                    }
                }
            }
            return returnElement;
        }

        public override XmlSchema GetSchema()
		{
			return null;
		}
		public override void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				bool isEmptyElement=reader.IsEmptyElement;
				// The base class reads its attributes here, before ReadStartElement leaves the
				// start tag.
				ReadXmlAttributes(reader);
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					// The loop stops at the first non-element node, normally the closing tag, and
					// element names it does not know are skipped.
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_CHOICE)
						{
							Choice choice=new Choice();
							choice.ReadXml(reader);
							Children.Add(choice);
						}
						else if(reader.LocalName==XML_ELEMENT_SEQUENCE)
						{
							Sequence sequence=new Sequence();
							sequence.ReadXml(reader);
							Children.Add(sequence);
						}
						else if(reader.LocalName==XML_ELEMENT_ELEMENT)
						{
							Element element=new Element();
							element.ReadXml(reader);
							Children.Add(element);
						}
						else if(reader.LocalName==XML_ELEMENT_ELEMENT_GROUP_REFERENCE)
						{
							ElementGroupReference elementGroupReference=
								new ElementGroupReference();
							elementGroupReference.ReadXml(reader);
							Children.Add(elementGroupReference);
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
		public override void WriteXml(XmlWriter writer)
		{
			WriteXmlAttributes(writer);
			if(ContainsChild)
			{
				foreach(ElementChild child in Children)
				{
					// The first type test that matches picks the element name, and the child then
					// writes its own attributes and content inside that element.
					if(child is Choice)
					{
						writer.WriteStartElement(XML_ELEMENT_CHOICE);
					}
					else if(child is Sequence)
					{
						writer.WriteStartElement(XML_ELEMENT_SEQUENCE);
					}
					else if(child is Element)
					{
						writer.WriteStartElement(XML_ELEMENT_ELEMENT);
					}
					else if(child is ElementGroupReference)
					{
						writer.WriteStartElement(XML_ELEMENT_ELEMENT_GROUP_REFERENCE);
					}
					child.WriteXml(writer);
					writer.WriteEndElement();
				}
			}
		}
	}
}

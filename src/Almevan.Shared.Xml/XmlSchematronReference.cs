/*
 * Plain holder pairing a path with a Schematron XmlDocument, set through the second constructor or
 * the properties; nothing here loads or checks either value.
 */
using System.Xml;
namespace Almevan.Shared.Xml
{
	public class XmlSchematronReference
	{
		public string Path{ get; set; }
		public XmlDocument Schematron{ get; set; }
		public XmlSchematronReference()
		{
		}
		public XmlSchematronReference(string path,XmlDocument schematron)
		{
			Path=path;
			Schematron=schematron;
		}
	}
}

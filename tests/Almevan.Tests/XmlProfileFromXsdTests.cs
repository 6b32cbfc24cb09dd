using System;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The "new XML profile from XSD" job: the schema the user picks becomes the profile's schema.
    /// </summary>
    public class XmlProfileFromXsdTests
    {
        private const string XSD = "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"
            + "<xs:element name=\"order\" type=\"OrderType\"/>"
            + "<xs:complexType name=\"OrderType\"><xs:sequence><xs:element name=\"item\" type=\"xs:string\" maxOccurs=\"unbounded\"/></xs:sequence>"
            + "<xs:attribute name=\"id\" type=\"xs:ID\" use=\"required\"/></xs:complexType></xs:schema>";

        [Fact]
        public void ImportSpecificationFromXsd_PickedSchema_GivesTheRootElementAndItsTypeAsItem()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            File.WriteAllText(path, XSD);

            try
            {
                SpecificationDefinitionXml profile = ProfileEditorControlPresenter.ImportSpecificationFromXsd(new XsdPickingView(path));

                SpecificationSchema schema = profile.Schemas.Single().SpecificationSchema;
                Element order = schema.RootElements.Single();
                Assert.Equal("order", order.Name);
                Item orderType = schema.GetDefinition(order.Type);
                Element item = (Element)Assert.IsType<Sequence>(orderType.Child).Children.Single();
                Assert.Equal("unbounded", item.MaxOccurs);
                Assert.Equal(AttributeUse.Required, orderType.Attributes.Single().Use);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private class XsdPickingView : FakeBaseView
        {
            private readonly string _path;

            public XsdPickingView(string path)
            {
                _path = path;
            }

            public override OpenDialogResult ShowLocalOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
            {
                // The dialog the view opens takes the filter (an invalid one throws).
                new System.Windows.Forms.OpenFileDialog { Filter = filter, DefaultExt = defaultExtension }.Dispose();
                return new OpenDialogResult(_path);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The "new XML profile from XSD" job (W10): the schema the user picks becomes the profile's schema; the profile is saved.
    /// </summary>
    [Collection(FormsCollection.Name)]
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

        [Fact]
        public void ProfileEditor_ProfileFromXsd_IsSavedFromTheFileMenuReopenedAndSavedAgain()
        {
            string root = Path.Combine(Path.GetTempPath(), "xsd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string path = Path.Combine(root, "order.xsd");
            File.WriteAllText(path, XSD);
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, root);
            Almevan.Shared.ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            bool reopened = false;
            using (var library = new ProfileLibrary())
            using (var owner = new Form())
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox) && !(reopened && open is OpenSaveLibraryItem)))
            {
                // The hub's Profile V3 > New from XSD: the editor in its window, the schema picked in the open dialog.
                owner.Show();
                ProfileEditorControlPresenter presenter = Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(owner, true);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(path, ref ticks, true);
                    timer.Start();
                    presenter.StartNewProfileFromXmlSchema();
                }

                // FILE > Save: the library's save dialog, the Profiles folder, a name, OK.
                DialogSteps.Run<OpenSaveLibraryItem>(() => Save(owner), save =>
                {
                    TreeView folders = DialogWatcher.Descendants(save).OfType<TreeView>().First();
                    folders.SelectedNode = folders.Nodes.Cast<TreeNode>().Single(p => p.Text == "Profiles");
                    DialogWatcher.Descendants(save).OfType<CxValidationTextBox>().Single().Text = "Orders";
                    save.AcceptButton.PerformClick();
                    return true;
                });
                LibraryDocument saved = Almevan.ServerAdapter.DocumentLibraryUtil.ReuseOrGetLibrary().GetFolder("Profiles", true).LibraryDocuments.Single(p => p.Name == "Orders.cxpx");
                string file = Path.Combine(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryDirectoryPath, "Profiles", "Orders.cxpx");
                Assert.Equal("order", Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(file).Schemas.Single().SpecificationSchema.RootElements.Single().Name);

                // Opened again from the library (as the hub opens it), saved again in place: no dialog, the file written anew.
                Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(owner, true).OpenExistingProfile(Almevan.ServerAdapter.DocumentLibraryUtilProvider.GetOpenSaveEntry(saved));
                File.Delete(file);
                reopened = true;
                Save(owner);
                Assert.True(File.Exists(file));
                Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                foreach (Form editor in owner.OwnedForms)
                {
                    editor.Dispose();
                }
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void ProfileEditor_RootSchemaAdded_EachSchemaAndItemOffersItsChildren()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            File.WriteAllText(path, XSD);
            using (var owner = new Form())
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox)))
            {
                // A profile from the XSD, then ACTIONS > Add Root schema with the same XSD.
                owner.Show();
                ProfileEditorControlPresenter presenter = Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(owner, true);
                Form editor = owner.OwnedForms.Last();
                var actions = (ToolStripMenuItem)DialogWatcher.Descendants(editor).OfType<MenuStrip>().First().Items["mnuMenuActions"];
                foreach (Action pick in new Action[] { presenter.StartNewProfileFromXmlSchema, () => { actions.ShowDropDown(); actions.HideDropDown(); actions.DropDownItems[0].PerformClick(); } })
                {
                    using (var timer = new Timer { Interval = 200 })
                    {
                        int ticks = 0;
                        timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(path, ref ticks, true);
                        timer.Start();
                        pick();
                    }
                }

                // Both schemas show an expander; under the first, the item OrderType offers its attribute and element.
                TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First(p => p.Parent is CxTreeView);
                Assert.Equal(2, tree.Nodes.Count);
                Assert.All(tree.Nodes.Cast<TreeNode>(), p => Assert.NotEmpty(p.Nodes));
                TreeNode orderType = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(p => p.Text == "OrderType");
                orderType.Expand();
                Assert.Equal(new[] { "@id", "item" }, orderType.Nodes.Cast<TreeNode>().Select(p => p.Text).ToArray());
                Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                editor.Dispose();
            }
            File.Delete(path);
        }

        /// <summary>
        /// FILE > Save in the last XML profile editor opened.
        /// </summary>
        private static void Save(Form owner)
        {
            var menu = DialogWatcher.Descendants(owner.OwnedForms.Last()).OfType<MenuStrip>().First();
            DialogWatcher.MenuItems(menu.Items).Single(p => p.Name == "mnuMenuFileSave").PerformClick();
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

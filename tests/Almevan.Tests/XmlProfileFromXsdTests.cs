/*
 * Tests for turning an XSD file into an XML profile, and for editing that profile in the profile
 * editor windows. Import tests call the presenter's static import with a fake view that hands back
 * a temporary XSD path. Editor tests click menus, buttons and trees synchronously. A WinForms
 * Timer is started beforehand so that its ticks can answer each open dialog or question while that
 * dialog's message loop runs. A DialogWatcher is kept alongside, and each test ends by checking
 * that its Closed list is empty. EditedProfile sets up a saved profile opened in an editor, and
 * the private helpers drive that editor's tree, menus and questions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.Util;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The "new XML profile from XSD" job: the schema the user picks becomes the profile's schema; the profile is saved.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class XmlProfileFromXsdTests
    {
        /// <summary>
        /// Shared schema. The root element "order" is of type OrderType, which has an unbounded
        /// sequence of string "item" elements and a required "id" attribute. RushOrderType extends
        /// OrderType and adds nothing, so it exists only to give the hierarchy test a derived type.
        /// </summary>
        private const string XSD = "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"
            + "<xs:element name=\"order\" type=\"OrderType\"/>"
            + "<xs:complexType name=\"OrderType\"><xs:sequence><xs:element name=\"item\" type=\"xs:string\" maxOccurs=\"unbounded\"/></xs:sequence>"
            + "<xs:attribute name=\"id\" type=\"xs:ID\" use=\"required\"/></xs:complexType>"
            + "<xs:complexType name=\"RushOrderType\"><xs:complexContent><xs:extension base=\"OrderType\"/></xs:complexContent></xs:complexType></xs:schema>";

        [Fact]
        public void ImportSpecificationFromXsd_PickedSchema_GivesTheRootElementAndItsTypeAsItem()
        {
            // A GUID file name keeps concurrent or repeated runs from colliding, and the finally
            // block removes the file even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            File.WriteAllText(path, XSD);

            try
            {
                // XsdPickingView answers the presenter's open-dialog request with this path, so
                // the import reads the file just written.
                SpecificationDefinitionXml profile = ProfileEditorControlPresenter.ImportSpecificationFromXsd(new XsdPickingView(path));

                SpecificationSchema schema = profile.Schemas.Single().SpecificationSchema;
                Element order = schema.RootElements.Single();
                Assert.Equal("order", order.Name);
                // The element's Type holds the type name ("OrderType"), and GetDefinition resolves
                // that name to the Item describing it.
                Item orderType = schema.GetDefinition(order.Type);
                // Assert.IsType both checks that the content model is a Sequence and returns it
                // cast, so its single child can be read as an Element.
                Element item = (Element)Assert.IsType<Sequence>(orderType.Child).Children.Single();
                // MaxOccurs is compared as the string "unbounded", which is how the XSD spells it.
                Assert.Equal("unbounded", item.MaxOccurs);
                Assert.Equal(AttributeUse.Required, orderType.Attributes.Single().Use);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ImportSpecificationFromXsd_TypeWithAnAllGroup_KeepsItsElements()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            // This schema holds only a named complex type using xs:all, with no root element, so
            // the test can only reach it through GetDefinition.
            File.WriteAllText(path, "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:complexType name=\"AddressType\"><xs:all>"
                + "<xs:element name=\"street\" type=\"xs:string\"/><xs:element name=\"city\" type=\"xs:string\" minOccurs=\"0\"/></xs:all></xs:complexType></xs:schema>");

            try
            {
                SpecificationSchema schema = ProfileEditorControlPresenter.ImportSpecificationFromXsd(new XsdPickingView(path)).Schemas.Single().SpecificationSchema;
                // An xs:all group is read into a Sequence as well, which is why the type check is
                // Sequence.
                Sequence all = Assert.IsType<Sequence>(schema.GetDefinition("AddressType").Child);
                // Element order is kept, and MinOccurs comes out as 1 where the XSD gives none
                // ("street") and 0 where it says minOccurs="0" ("city"). That yields "street:1",
                // "city:0".
                Assert.Equal(new[] { "street:1", "city:0" }, all.Children.Cast<Element>().Select(p => p.Name + ":" + p.MinOccurs).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ProfileEditor_ProfileFromXsd_IsSavedFromTheFileMenuReopenedAndSavedAgain()
        {
            // Each run gets its own directory, handed to DocumentLibraryTests.Start with the
            // Workgroup application code and removed recursively at the end.
            string root = Path.Combine(Path.GetTempPath(), "xsd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string path = Path.Combine(root, "order.xsd");
            File.WriteAllText(path, XSD);
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, root);
            Almevan.Shared.ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            // The watcher's lambda captures this local, so setting it to true later changes what
            // the watcher lets through partway into the test.
            bool reopened = false;
            using (var library = new ProfileLibrary())
            using (var owner = new Form())
            using (var dialogs = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox) && !(reopened && open is OpenSaveLibraryItem)))
            {
                // The hub's Profile V3 > New from XSD: the editor in its window, the schema picked in the open dialog.
                owner.Show();
                // The second argument is passed as true here and in every editor test. The
                // returned presenter drives the editor window owned by owner.
                ProfileEditorControlPresenter presenter = Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(owner, true);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 0;
                    // AnswerOpenDialog gets the XSD path and a tick counter passed by ref, so
                    // successive ticks share one count.
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(path, ref ticks, true);
                    timer.Start();
                    // This call shows the open dialog, which is why the timer is started first.
                    // The timer is disposed once the call returns.
                    presenter.StartNewProfileFromXmlSchema();
                }

                // FILE > Save: the library's save dialog, the Profiles folder, a name, OK.
                DialogSteps.Run<OpenSaveLibraryItem>(() => Save(owner), save =>
                {
                    // The first TreeView in the save dialog is its folder tree; the Profiles
                    // folder must be a top-level node, because only Nodes is searched.
                    TreeView folders = DialogWatcher.Descendants(save).OfType<TreeView>().First();
                    folders.SelectedNode = folders.Nodes.Cast<TreeNode>().Single(p => p.Text == "Profiles");
                    // The dialog must hold exactly one CxValidationTextBox, the name field. The
                    // typed name "Orders" is stored with the .cxpx extension, as the lookups below
                    // show.
                    DialogWatcher.Descendants(save).OfType<CxValidationTextBox>().Single().Text = "Orders";
                    save.AcceptButton.PerformClick();
                    return true;
                });
                LibraryDocument saved = Almevan.ServerAdapter.DocumentLibraryUtil.ReuseOrGetLibrary().GetFolder("Profiles", true).LibraryDocuments.Single(p => p.Name == "Orders.cxpx");
                string file = Path.Combine(Almevan.ServerAdapter.Adapter.Instance.LocalLibraryDirectoryPath, "Profiles", "Orders.cxpx");
                // Loading the package straight from the library directory proves the written file,
                // and not just the library listing, holds the imported schema.
                Assert.Equal("order", Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(file).Schemas.Single().SpecificationSchema.RootElements.Single().Name);

                // Opened again from the library (as the hub opens it), saved again in place: no dialog, the file written anew.
                Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(owner, true).OpenExistingProfile(Almevan.ServerAdapter.DocumentLibraryUtilProvider.GetOpenSaveEntry(saved));
                // The file is deleted first, so the File.Exists check below can only pass if this
                // second save wrote it again.
                File.Delete(file);
                // Set after reopening, so from here on an OpenSaveLibraryItem is no longer left
                // alone by the watcher. A save that asked for a location again would then show up
                // in Closed.
                reopened = true;
                Save(owner);
                Assert.True(File.Exists(file));
                Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                // Both editor windows are disposed before the using block disposes owner.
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
                // Two picks of the same XSD. The first starts a new profile from it, and the
                // second clicks the first item of the ACTIONS menu, which shows and hides its
                // drop-down first. Each pick gets a fresh timer and tick count.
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
                // Every top-level schema node must already have children, which is what gives it
                // an expander.
                Assert.All(tree.Nodes.Cast<TreeNode>(), p => Assert.NotEmpty(p.Nodes));
                TreeNode orderType = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(p => p.Text == "OrderType");
                orderType.Expand();
                // Attribute nodes carry an "@" prefix and come before the child elements.
                Assert.Equal(new[] { "@id", "item" }, orderType.Nodes.Cast<TreeNode>().Select(p => p.Text).ToArray());
                Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                editor.Dispose();
            }
            File.Delete(path);
        }

        [Fact]
        public void ImportSpecificationFromXsd_NotASchema_SaysWhyInsteadOfAGenericError()
        {
            string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            string xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xsd");
            // Two failure paths: plain text that is not XML at all, and well-formed XML with no
            // schema in it.
            File.WriteAllText(text, "not a schema");
            File.WriteAllText(xml, "<order><item/></order>");
            try
            {
                // A text file (the parser's error) and an XML file that is no schema (the schema reader's): each is named with its reason.
                foreach (string path in new[] { text, xml })
                {
                    var view = new XsdPickingView(path);
                    // A failed import returns null instead of throwing, and reports through the
                    // view's Errors.
                    Assert.Null(ProfileEditorControlPresenter.ImportSpecificationFromXsd(view));
                    // Exactly one error per file, and its message begins with the file name and ":
                    // ".
                    Assert.StartsWith(Path.GetFileName(path) + ": ", view.Errors.Single().Message);
                    Assert.Equal(ErrorType.Message, view.Errors.Single().ErrorType);
                }
            }
            finally
            {
                File.Delete(text);
                File.Delete(xml);
            }
        }

        [Fact]
        public void ProfileEditor_ElementDetail_AttributesAddedDeletedAndAllDeletedAreSaved()
        {
            // Each EditedProfile test works on its own saved copy of the XSD profile, which
            // Dispose deletes along with its windows.
            using (var profile = new EditedProfile())
            {
                // OrderType selected: Add attribute, then the "id" row deleted, FILE > Save.
                Select(profile.Editor, "OrderType");
                DialogSteps.Click(profile.Editor, "btnAddAttribute");
                DataGridView attributes = DialogSteps.Get<DataGridView>(profile.Editor, "grdAttributes");
                // Row 0 is the existing "id" attribute, since the new one is added after it.
                // Deleting the current row therefore leaves only "NewAttribute".
                attributes.CurrentCell = attributes.Rows[0].Cells[0];
                DialogSteps.Click(profile.Editor, "btnDeleteAttributes");
                Save(profile.Owner);
                // Saved reloads the file, so this checks what FILE > Save wrote, not the in-memory
                // model.
                Assert.Equal(new[] { "NewAttribute" }, profile.Saved().GetDefinition("OrderType").Attributes.Select(p => p.Name).ToArray());

                // Delete all attributes asks first; Yes empties the list.
                Answering(DialogResult.Yes, () => DialogSteps.Click(profile.Editor, "btnDeleteAllAttributes"));
                Save(profile.Owner);
                // ContainsAttribute being false shows that every attribute, including the newly
                // added one, was removed.
                Assert.False(profile.Saved().GetDefinition("OrderType").ContainsAttribute);
                Assert.Empty(profile.Dialogs.Closed);
            }
        }

        [Fact]
        public void ProfileEditor_ElementDetail_AttributeAddedAndDeleted_TheTreeShowsTheAttributesItNowHas()
        {
            using (var profile = new EditedProfile())
            {
                // OrderType selected and expanded (@id, item): Add attribute, then the "id" row deleted.
                Select(profile.Editor, "OrderType");
                TreeView tree = DialogWatcher.Descendants(profile.Editor).OfType<TreeView>().First(p => p.Parent is CxTreeView);
                // The node is expanded before editing, so the assertions below show the tree
                // rebuilt its children without collapsing the node.
                tree.SelectedNode.Expand();
                DialogSteps.Click(profile.Editor, "btnAddAttribute");
                DataGridView attributes = DialogSteps.Get<DataGridView>(profile.Editor, "grdAttributes");
                attributes.CurrentCell = attributes.Rows[0].Cells[0];
                DialogSteps.Click(profile.Editor, "btnDeleteAttributes");

                Assert.True(tree.SelectedNode.IsExpanded);
                // The tree now lists the added attribute in place of the deleted "@id", still
                // ahead of the element "item".
                Assert.Equal(new[] { "@NewAttribute", "item" }, tree.SelectedNode.Nodes.Cast<TreeNode>().Select(p => p.Text).ToArray());
                Assert.Empty(profile.Dialogs.Closed);
            }
        }

        [Fact]
        public void ProfileEditor_ViewHierarchyAndViewType_ShowTheBaseTypesAndTheTypeInTheItemEditor()
        {
            using (var profile = new EditedProfile())
            {
                // RushOrderType > View hierarchy: its base type above it.
                Select(profile.Editor, "RushOrderType");
                DialogSteps.Click(profile.Editor, "btnViewHierarchy");
                // At this point the hierarchy window is the only form the editor owns, so Single
                // finds it.
                Form hierarchy = profile.Editor.OwnedForms.Single();
                // The hierarchy tree has one root, the base type OrderType, with the selected
                // derived type as its only child.
                TreeNode top = DialogWatcher.Descendants(hierarchy).OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single();
                Assert.Equal("OrderType", top.Text);
                Assert.Equal("RushOrderType", top.Nodes.Cast<TreeNode>().Single().Text);
                // Closing the hierarchy window before the next step keeps the editor's owned forms
                // down to the item editor about to open.
                DialogSteps.Click(hierarchy, "btnOK");

                // The element "order" > View type: the item editor on its type.
                Select(profile.Editor, "order");
                DialogSteps.Click(profile.Editor, "btnViewType");
                // The item editor is the last form the editor owns, and its selection shows the
                // element's type.
                ItemEditorControl items = DialogWatcher.Descendants(profile.Editor.OwnedForms.Last()).OfType<ItemEditorControl>().Single();
                Assert.Equal("OrderType", items.SelectedNodes.Single().Text);
                Assert.Empty(profile.Dialogs.Closed);
            }
        }

        [Fact]
        public void ItemEditor_ItemAdded_CancelDropsItAndTheCloseQuestionAppliesIt()
        {
            using (var profile = new EditedProfile())
            {
                // An item added, then Cancel: the profile has no such item; added again and the window closed: Yes applies it.
                foreach (bool cancel in new[] { true, false })
                {
                    // The element "order" > View type opens the item editor; its tree's menu > Add, a name.
                    Select(profile.Editor, "order");
                    DialogSteps.Click(profile.Editor, "btnViewType");
                    Form editor = profile.Editor.OwnedForms.Last();
                    DialogSteps.Run<CreateElementDialog>(() => TreeAction(editor, "Add"), dialog =>
                    {
                        DialogSteps.Type(dialog, "txtName", "ShipmentType");
                        dialog.AcceptButton.PerformClick();
                        return true;
                    });
                    if (cancel)
                    {
                        DialogSteps.Click(editor, "btnCancel");
                        // Schema() reads the live model, so a null here shows that Cancel never
                        // reached it.
                        Assert.Null(profile.Schema().GetDefinition("ShipmentType"));
                    }
                    else
                    {
                        // Closing the item editor asks a question titled "Close", which the
                        // watcher leaves open for the timer to answer Yes.
                        Answering(DialogResult.Yes, editor.Close);
                        Assert.NotNull(profile.Schema().GetDefinition("ShipmentType"));
                    }
                }
                Assert.Empty(profile.Dialogs.Closed);
            }
        }

        [Fact]
        public void SchematronEditor_RuleAddedAndPasted_CancelRevertsOkAppliesAndTheProfileAsksToBeSaved()
        {
            using (var profile = new EditedProfile())
            {
                // Cancel first, then OK. The OK pass therefore starts from a profile with no
                // Schematron, so exactly one is expected after it.
                foreach (bool ok in new[] { false, true })
                {
                    // ACTIONS > Schematrons...: a Schematron, its phase, pattern and rule, the rule's context typed, the rule copied and pasted.
                    var actions = (ToolStripMenuItem)DialogWatcher.Descendants(profile.Editor).OfType<MenuStrip>().First().Items["mnuMenuActions"];
                    actions.ShowDropDown();
                    actions.HideDropDown();
                    actions.DropDownItems.Cast<ToolStripItem>().Single(p => p.Text == "Schematrons...").PerformClick();
                    Form editor = profile.Editor.OwnedForms.Last();
                    // Each action adds a node under the one just added, ending on the new rule.
                    // "Add  Phase" has two spaces because it must match the menu text exactly.
                    foreach (string action in new[] { "Create New Schematron", "Add  Phase", "Add Pattern", "Add Rule" })
                    {
                        TreeAction(editor, action);
                    }
                    DialogSteps.Type(editor, "txtContext", "o:order");
                    // Copying and pasting the rule whose context was just typed gives the pattern
                    // a second rule with the same context.
                    TreeAction(editor, "Copy");
                    TreeAction(editor, "Paste");
                    DialogSteps.Click(editor, ok ? "btnOK" : "btnCancel");
                    // Profile() reads the editor's model in memory: Cancel leaves no Schematron,
                    // and OK applies one.
                    Assert.Equal(ok ? 1 : 0, profile.Profile().SchematronLibrary.Schematrons.Count);
                }

                // Closing the editor asks whether to save the changed profile: Yes saves it.
                Answering(DialogResult.Yes, profile.Editor.Close);
                SchematronPattern pattern = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(profile.Path).SchematronLibrary.Schematrons.Single().Phases.Single().Patterns.Single();
                // Two rules, the original and the pasted copy, both carry the context "o:order".
                Assert.Equal(new[] { "o:order", "o:order" }, pattern.Rules.Select(p => p.Context).ToArray());
                Assert.Empty(profile.Dialogs.Closed);
            }
        }

        /// <summary>
        /// Selects the node of that text in the tree of the XML profile editor (the items and elements under the schema).
        /// </summary>
        private static void Select(Form editor, string text)
        {
            TreeView tree = DialogWatcher.Descendants(editor).OfType<TreeView>().First(p => p.Parent is CxTreeView);
            // DocumentLibraryTests.Find looks up the node by its text among these nodes, so Select
            // works for items and elements at any depth.
            tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, text);
        }

        /// <summary>
        /// Right-click in the tree of an item or Schematron editor, then the action of that name in its menu.
        /// </summary>
        private static void TreeAction(Form editor, string action)
        {
            // The editor must contain exactly one CxTreeView.
            CxTreeView tree = DialogWatcher.Descendants(editor).OfType<CxTreeView>().Single();
            // OnMouseUp is not public, so reflection raises it with a right-button release at (5,
            // 5). That gives the control the same path a real right-click takes to its context
            // menu.
            typeof(CxTreeView).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            // The action must match exactly one item text in the context menu, or Single throws.
            ToolStripItem item = tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(p => p.Text == action);
            // The menu is closed before the item is clicked, so no context menu stays open over
            // the dialogs the action may show.
            tree.ContextMenuStrip.Close();
            item.PerformClick();
        }

        /// <summary>
        /// Runs an action that asks a question, answering it.
        /// </summary>
        private static void Answering(DialogResult answer, Action action)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                // Each tick asks DocumentLibraryTests.AnswerQuestion to give the answer, so the
                // question shown by the action gets answered while its loop runs.
                timer.Tick += (sender, e) => DocumentLibraryTests.AnswerQuestion(answer);
                timer.Start();
                // Runs the action after the timer starts, because the action does not return until
                // its question is answered. The timer is disposed once it does.
                action();
            }
        }

        /// <summary>
        /// An XML profile made from the XSD, saved to a file and opened from it in the XML profile editor (as the hub opens a
        /// local profile), FILE > Save writing back to it.
        /// </summary>
        private sealed class EditedProfile : IDisposable
        {
            public EditedProfile()
            {
                // System.IO.Path is written out in full because the Path property of this class
                // hides the type name inside it.
                string xsd = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xsd");
                File.WriteAllText(xsd, XSD);
                // The profile file takes the XSD's temporary name with a .cxpx extension, so each
                // instance gets its own file.
                Path = System.IO.Path.ChangeExtension(xsd, ".cxpx");
                using (Stream stream = File.Create(Path))
                {
                    // XmlSchemaReader builds the profile straight from the XSD, and the package is
                    // written to the stream before the using block closes it.
                    SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(XmlSchemaReader.ReadSpecificationDefinition(xsd), stream);
                }
                File.Delete(xsd);
                // Owner and Dialogs are created by their property initializers before this
                // constructor body runs, so the watcher is already in place when the editor opens.
                Owner.Show();
                Presenter = Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowProfileEditor(Owner, true);
                Presenter.OpenExistingProfile(new OpenSaveEntry(Path));
                // The editor window is the last form Owner owns once the profile is open.
                Editor = Owner.OwnedForms.Last();
            }

            public string Path { get; }
            public Form Owner { get; } = new Form();
            public Form Editor { get; }
            public ProfileEditorControlPresenter Presenter { get; }
            /// <summary>
            /// Closes and keeps any box but the questions the tests answer (titled "Attributes" and "Close").
            /// </summary>
            public DialogWatcher Dialogs { get; } = new DialogWatcher(open => !(open is Almevan.Shared.UI.MessageBox) || open.Text == "Attributes" || open.Text == "Close");

            /// <summary>
            /// The profile being edited.
            /// </summary>
            public SpecificationDefinitionXml Profile()
            {
                // Returns the live model behind the editor view, including edits not yet saved.
                return DialogWatcher.Descendants(Editor).OfType<IProfileEditorControlView>().Single().SpecificationDefinitionModel.SpecificationDefinition;
            }

            /// <summary>
            /// The schema of the profile being edited.
            /// </summary>
            public SpecificationSchema Schema()
            {
                return Profile().Schemas.Single().SpecificationSchema;
            }

            /// <summary>
            /// The schema of the profile as saved.
            /// </summary>
            public SpecificationSchema Saved()
            {
                // Reloads the package from Path, so it reflects only what has been saved.
                return SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(Path).Schemas.Single().SpecificationSchema;
            }

            public void Dispose()
            {
                // The watcher is disposed before the windows, then the forms are disposed, then
                // the profile file is deleted.
                Dialogs.Dispose();
                DisposeWithOwnedForms(Owner);
                File.Delete(Path);
            }

            /// <summary>
            /// Disposes a form and the forms it owns (the editors and dialogs opened from it).
            /// </summary>
            private static void DisposeWithOwnedForms(Form form)
            {
                // Owned forms are disposed depth-first, each before its owner, so nested editors
                // and dialogs go too.
                foreach (Form owned in form.OwnedForms)
                {
                    DisposeWithOwnedForms(owned);
                }
                form.Dispose();
            }
        }

        /// <summary>
        /// FILE > Save in the last XML profile editor opened.
        /// </summary>
        private static void Save(Form owner)
        {
            // Uses the most recently opened form that owner owns. When two editors are open, the
            // later one is saved.
            var menu = DialogWatcher.Descendants(owner.OwnedForms.Last()).OfType<MenuStrip>().First();
            // MenuItems goes over the menu strip's items, and exactly one must be named
            // mnuMenuFileSave.
            DialogWatcher.MenuItems(menu.Items).Single(p => p.Name == "mnuMenuFileSave").PerformClick();
        }

        /// <summary>
        /// A fake view whose open dialog always returns the path given to its constructor, whatever
        /// title or filter is asked for.
        /// </summary>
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
                // The fixed path is returned as though the user had picked it in the dialog.
                return new OpenDialogResult(_path);
            }
        }
    }
}

/*
 * Tests the XML de-identification feature, first through its presenters and then through the real
 * window. The first test builds the presenters on FakeView proxies, whose Show methods hand back
 * prepared child presenters, and de-identifies a temporary CDA file. The other tests show the
 * window owned by a plain Form and drive its menus, grids and buttons, some of them through
 * non-public members reached by reflection. Modal dialogs are answered by a WinForms Timer that
 * ticks while the modal loop runs. Each test builds a DialogWatcher over the forms it expects,
 * asserts at the end that its Closed list is empty, and deletes its temporary files in a finally
 * block. The collection attribute makes xUnit run these tests one after another, never in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;
using RemotingMessage = System.Runtime.Remoting.Messaging.IMessage;
using System.Runtime.Remoting.Proxies;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.UI;
using Xunit;
using ConfigureWebService = Almevan.Cloak.Common.ConfigureWebService;
using WebServiceStatistics = Almevan.Cloak.Common.WebServiceStatistics;

namespace Almevan.Tests
{
    /// <summary>
    /// The XML de-identification job of the XML module: a CDA document de-identified with fields added in the settings grid;
    /// Workgroup's window with its rules edited in its grid.
    /// </summary>
    [Collection("De-identification (one temporary dictionary per application)")]
    public class XmlDeIdentifierTests
    {
        /// <summary>
        /// A minimal CDA document holding a patient id extension, a given and family name and a
        /// birth time. The tests check which of these values the rules replace and which they keep.
        /// </summary>
        private const string CDA = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><recordTarget><patientRole><id extension=\"123456\" root=\"1.2.3\"/>"
            + "<patient><name><given>Jane</given><family>Doe</family></name><birthTime value=\"19800102\"/></patient></patientRole></recordTarget></ClinicalDocument>";

        /// <summary>
        /// Presenter-level test. The views are proxies, so no window is shown and no dialog needs
        /// answering.
        /// </summary>
        [Fact]
        public void DeIdentify_FieldsAddedAsRows_ReplaceThePatientIdAndNameAndMarkTheParts()
        {
            // A GUID-named temporary file keeps parallel runs apart, and the finally block deletes
            // it even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, CDA);

            try
            {
                // The before-list view is kept in a variable because its MessageList is checked at
                // the end for the parts the rules marked.
                var beforeView = FakeView.Create<IMessageListControlView>();
                var before = new MessageListControlPresenter();
                before.RegisterView(beforeView, null);
                var after = new MessageListControlPresenter();
                after.RegisterView(FakeView.Create<IMessageListControlView>(), null);
                var settingsView = FakeView.Create<IDeIdentificationSettingsControlView>();
                var settings = new DeIdentificationSettingsControlPresenter();
                settings.RegisterView(settingsView, null);

                var presenter = new DeIdentifierControlPresenter();
                // The dictionary keys are the view's method names. When the de-identifier
                // presenter calls ShowDeIdentificationSettings or ShowMessageList* on its view,
                // FakeView returns these child presenters.
                presenter.RegisterView(FakeView.Create<IDeIdentifierControlView>(new Dictionary<string, object>
                {
                    { "ShowDeIdentificationSettings", settings },
                    { "ShowMessageListBefore", before },
                    { "ShowMessageListAfter", after },
                }), new System.Resources.ResourceManager("Almevan.Shared.Xml.UI.Resources.Resource", typeof(Almevan.Shared.Xml.UI.DeIdentifierControl).Assembly));

                // After this call the settings view's DeIdentificationSettings holds whatever the
                // settings presenter assigned to it through the fake setter. Adding rows to it
                // therefore changes the rules the de-identifier uses.
                presenter.StartNewDeIdentificationSettings(false);
                // The id extension gets 9 random digits, and each child of the patient's name gets
                // 9 uppercase letters (see Field).
                settingsView.DeIdentificationSettings.Fields.Add(new DeIdentificationFieldModel(Field("//*[local-name()='patientRole']/*[local-name()='id']/@extension", true, false)));
                settingsView.DeIdentificationSettings.Fields.Add(new DeIdentificationFieldModel(Field("//*[local-name()='patient']/*[local-name()='name']/*", false, true)));
                presenter.OpenMessages(new List<OpenSaveEntry> { new OpenSaveEntry(path) });
                // DeIdentify returns one result per opened message, so the single file here must
                // give exactly one result.
                List<MessageDeIdentificationResult> results = presenter.DeIdentify();

                MessageDeIdentificationResult result = Assert.Single(results);
                string deIdentified = result.Message.GetXmlDocument().OuterXml;
                Assert.DoesNotContain("Jane", deIdentified);
                Assert.DoesNotContain("Doe", deIdentified);
                // No rule targets birthTime, so its value must pass through unchanged. This proves
                // that only the selected nodes are replaced.
                Assert.Contains("19800102", deIdentified);
                Assert.DoesNotContain("123456", deIdentified);
                Assert.Contains("ClinicalDocument", deIdentified);

                Assert.Single(after.GetDisplayedMessages());
                // The before list must flag the single message as containing special parts, which
                // are the nodes the rules matched.
                Assert.True(Assert.Single(beforeView.MessageList.MessagesWithSpecialParts).ContainsSpecialParts);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Full window test covering default CDA rules, edits in the rules grid, a refused
        /// destination, and the report saved after the documents are written.
        /// </summary>
        [Fact]
        public void DeIdentifyClicked_TwoCdaFilesWithTheDefaultRules_WritesThemIntoTheFolderPickedWithTheReport()
        {
            // The "N" format gives a GUID without hyphens. The whole folder, with its source and
            // target directories and the report, is removed recursively in the finally block.
            string folder = Path.Combine(Path.GetTempPath(), "xmldeid-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(folder, "source");
            string target = Path.Combine(folder, "target");
            string reportPath = Path.Combine(folder, "report.pdf");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "a.xml"), CDA);
            // b.xml has an author too, whose name the rules First Name and Last Name only take.
            File.WriteAllText(Path.Combine(source, "b.xml"), CDA.Replace("Jane", "Mary").Replace("</recordTarget>",
                "</recordTarget><author><assignedAuthor><assignedPerson><name><given>Al</given><family>Smith</family></name></assignedPerson></assignedAuthor></author>"));

            var form = new Form();
            // This stays null until the window is found, so the finally block's window?.Dispose()
            // is harmless if the test fails earlier.
            Form window = null;
            var boxes = new List<string>();
            // Message boxes are answered while de-identifying; one shown before (an error) is closed and kept.
            bool answering = false;
            // The predicate chooses the forms the watcher covers: the owner form, forms it owns,
            // common dialogs, and message boxes only once answering is set. A message box shown
            // before that point falls outside the predicate.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || (answering && p is Almevan.Shared.UI.MessageBox) || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Workgroup's XML de-identification window: File > Open default rules (CDA), File > Open messages with both files.
                Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(form);
                // ShowDeIdentificationControl opens the window as a form owned by form, so Single
                // both finds it and asserts that nothing else opened.
                window = form.OwnedForms.Single();
                ToolStripMenuItem file = DialogWatcher.Descendants(window).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().First();
                DialogWatcher.MenuItems(file.DropDownItems).Single(p => p.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                int ticks = 0;
                // A modal dialog keeps pumping messages, so this timer's Tick still runs while
                // PerformClick is blocked. It answers the open dialog with both file names.
                // Disposing the timer after the click returns stops further ticks.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(source, "\"a.xml\" \"b.xml\"", ref ticks);
                    timer.Start();
                    DialogWatcher.MenuItems(file.DropDownItems).Single(p => p.Name == "mnuMenuFileOpenMessage").PerformClick();
                }

                // Each rule selected in the rules grid shows its generator below it (its type), the rules unchanged.
                var grid = DialogWatcher.Descendants(window).OfType<Telerik.WinControls.UI.RadGridView>().Single(p => p.Name == "grdFields");
                // The rules grid must be laid out with real height, not collapsed.
                Assert.True(grid.Height > 100);
                var settings = DialogWatcher.Descendants(window).OfType<IDeIdentificationSettingsControlView>().Single().DeIdentificationSettings;
                // Serialises the underlying settings to XML. Comparing the strings before and
                // after the selection loop shows that selecting rows never writes back into the
                // rules.
                Func<string> rules = () =>
                {
                    var writer = new StringWriter();
                    new XmlSerializer(typeof(Almevan.Shared.Xml.DeIdentificationSettings)).Serialize(writer, settings.Settings);
                    return writer.ToString();
                };
                string before = rules();
                Func<string, ComboBox> select = name =>
                {
                    // Setting CurrentRow selects the rule. The type combo box is looked up afresh
                    // each time and then shows that rule's generator.
                    grid.CurrentRow = grid.Rows.First(p => ((DeIdentificationFieldModel)p.DataBoundItem).Name == name);
                    return DialogWatcher.Descendants(window).OfType<ComboBox>().Single(p => p.Name == "cbxType");
                };
                foreach (DeIdentificationFieldModel rule in settings.Fields)
                {
                    // For each rule, the combo box must show the type of the generator's first
                    // variable.
                    Assert.Equal(rule.Field.Generator.Variables[0].Type, select(rule.Name).SelectedValue);
                }
                Assert.Equal(before, rules());

                // Last Name made Static with a value typed, the birth time's output format changed, the patient's id number disabled.
                ComboBox type = select("Last Name");
                type.SelectedValue = VariableType.Static;
                // Setting SelectedValue in code does not raise SelectionChangeCommitted, which
                // fires only for user changes. The protected raiser is therefore invoked through
                // reflection, so the window reacts as it would to a user's pick.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(type, new object[] { EventArgs.Empty });
                DialogSteps.Get<TextBox>(window, "txtValueContent").Text = "ANONYMOUS";
                select("Patient Date/Time Of Birth");
                DialogSteps.Get<ComboBox>(window, "cbxDateFormat").SelectedValue = "yyyy-MM-dd";
                select("Patient Id Number");
                // Unticking Enabled on the Patient Id Number row leaves the id out of
                // de-identification. The assertion on extension="123456" below relies on this.
                grid.CurrentRow.Cells["Enabled"].Value = false;

                // De-identify into the source folder is refused; into another folder, both documents are written and the report saved.
                System.Windows.Forms.Button deIdentify = DialogWatcher.Descendants(window).OfType<System.Windows.Forms.Button>().Single(p => p.Name == "btnDeIdentify");
                // From here on, message boxes count as expected: Answer clicks them and records
                // their text.
                answering = true;
                // The first pass picks the source folder itself, which the window refuses with a
                // message box. The second pass picks target, where both files are written and the
                // report prompt follows.
                foreach (string destination in new[] { source, target })
                {
                    // The tick count is shared by reference with the dialog helpers, so it is
                    // cleared before each click.
                    ticks = 0;
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (sender, e) => Answer(destination, reportPath, boxes, ref ticks);
                        timer.Start();
                        deIdentify.PerformClick();
                    }
                }

                Assert.Contains(boxes, p => p.Contains("Source folder must differ from destination folder"));
                // Ordering the names makes the comparison independent of the order in which
                // Directory.GetFiles lists them.
                Assert.Equal(new[] { "a.xml", "b.xml" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(p => p));
                string written = File.ReadAllText(Path.Combine(target, "b.xml"));
                Assert.Contains("ClinicalDocument", written);
                Assert.DoesNotContain("Mary", written);
                // The Last Name rule was made Static with "ANONYMOUS", so the family name is that
                // fixed text rather than random letters.
                Assert.Contains("<family>ANONYMOUS</family>", written);
                // The date format was changed to yyyy-MM-dd, so the birth time must now match
                // four, two and two digits joined by hyphens.
                Assert.Matches("<birthTime value=\"\\d{4}-\\d{2}-\\d{2}\"", written);
                Assert.Contains("extension=\"123456\"", written);
                Assert.Contains(boxes, p => p.Contains("Do you want to save a report of the De-Identified messages?"));
                Assert.True(new FileInfo(reportPath).Length > 0);
                // Any covered form that closed outside the test's own answers would appear in
                // Closed and fail the test here.
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                window?.Dispose();
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Checks that the generator panel follows the row selected on whichever tab is active.
        /// </summary>
        [Fact]
        public void DeIdentificationSettings_DataTypeSelectedAndTabSwitched_ShowTheGeneratorOfTheRowShown()
        {
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form);
            try
            {
                Form window = ShowDefaultRules(form);
                var fields = DialogWatcher.Descendants(window).OfType<Telerik.WinControls.UI.RadGridView>().Single(p => p.Name == "grdFields");
                var dataTypes = DialogWatcher.Descendants(window).OfType<Telerik.WinControls.UI.RadGridView>().Single(p => p.Name == "grdDataTypes");
                var tabs = DialogWatcher.Descendants(window).OfType<Almevan.Shared.UI.TabControl>().Single(p => p.Name == "tabControlSettings");
                Control generator = DialogWatcher.Descendants(window).First(p => p.Name == "panGeneratorSettings");
                Func<object> type = () => DialogWatcher.Descendants(window).OfType<ComboBox>().Single(p => p.Name == "cbxType").SelectedValue;
                fields.CurrentRow = fields.Rows.First(p => ((DeIdentificationFieldModel)p.DataBoundItem).Name == "Last Name");
                // The Last Name rule's generator type is remembered so it can be compared after
                // switching tabs.
                object lastNameType = ((DeIdentificationFieldModel)fields.CurrentRow.DataBoundItem).Field.Generator.Variables[0].Type;

                // The Data types tab with no data type: no generator; a data type added and selected: its generator.
                tabs.SelectedIndex = 1;
                Assert.False(generator.Visible);
                // The protected add handler is invoked through reflection, as the grid's add
                // button would call it, to append one data type row.
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dataTypes, new object[] { dataTypes, EventArgs.Empty });
                dataTypes.CurrentRow = dataTypes.Rows[0];
                Assert.True(generator.Visible);
                object dataTypeType = ((DeIdentificationDataTypeModel)dataTypes.CurrentRow.DataBoundItem).Entry.Generator.Variables[0].Type;
                Assert.Equal(dataTypeType, type());
                // The types must differ, or the check after the tab switch could not tell the two
                // rows apart.
                Assert.NotEqual(lastNameType, dataTypeType);

                // Back to the Fields tab: the generator of Last Name, still selected there.
                tabs.SelectedIndex = 0;
                Assert.True(generator.Visible);
                Assert.Equal(lastNameType, type());
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.OwnedForms.ToList().ForEach(p => p.Dispose());
                form.Dispose();
            }
        }

        [Fact]
        public void DeIdentificationSettings_HeaderCheckBoxesMenusAndDrop_TickCopySaveAndReopenTheRules()
        {
            // The rules file goes in a unique temporary folder that the finally block deletes with
            // all its contents.
            string folder = Path.Combine(Path.GetTempPath(), "xmldeidrules-" + Guid.NewGuid().ToString("N"));
            string rules = Path.Combine(folder, "rules.cxdx");
            Directory.CreateDirectory(folder);
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form window = ShowDefaultRules(form);
                var fieldsGrid = DialogWatcher.Descendants(window).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdFields");
                var dataTypesGrid = DialogWatcher.Descendants(window).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdDataTypes");
                // The model is read anew at each use, so after the rules are reopened the checks
                // see whatever model the view then holds.
                DeIdentificationSettingsModel settings() => DialogWatcher.Descendants(window).OfType<IDeIdentificationSettingsControlView>().Single().DeIdentificationSettings;
                int count = settings().Fields.Count;

                // The header check boxes untick every field, then every data type.
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dataTypesGrid, new object[] { dataTypesGrid, EventArgs.Empty });
                fieldsGrid.OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(false));
                dataTypesGrid.OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(false));
                Assert.All(settings().Settings.Fields, p => Assert.False(p.Enabled));
                Assert.False(Assert.Single(settings().Settings.DataTypes).Enabled);

                // Right-click > Copy on the first field and on the data type.
                ContextMenu(fieldsGrid, settings().Fields[0], "Copy").PerformClick();
                ContextMenu(dataTypesGrid, settings().DataTypes[0], "Copy").PerformClick();
                Assert.StartsWith(settings().Fields[0].Name, settings().Fields[count].Name);
                Assert.Equal(2, settings().DataTypes.Count);

                // Right-click > Save De-Identification settings..., the rules emptied, then Open De-Identification settings...: all back.
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    // The save dialog is given the full path with no folder. The open dialog later
                    // is given the folder and the file name separately.
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(null, rules, ref ticks);
                    timer.Start();
                    ContextMenu(fieldsGrid, null, "Save De-Identification settings...").PerformClick();
                }
                // Emptying the fields proves that the reopened rules come from the file and not
                // from the grid.
                settings().Fields.Clear();
                ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(folder, "rules.cxdx", ref ticks);
                    timer.Start();
                    ContextMenu(dataTypesGrid, null, "Open De-Identification settings...").PerformClick();
                }
                // count + 1, because the copy made above was saved with the original fields.
                Assert.Equal(count + 1, settings().Fields.Count);
                Assert.Equal(2, settings().DataTypes.Count);

                // The rules file dropped on the fields grid opens it too.
                settings().Fields.Clear();
                // A FileDrop data object carries the rules path, as Explorer would when a file is
                // dropped on the grid.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { rules }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                // OnDragDrop is protected on Control, so it is invoked through reflection to run
                // the grid's drop handling without a real drag.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fieldsGrid, new object[] { drop });
                Assert.Equal(count + 1, settings().Fields.Count);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.OwnedForms.ToList().ForEach(p => p.Dispose());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Checks that the before and after lists of the view example stay scrolled together.
        /// </summary>
        [Fact]
        public void ViewExample_ListScrolled_TheOtherListFollows()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmldeidscroll-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The 80 title elements make the tree tall enough to scroll, so the values 30 and 10
            // fall within the scroll range.
            File.WriteAllText(Path.Combine(folder, "long.xml"), "<ClinicalDocument xmlns=\"urn:hl7-org:v3\">" + string.Concat(Enumerable.Range(1, 80).Select(p => "<title>Line " + p + "</title>")) + "</ClinicalDocument>");
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form);
            try
            {
                // The window opened on a document (as Workgroup opens one from the library), with the default rules.
                form.Show();
                Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(form).OpenMessage(new OpenSaveEntry(Path.Combine(folder, "long.xml")));
                Form window = form.OwnedForms.Single();
                FileMenuItem(window, "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                DialogWatcher.Descendants(window).OfType<System.Windows.Forms.Button>().Single(p => p.Name == "btnViewExample").PerformClick();
                List<Telerik.WinControls.UI.RadTreeView> trees = DialogWatcher.Descendants(window).OfType<Almevan.Shared.Xml.UI.MessageListControl>()
                    .Select(p => DialogWatcher.Descendants(p).OfType<Telerik.WinControls.UI.RadTreeView>().Single()).ToList();
                // Expanding each root node shows the lines, which gives each scroll bar a range to
                // move in.
                trees.ForEach(p => p.Nodes[0].Expand());

                // The list before scrolled down: the list after shows the same lines; and back the other way.
                trees[0].VScrollBar.Value = 30;
                Assert.Equal(30, trees[1].VScrollBar.Value);
                trees[1].VScrollBar.Value = 10;
                Assert.Equal(10, trees[0].VScrollBar.Value);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.OwnedForms.ToList().ForEach(p => p.Dispose());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Workgroup's XML de-identification window with File > Open default rules (CDA) clicked.
        /// </summary>
        private static Form ShowDefaultRules(Form form)
        {
            // The owner form is shown first so the de-identification window opens as a form it
            // owns.
            form.Show();
            Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(form);
            Form window = form.OwnedForms.Single();
            FileMenuItem(window, "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
            return window;
        }

        /// <summary>
        /// The item of the window's File menu.
        /// </summary>
        private static ToolStripItem FileMenuItem(Form window, string name)
        {
            // The File menu is taken to be the first top-level item of the window's single
            // MenuStrip.
            ToolStripMenuItem file = DialogWatcher.Descendants(window).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().First();
            return DialogWatcher.MenuItems(file.DropDownItems).Single(p => p.Name == name);
        }

        /// <summary>
        /// The item of the grid's right-click menu on a row (or below the rows).
        /// </summary>
        private static ToolStripMenuItem ContextMenu(Almevan.Shared.UI.CxGridView grid, object row, string text)
        {
            // The non-public ShowCtxActions builds the grid's context menu for a row, or for the
            // space below the rows when row is null. The strip is closed at once, and the caller
            // clicks the returned item directly.
            typeof(Almevan.Shared.UI.CxGridView).GetMethod("ShowCtxActions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Almevan.Shared.UI.Presentation.GridViewSelectionType.Row, null, row });
            grid.ContextMenuStrip.Close();
            return grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(p => p.Text == text);
        }

        /// <summary>
        /// Picks the folder in the folder dialog, the report's path in the save dialog, and answers Yes (or OK) to a box, keeping its texts.
        /// </summary>
        private static void Answer(string destination, string reportPath, List<string> boxes, ref int ticks)
        {
            // Runs on each timer tick. A visible common dialog is answered first; otherwise the
            // first visible message box is.
            Form common = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.Visible && p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            if (common != null)
            {
                // The dialog form's private owner field tells a folder browser, which gets the
                // destination, from the save dialog, which gets the report path.
                if (common.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(common) is FolderBrowserDialog)
                {
                    XmlSearchAndFilterTests.AnswerFolderDialog(destination, ref ticks);
                }
                else
                {
                    DocumentLibraryTests.AnswerOpenDialog(reportPath, ref ticks);
                }
                // Only one dialog is answered per tick. A message box waiting behind it is handled
                // on a later tick.
                return;
            }
            Almevan.Shared.UI.MessageBox box = Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().FirstOrDefault(p => p.Visible);
            if (box != null)
            {
                // The text of every control in the box is joined, so the test can search the
                // collected strings for the message wording.
                boxes.Add(string.Join(" ", DialogWatcher.Descendants(box).Select(p => p.Text)));
                // The shared tick count is cleared after each box, so the count restarts for
                // whatever dialog comes next.
                ticks = 0;
                // The first button whose result is Yes or OK accepts the box. It answers Yes to
                // saving the report and OK to the folder error.
                DialogWatcher.Descendants(box).OfType<System.Windows.Forms.Button>().First(p => p.DialogResult == DialogResult.Yes || p.DialogResult == DialogResult.OK).PerformClick();
            }
        }

        /// <summary>
        /// The XML de-identification window's Tools > Options: the reference profile is picked among the library's XML profiles
        /// and kept, on OK, as the XML reference profile, with which the XML message editor then opens.
        /// </summary>
        [Fact]
        public void Options_ReferenceProfile_IsPickedAmongTheLibrarysXmlProfilesAndIsTheXmlMessageEditorsProfile()
        {
            var form = new Form();
            using (var library = new ProfileLibrary())
            {
                // The library holds an XML profile beside its HL7 one.
                LibraryDocument profile = library.AddXmlProfile("order.cxpx");
                try
                {
                    form.Show();
                    Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(form);
                    ToolStripItem options = DialogWatcher.MenuItems(DialogWatcher.Descendants(form.OwnedForms.Single()).OfType<MenuStrip>().Single().Items).Single(p => p.Name == "mnuMenuToolsOptions");
                    // The callback returns false until the profile tree exists and has nodes. It
                    // returns true once the profile is picked and OK clicked.
                    DialogSteps.Run<Almevan.CloakXml.Shared.Option>(options.PerformClick, dialog =>
                    {
                        TreeView tree = DialogWatcher.Descendants(dialog).OfType<TreeView>().SingleOrDefault();
                        if (tree == null || tree.Nodes.Count == 0)
                        {
                            return false;
                        }
                        DialogWatcher.Descendants(dialog).OfType<CheckBox>().Single(p => p.Name == "chkUseReferenceSpecification").Checked = true;
                        // Single asserts that the first root node holds exactly one child, which
                        // is the XML profile the library added.
                        tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
                        DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(p => p.Name == "btnOK").PerformClick();
                        return true;
                    });

                    // The app setting keeps the chosen profile's Id, not its name.
                    Assert.Equal(profile.Id, Almevan.Shared.ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationXmlId));
                    // The XML message editor opened then validates against it.
                    Almevan.Shared.Xml.UI.NavigationManager.Instance.ShowMessageEditor(form, true, true);
                    // The editor just opened is the last form owned by form, and its label shows
                    // the profile's file name.
                    Assert.Equal("order.cxpx", DialogWatcher.Descendants(form.OwnedForms.Last()).OfType<Label>().Single(p => p.Name == "lblSpecificationName").Text);
                }
                finally
                {
                    form.OwnedForms.ToList().ForEach(p => p.Dispose());
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// The XML de-identification window's File > Configure WebService...: the rules exported (one deleted) are what the
        /// Cloak service holds until reset to its defaults; its statistics show the calls counted; its licence is refused.
        /// </summary>
        [Fact]
        public void ConfigureWebService_ExportsTheRulesResetsAndShowsTheCallsCounted()
        {
            // The dialog watcher is disposed before the service, since using blocks dispose in
            // reverse order.
            using (var service = new WebServicesStandIn())
            using (var dialogs = new DialogWatcher(f => f is GenericDialog || f is ConfigureWebService || f is WebServiceStatistics || f is ManageWebServiceLicense))
            {
                // With no owner, the window is found among the open forms as the single
                // GenericDialog.
                Almevan.CloakXml.Shared.NavigationManager.Instance.ShowDeIdentificationControl(null);
                GenericDialog window = Application.OpenForms.OfType<GenericDialog>().Single();
                try
                {
                    var control = DialogWatcher.Descendants(window).OfType<Almevan.CloakXml.Shared.DeIdentificationControl>().Single();
                    List<ToolStripItem> menu = DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).ToList();
                    menu.Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                    BindingList<DeIdentificationFieldModel> fields = DialogWatcher.Descendants(window).OfType<IDeIdentificationSettingsControlView>().Single().DeIdentificationSettings.Fields;
                    // Removing one field makes the exported rule count differ from the default
                    // count, so export and reset can be told apart in the service's log.
                    fields.RemoveAt(0);

                    menu.Single(item => item.Name == "mnuMenuFileConfigureWebService").PerformClick();
                    // WaitFor polls until the configure form exists and has its data loaded, then
                    // returns it.
                    ConfigureWebService configure = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<ConfigureWebService>().SingleOrDefault(f => f.ConfigureWebServiceData != null));
                    DialogWatcher.Descendants(configure).Single(c => c.Name == "txtUrl").Text = service.CloakServiceUrl;
                    DialogWatcher.ClickLink(configure, "btnExport");
                    DialogWatcher.ClickLink(configure, "btnResetToDefault");
                    DialogWatcher.ClickLink(configure, "btnClearCache");
                    DialogWatcher.ClickLink(configure, "btnGetStatistics");
                    WebServiceStatistics statistics = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<WebServiceStatistics>().SingleOrDefault(f => f.WebServiceStatisticsData != null));
                    // "4" counts the export, reset and cache clearing, logged as calls 1 to 3,
                    // plus the statistics request itself.
                    Assert.Equal("4", DialogWatcher.Descendants(statistics).Single(c => c.Name == "txtNbCalls").Text);
                    statistics.Close();
                    DialogWatcher.ClickLink(configure, "btnManageLicense");
                    ManageWebServiceLicense license = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<ManageWebServiceLicense>().SingleOrDefault());
                    // The licence form's record is read only after the service has logged the
                    // licence request.
                    DialogWatcher.WaitFor(() => service.Lines.FirstOrDefault(line => line.StartsWith("Cloak GetServerLicense")));
                    // The server's licence record, with no key.
                    Assert.Empty(DialogWatcher.WaitFor(() => license.ServiceLicense).Key);
                    license.Close();
                    configure.Close();

                    List<string> lines = service.Lines;
                    // The default count is taken from the CDA defaults themselves rather than
                    // written as a number, so the reset check follows any change to them.
                    int defaults = Almevan.Shared.Xml.DeIdentificationSettings.CreateDefaultDeIdentificationSettingsCDA().Fields.Count;
                    // The trailing comma after the count stops a prefix match. With 12 rules, "XML
                    // rules 1," does not match "XML rules 12,".
                    Assert.Contains(lines, line => line.StartsWith("Cloak SetXmlDeIdentificationSettings: call 1,") && line.Contains("XML rules " + fields.Count + ","));
                    Assert.Contains(lines, line => line.StartsWith("Cloak ResetToDefault: call 2,") && line.Contains("XML rules " + defaults + ","));
                    Assert.Contains(lines, line => line.StartsWith("Cloak ClearCache: call 3,"));
                    Assert.Empty(dialogs.Closed);
                }
                finally
                {
                    window.Dispose();
                }
            }
        }

        /// <summary>A de-identification field replacing the value at an XPath with 9 random digits or letters.</summary>
        private static DeIdentificationField Field(string xPath, bool digits, bool letters)
        {
            // The rule is named by its own XPath. LimitationMin and LimitationMax of 9 fix the
            // length at 9. digits and letters choose digits or uppercase letters, and lowercase
            // and special characters are never used.
            return new DeIdentificationField
            {
                Enabled = true,
                Name = xPath,
                XPath = xPath,
                Generator = new Generator
                {
                    Format = string.Empty,
                    ValueType = GeneratorValueType.STRING,
                    Variables = new List<Variable>
                    {
                        new StringVariable { LimitationMin = 9, LimitationMax = 9, IncludeDigit = digits, IncludeUppercaseLetter = letters, IncludeLowercaseLetter = false, IncludeSpecialCharacter = false, AllowNull = false }
                    }
                }
            };
        }

        /// <summary>A view of the XML module: properties keep what is set, the Show methods return the given presenters.</summary>
        private class FakeView : RealProxy
        {
            /// <summary>
            /// The caller's dictionary is used as it is, without a copy. Values set through the
            /// proxy are therefore written into the same dictionary the caller passed.
            /// </summary>
            private readonly Dictionary<string, object> _values;

            private FakeView(Type type, Dictionary<string, object> values) : base(type)
            {
                _values = values;
            }

            public static T Create<T>(Dictionary<string, object> values = null)
            {
                // The transparent proxy is typed as the interface T, and every member call on it
                // is routed to Invoke.
                return (T)new FakeView(typeof(T), values ?? new Dictionary<string, object>()).GetTransparentProxy();
            }

            /// <summary>
            /// Setters store their value under the property name. Getters and other methods look up
            /// their own name and ignore their arguments.
            /// </summary>
            public override RemotingMessage Invoke(RemotingMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                object result = null;

                // For example, set_MessageList stores its argument under "MessageList", and a
                // later get_MessageList returns it.
                if (method.Name.StartsWith("set_"))
                {
                    _values[method.Name.Substring(4)] = call.Args[0];
                }
                else if (!_values.TryGetValue(method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name, out result)
                         && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                {
                    // When the name is missing and the return type is a value type, its default is
                    // returned, for example false for bool or 0 for int, because a null could not
                    // be unboxed. Reference types get null.
                    result = Activator.CreateInstance(method.ReturnType);
                }

                // No out or ref arguments are returned, hence null and 0.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}

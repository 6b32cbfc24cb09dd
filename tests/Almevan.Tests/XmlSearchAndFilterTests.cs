/*
 * Drives the XML search-and-filter window through its menus, grids and dialogs, the way a user
 * would, and checks what it lists, counts and saves. Each UI test writes small order documents
 * into a fresh temp folder and opens the window as an owned form of a shown test form. A Windows
 * Forms timer answers each modal file or folder dialog, because its ticks still run inside the
 * dialog's message loop while the menu click that opened it is blocked. A DialogWatcher records
 * any other box that opens, so most tests end by expecting its list to be empty. Two tests call
 * XmlMessageFilter.FilterMessages directly, without the window. Each finally block closes the
 * windows, disposes the form and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The XML search-and-filter job of the XML module (Workgroup), as the library hub opens it behind the licence check.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class XmlSearchAndFilterTests
    {
        /// <summary>
        /// Three orders: order0 is SMITH/NEW, order1 is DOE/NEW and order2 is SMITH/CANCELLED. Only
        /// order0 passes patient = SMITH And status = NEW, so every later check expects that one
        /// file.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessagesWithTwoFiltersJoinedByAnd_ListsAndSavesOnlyTheMessagesMatchingBoth()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder
            // and finds no files left from an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "xmlfilter-" + Guid.NewGuid().ToString("N"));
            string results = Path.Combine(folder, "results");
            // CreateDirectory also creates any missing parent, so this one call makes both the
            // folder and its results subfolder.
            Directory.CreateDirectory(results);
            string[] names = { "SMITH", "DOE", "SMITH" };
            string[] statuses = { "NEW", "NEW", "CANCELLED" };
            // Select is lazy, so the ToList at the end is what writes the three files now, before
            // any dialog asks for them. The index pairs names[i] with statuses[i].
            var entries = names.Select((name, index) =>
            {
                string path = Path.Combine(folder, "order" + index + ".xml");
                File.WriteAllText(path, "<order><patient>" + name + "</patient><status>" + statuses[index] + "</status></order>");
                return new OpenSaveEntry(path);
            }).ToList();

            var form = new Form();
            // Judging by the tests' own use, forms matching this predicate are left alone: the
            // test form, the windows it owns, and the file dialog's form. Any other form, such as
            // an error box, is closed and its text is kept in Closed.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Tools > Search and filter XML, then File > Open > Messages... with the three files picked.
                Almevan.PinpointXml.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(form);
                // Single fails if opening the tool gave the form no owned window, or more than
                // one.
                Form dialog = form.OwnedForms.Single();
                MessageFilterControl filterControl = DialogWatcher.Descendants(dialog).OfType<MessageFilterControl>().Single();
                // One counter serves all three dialogs, so each later block sets it back to zero
                // before its timer starts.
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    // The timer fires every 200 ms while PerformClick below is blocked in the
                    // modal open dialog. The file names go in quoted and space-separated, as a
                    // multi-selection is typed in a file name box.
                    timer.Tick += (sender, e) => AnswerOpenDialog(folder, "\"order0.xml\" \"order1.xml\" \"order2.xml\"", ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileOpen", "mnuMenuFileOpenMessage").PerformClick();
                }
                // The picked files are sorted before the comparison, so the test does not depend
                // on the order in which the control keeps them. The entries are already in order0
                // to order2 order.
                Assert.Equal(entries.Select(p => p.LocalFullName), filterControl.MessageFilter.Files.Select(p => p.LocalFullName).OrderBy(p => p));

                // Two data filters added in the grid (Add, then the row's cells), the second joined by And.
                DataFilterControl dataFilterControl = DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single();
                // The first row gets OperatorType.None because there is no row before it to join.
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", "SMITH");
                AddDataFilter(dataFilterControl, OperatorType.And, "/order/status", "NEW");
                // The list is read only after Refresh is pressed, so the filters entered above
                // have taken effect.
                DialogWatcher.Descendants(filterControl).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();

                MessageListControl messageList = DialogWatcher.Descendants(filterControl).OfType<MessageListControl>().Single();
                // Assert.Single returns the only displayed message and fails on none or on two or
                // more.
                IMessage shown = Assert.Single(messageList.MessageList.DisplayedMessages);
                Assert.Equal(entries[0].LocalFullName, shown.GetMessagePointer().OpenSourceEntry.LocalFullName);
                // The label reads displayed / total: one of the three opened messages passes both
                // filters.
                Assert.Equal("1 / 3", DialogWatcher.Descendants(filterControl).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);

                // File > Save > Messages... into the results folder.
                using (var timer = new Timer { Interval = 200 })
                {
                    // The counter must restart at zero. AnswerFolderDialog acts only when ++ticks
                    // equals 10, so a counter already past 10 would never answer the folder
                    // dialog, and the click below would block.
                    ticks = 0;
                    timer.Tick += (sender, e) => AnswerFolderDialog(results, ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileSave", "mnuMenuFileSaveMessage").PerformClick();
                }
                // Only the one displayed message is written, under its own file name.
                Assert.Equal(new[] { "order0.xml" }, Directory.GetFiles(results).Select(Path.GetFileName));
                Assert.Contains("SMITH", File.ReadAllText(Path.Combine(results, "order0.xml")));

                // File > Save > Search and Filter Rules..., the filters deleted, then File > Open > Search and Filter Rules...
                using (var timer = new Timer { Interval = 200 })
                {
                    ticks = 0;
                    // With a null folder, AnswerOpenDialog types the full path of the rules file
                    // at its tenth tick, which suits a save dialog.
                    timer.Tick += (sender, e) => AnswerOpenDialog(null, Path.Combine(folder, "rules.cxfx"), ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileSave", "mnuMenuFileSaveSearchAndFilterSettings").PerformClick();
                }
                // The filters are cleared on the model itself. The Refresh then shows all 3
                // messages, so the filters seen after the next step can only come from the rules
                // file.
                dataFilterControl.DataFilter.Entries.Clear();
                DialogWatcher.Descendants(filterControl).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();
                Assert.Equal(3, messageList.MessageList.DisplayedMessages.Count);
                using (var timer = new Timer { Interval = 200 })
                {
                    ticks = 0;
                    // Here a folder is given, so tick 10 types the folder and presses Open to move
                    // into it, and a later tick types "rules.cxfx".
                    timer.Tick += (sender, e) => AnswerOpenDialog(folder, "rules.cxfx", ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileOpen", "mnuMenuFileOpenSearchAndFilterSettings").PerformClick();
                }
                // Opening the rules brings back both XPaths in their saved order.
                Assert.Equal(new[] { "/order/patient", "/order/status" }, dataFilterControl.DataFilter.Entries.Select(p => p.XPath));
                // No Refresh is pressed after the rules are opened, yet only order0 is shown, so
                // opening the rules filters the messages again.
                Assert.Equal(entries[0].LocalFullName, Assert.Single(messageList.MessageList.DisplayedMessages).GetMessagePointer().OpenSourceEntry.LocalFullName);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                // Closing a form removes it from Application.OpenForms. ToList takes a copy first,
                // so the loop does not enumerate a collection that changes under it. The find
                // window is closed by its type, because it is not counted among the test form's
                // owned forms.
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form || p is MessageFindReplace).ToList().ForEach(p => p.Close());
                form.Dispose();
                // The recursive delete removes the results folder and the saved rules file with
                // the folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Four patients: SMITH, SMITHERS, DOE and an empty one. Each operation the grid's
        /// OperationType column offers runs once on the same filter row, and the test counts how
        /// many documents it keeps.
        /// </summary>
        [Fact]
        public void SearchAndFilter_EachOfferedOperation_KeepsTheDocumentsItMeans()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlfilter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The empty name writes <patient></patient>, so that document has a patient element
            // with no text. That is why Exists counts 4 and Empty counts 1.
            string[] names = { "SMITH", "SMITHERS", "DOE", "" };
            for (int index = 0; index < names.Length; index++)
            {
                File.WriteAllText(Path.Combine(folder, "order" + index + ".xml"), "<order><patient>" + names[index] + "</patient></order>");
            }
            var form = new Form();
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\" \"order2.xml\" \"order3.xml\"");
                MessageFilterControl filterControl = DialogWatcher.Descendants(dialog).OfType<MessageFilterControl>().Single();
                DataFilterControl dataFilterControl = DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single();
                // The criteria start as null. The count function below sets both the operation and
                // the criteria for each run.
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", null);
                var grid = DialogWatcher.Descendants(dataFilterControl).OfType<Almevan.Shared.UI.CxGridView>().Single();
                // The operations come from the combo column's data source as pairs of display text
                // and enum value, so the test follows whatever the column offers. The cast fails
                // if the source has another type.
                var operations = (IEnumerable<KeyValuePair<string, FilterOperationType>>)((Telerik.WinControls.UI.GridViewComboBoxColumn)grid.Columns["OperationType"]).DataSource;
                // The expected counts follow from the four names. "Greater Than M" keeps SMITH and
                // SMITHERS. "Less Than Or Equals SMITH" keeps SMITH, DOE and the empty name. "Like
                // MIT" keeps SMITH and SMITHERS. "Regex ^S.*S$" keeps only SMITHERS, because SMITH
                // ends in H. "In DOE,SMITH" keeps 2, because SMITHERS is not a listed value.
                var criteria = new Dictionary<string, string> { { "Equals", "SMITH" }, { "Greater Than", "M" }, { "Greater Than Or Equals", "SMITH" }, { "Less Than", "SMITH" },
                    { "Less Than Or Equals", "SMITH" }, { "Like", "MIT" }, { "Regex", "^S.*S$" }, { "In", "DOE,SMITH" }, { "In Table", "0001" } };
                MessageListControl messageList = DialogWatcher.Descendants(filterControl).OfType<MessageListControl>().Single();
                // Every call overwrites the same selected row and presses Refresh. Each count
                // therefore reflects one operation alone, with nothing left from the one before.
                Func<FilterOperationType, string, int> count = (operation, text) =>
                {
                    dataFilterControl.SelectedDataFilter.OperationType = operation;
                    dataFilterControl.SelectedDataFilter.Criteria = text;
                    DialogWatcher.Descendants(filterControl).OfType<Button>().Single(b => b.Name == "btnRefresh").PerformClick();
                    return messageList.MessageList.DisplayedMessages.Count;
                };

                // Each operation the column offers, by its text, with its criteria: the number of the 4 documents kept.
                var counts = operations.Select(p => new KeyValuePair<string, int>(p.Key, count(p.Value, criteria.ContainsKey(p.Key) ? criteria[p.Key] : null))).ToList();
                // Both sides are ordered lists of pairs, so the expected entries must be listed in
                // the order the column offers them, not only have the same values.
                Assert.Equal(new Dictionary<string, int> { { "Equals", 1 }, { "Greater Than", 2 }, { "Greater Than Or Equals", 2 }, { "Less Than", 2 },
                    { "Less Than Or Equals", 3 }, { "Like", 2 }, { "Exists", 4 }, { "Empty", 1 }, { "Regex", 1 }, { "In", 2 }, { "In Table", 0 } }.ToList(), counts);
            }
            finally
            {
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FilterMessages_IsNotExistsAndCaseInsensitiveRegex_KeepTheDocumentsTheyMean()
        {
            // The second message has no patient element at all, unlike an empty one.
            var messages = new List<IMessage> { XmlMessageReader.ReadMessageFromString("<order><patient>SMITH</patient></order>", false), XmlMessageReader.ReadMessageFromString("<order><status>NEW</status></order>", false) };
            // Each call filters with a single enabled filter on /order/patient and unwraps the
            // results to their messages, so they can be compared with the inputs.
            Func<FilterIsType, FilterOperationType, string, IMessage[]> kept = (isType, operation, criteria) => XmlMessageFilter.FilterMessages(new List<DataFilter> { new DataFilter { Enabled = true, XPath = "/order/patient", IsType = isType, OperationType = operation, Criteria = criteria } }, messages, false).Select(p => p.Message).ToArray();

            // Is Not Exists keeps the order without a patient; a case-insensitive regex of non-digits keeps the patient's name.
            Assert.Equal(new[] { messages[1] }, kept(FilterIsType.IsNot, FilterOperationType.Exists, null));
            // ^\D+$ needs one or more characters and no digit: "SMITH" matches. The second message
            // has no patient to test, so it is not kept.
            Assert.Equal(new[] { messages[0] }, kept(FilterIsType.Is, FilterOperationType.Regex, @"^\D+$"));
        }

        /// <summary>
        /// All filters test Exists. The three messages are built so that reading the rules strictly
        /// left to right would keep a different set.
        /// </summary>
        [Fact]
        public void FilterMessages_ParenthesesMixingOrAndAnd_AndBindsBeforeOr()
        {
            // message 0 holds d, message 1 holds a, and message 2 holds x and a.
            var messages = new[] { "<r><d/></r>", "<r><a/></r>", "<r><x/><a/></r>" }.Select(p => (IMessage)XmlMessageReader.ReadMessageFromString(p, false)).ToList();
            // Each rule string is an operator and an XPath separated by one space. A leading "("
            // or trailing ")" on the XPath becomes the filter's opening or closing parenthesis and
            // is trimmed off the XPath.
            Func<string[], IMessage[]> kept = rules => XmlMessageFilter.FilterMessages(rules.Select(p => p.Split(' ')).Select(p => new DataFilter { Enabled = true, OperatorType = (OperatorType)Enum.Parse(typeof(OperatorType), p[0]),
                OpeningParentheses = p[1].StartsWith("(") ? "(" : null, XPath = p[1].Trim('(', ')'), ClosingParentheses = p[1].EndsWith(")") ? ")" : null, IsType = FilterIsType.Is, OperationType = FilterOperationType.Exists }).ToList(), messages, false).Select(p => p.Message).ToArray();

            // a Or (b Or c) And d is a Or ((b Or c) And d); x And (a Or b And c) Or d is (x And (a Or (b And c))) Or d.
            Assert.Equal(new[] { messages[1], messages[2] }, kept(new[] { "None /r/a", "Or (/r/b", "Or /r/c)", "And /r/d" }));
            // Read as (x And (a Or (b And c))) Or d: message 0 passes by d, message 2 passes by x
            // and a, and message 1 has neither x nor d.
            Assert.Equal(new[] { messages[0], messages[2] }, kept(new[] { "None /r/x", "And (/r/a", "Or /r/b", "And /r/c)", "Or /r/d" }));
        }

        /// <summary>
        /// Opening and saving files puts them on the File menu's recent lists. After File &gt; New,
        /// picking them there must bring back the same files and rules.
        /// </summary>
        [Fact]
        public void SearchAndFilter_RecentMessagesAndRules_ListsTheFilesOpenedAndReopensThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlrecent-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "order0.xml"), "<order><patient>SMITH</patient></order>");
            File.WriteAllText(Path.Combine(folder, "order1.xml"), "<order><patient>DOE</patient></order>");

            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                MessageFilterControl filterControl = DialogWatcher.Descendants(dialog).OfType<MessageFilterControl>().Single();
                DataFilterControl dataFilterControl = DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single();
                // The messages, the filter and the save and open of the rules come first, so both
                // recent lists have entries to pick.
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", "DOE");
                Save(dialog, "mnuMenuFileSaveSearchAndFilterSettings", Path.Combine(folder, "rules.cxfx"));
                Open(dialog, "mnuMenuFileOpenSearchAndFilterSettings", folder, "rules.cxfx");

                // File > New, then the File menu's recent files: the rules and order1.xml picked again.
                FileMenu(dialog, "mnuMenuFileNew").PerformClick();
                // The filter rows are cleared here, so the filter seen at the end can only come
                // from the reopened rules.
                dataFilterControl.DataFilter.Entries.Clear();
                Assert.Empty(filterControl.MessageFilter.Files);
                ToolStripMenuItem file = DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First();
                // The File menu is opened while its recent sub-menus are read and closed
                // afterwards, as a user would see them.
                file.ShowDropDown();
                ToolStripMenuItem[] recentRules = FileMenu(dialog, "mnuMenuFileRecentSearchAndFilterSettings").DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                ToolStripMenuItem[] recentMessages = FileMenu(dialog, "mnuMenuFileRecentMessage").DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                file.HideDropDown();
                // Each recent item keeps its file's full path in Tag, and the items are matched by
                // that path.
                Assert.Contains(Path.Combine(folder, "order0.xml"), recentMessages.Select(p => (string)p.Tag));
                // The messages are reopened before the rules. The final 1 / 1 shows that the DOE
                // filter from the rules is applied to order1.xml, the only file now open, whose
                // patient is DOE.
                recentMessages.Single(p => (string)p.Tag == Path.Combine(folder, "order1.xml")).PerformClick();
                recentRules.Single(p => (string)p.Tag == Path.Combine(folder, "rules.cxfx")).PerformClick();

                Assert.Equal(Path.Combine(folder, "order1.xml"), Assert.Single(filterControl.MessageFilter.Files).LocalFullName);
                Assert.Equal("/order/patient", Assert.Single(dataFilterControl.DataFilter.Entries).XPath);
                Assert.Equal("1 / 1", DialogWatcher.Descendants(filterControl).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form || p is MessageFindReplace).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Patients SMITH, DOE, JONES and DOE. Find next starts from the current selection, so the
        /// first click lands on order1 and the second skips JONES and lands on order3.
        /// </summary>
        [Fact]
        public void SearchAndFilter_ToolsFind_SelectsTheNextMessageHoldingTheText()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlfind-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string[] names = { "SMITH", "DOE", "JONES", "DOE" };
            for (int index = 0; index < names.Length; index++)
            {
                File.WriteAllText(Path.Combine(folder, "order" + index + ".xml"), "<order><patient>" + names[index] + "</patient></order>");
            }

            var form = new Form();
            // The find window is matched by its type here, because it is not among the test form's
            // owned forms.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is MessageFindReplace || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\" \"order2.xml\" \"order3.xml\"");
                MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();

                // Tools > Find, "doe" typed, Find next twice: the second and then the fourth message's patient selected.
                DialogWatcher.MenuItems(DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items).OfType<ToolStripMenuItem>().Single(p => p.Name == "mnuMenuToolsFind").PerformClick();
                // The find window is looked up among all open forms, and exactly one must be open.
                MessageFindReplace find = Application.OpenForms.OfType<MessageFindReplace>().Single();
                // The lowercase "doe" still finds the patients written as DOE.
                DialogWatcher.Descendants(find).OfType<TextBox>().Single(p => p.Name == "txtFind").Text = "doe";
                Button findNext = DialogWatcher.Descendants(find).OfType<Button>().Single(p => p.Name == "btnFindNext");
                findNext.PerformClick();
                // Checked right after the first search, so an error box from it fails here rather
                // than being mistaken for a wrong selection.
                Assert.Empty(watcher.Closed);
                Assert.Equal("order1.xml", SelectedMessageFile(messageList));
                findNext.PerformClick();
                Assert.Equal("order3.xml", SelectedMessageFile(messageList));
                find.Close();
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form || p is MessageFindReplace).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The patient element is never closed, so the XML parser rejects the file, and its message
        /// names "patient".
        /// </summary>
        [Fact]
        public void SearchAndFilter_MalformedMessage_ShowsTheParserMessage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlbad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "bad.xml"), "<order><patient>SMITH</order>");

            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "bad.xml");
                // Opening the file already shows one box, whose text names the element the parser
                // stopped at.
                Assert.Contains(watcher.Closed, p => p.Contains("patient"));

                // Refresh with that file listed: the same message, not a generic error.
                DialogWatcher.Descendants(dialog).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();
                // WaitFor polls until the watcher has closed a second box, instead of reading the
                // list at once.
                DialogWatcher.WaitFor(() => watcher.Closed.Count == 2 ? watcher.Closed : null);
                // The second box comes from Refresh and starts with the "Open Messages" title, as
                // the box from opening the file does.
                Assert.StartsWith("Open Messages", watcher.Closed[1]);
                Assert.Contains("patient", watcher.Closed[1]);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form || p is MessageFindReplace).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The HL7 text is not XML. Dropping it on the file list and pressing Refresh must name
        /// that file in the error and leave it out of the total.
        /// </summary>
        [Fact]
        public void SearchAndFilter_FilterSetAndAnHL7FileDropped_RefreshNamesTheUnreadFileAndCountsOnlyTheFilesRead()
        {
            string folder = WriteOrders("xmlunread", "SMITH", "DOE");
            // Only the file's name and its non-XML content matter to the test; its fields are not
            // read.
            File.WriteAllText(Path.Combine(folder, "adt.hl7"), "MSH|^~\\&|HIS|H|LAB|L|202401011200||ADT^A01|1|P|2.5");
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                // Both orders opened, a filter on the patient, then the HL7 file dropped on the file list and Refresh.
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                AddDataFilter(DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single(), OperatorType.None, "/order/patient", "SMITH");
                var files = DialogWatcher.Descendants(dialog).OfType<CheckedListBox>().Single(p => p.Name == "lstFiles");
                // OnDragDrop is protected, so it is invoked through reflection with the same
                // arguments a drop from a file manager would bring.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { FileDrop(Path.Combine(folder, "adt.hl7")) });
                DialogWatcher.Descendants(dialog).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();
                // Two boxes are expected, and the next assertion requires both to name the HL7
                // file.
                DialogWatcher.WaitFor(() => watcher.Closed.Count == 2 ? watcher.Closed : null);

                // Every box starts with the menu action, then "- ", the full path of the unread
                // file and ": " before the reason.
                Assert.All(watcher.Closed, p => Assert.StartsWith("Open Messages...: - " + Path.Combine(folder, "adt.hl7") + ": ", p));
                // One of the two XML orders is SMITH. The HL7 file counts neither as displayed nor
                // in the total of 2.
                Assert.Equal("1 / 2", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// No data filter is set, so every readable message is displayed, and the HL7 file fails
        /// when it is opened rather than on Refresh.
        /// </summary>
        [Fact]
        public void SearchAndFilter_NoFilterAndAnHL7FileOpened_ListsAndCountsTheOrdersAndNamesTheUnreadFile()
        {
            string folder = WriteOrders("xmlunreadall", "SMITH", "DOE");
            File.WriteAllText(Path.Combine(folder, "adt.hl7"), "MSH|^~\\&|HIS|H|LAB|L|202401011200||ADT^A01|1|P|2.5");
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                // No data filter: File > Open > Messages... with both orders and the HL7 file picked.
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\" \"adt.hl7\"");
                // Only one box is expected, raised for the HL7 file while the files are opened.
                DialogWatcher.WaitFor(() => watcher.Closed.Count == 1 ? watcher.Closed : null);

                // Both orders are read and shown even though a third picked file failed.
                Assert.Equal(2, DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single().MessageList.DisplayedMessages.Count);
                Assert.Equal("2 / 2", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);
                Assert.StartsWith("Open Messages...: - " + Path.Combine(folder, "adt.hl7") + ": ", watcher.Closed[0]);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The message list's right-click actions are reached through the control's non-public
        /// handlers, after selecting an element in the first message as a right-click would.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessagesRightClickAndHover_AddsTheReportFieldAndDataFilterAndTipsTheElementFile()
        {
            string folder = WriteOrders("xmlmessages", "SMITH", "DOE");
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();

                // Right-click the patient > Add Report Field: the field listed, the report shows each message's patient.
                MessageAction(messageList, "patient", "Add Report Field").PerformAction();
                // The report field takes the selected element's path from the document root.
                Assert.Equal("/order/patient", Assert.Single(DialogWatcher.Descendants(dialog).OfType<ReportFieldControl>().Single().ReportField.Entries).XPath);
                // The report grid holds one row a message, in open order: order0 is SMITH and
                // order1 is DOE.
                Assert.Equal(new[] { "SMITH", "DOE" }, GridColumn(dialog, "grdReportView", "_order_patient"));

                // Right-click the status > Add Data Filter: a filter on the status holding its value.
                MessageAction(messageList, "status", "Add Data Filter").PerformAction();
                DataFilterEntryModel filter = Assert.Single(DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single().DataFilter.Entries);
                // WriteOrders gives every order the status NEW, so the new filter holds that value
                // as its criteria.
                Assert.Equal(new[] { "/order/status", "NEW" }, new[] { filter.XPath, filter.Criteria });

                // Hovering the patient: its tip names the message's file.
                SelectElement(messageList, "patient");
                var tree = DialogWatcher.Descendants(messageList).OfType<Telerik.WinControls.UI.RadTreeView>().Single();
                // The event arguments start with empty text. The tree's handler fills ToolTipText
                // for the node element passed with them.
                var tip = new Telerik.WinControls.ToolTipTextNeededEventArgs(new ToolTip(), string.Empty);
                // OnToolTipTextNeeded is non-public, so it is invoked through reflection on an
                // element made for the selected node, as hovering over that node would.
                typeof(Telerik.WinControls.RadControl).GetMethod("OnToolTipTextNeeded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new Telerik.WinControls.UI.TreeNodeElement(tree.SelectedNode), tip });
                Assert.Equal("File: " + Path.Combine(folder, "order0.xml"), tip.ToolTipText);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_ReportFieldsGrid_AddsTicksDeletesAndOpensDroppedRules()
        {
            // Two orders: SMITH and DOE, both with status NEW.
            string folder = WriteOrders("xmlfields", "SMITH", "DOE");
            string rules = Path.Combine(folder, "rules.cxfx");
            // The rules file is written before the window opens. It holds one data filter (patient
            // equals DOE) and one report field on /order/status, to be dropped on the grid later.
            MessageFilterPreferenceUtil.SaveMessageFilterPreference(rules, new MessageFilterPreference
            {
                DataFilters = new List<DataFilter> { new DataFilter { Enabled = true, XPath = "/order/patient", OperationType = FilterOperationType.Equals, Criteria = "DOE" } },
                ReportFields = new List<ReportField> { new ReportField { Enabled = true, XPath = "/order/status" } }
            });
            var form = new Form();
            var boxes = new List<string>();
            // MessageBox matches the predicate here, so the watcher leaves the "delete all"
            // question open for AnswerYes to answer.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is Almevan.Shared.UI.MessageBox || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                ReportFieldControl control = DialogWatcher.Descendants(dialog).OfType<ReportFieldControl>().Single();
                var grid = DialogWatcher.Descendants(control).OfType<Almevan.Shared.UI.CxGridView>().Single();

                // Add twice, the XPaths typed; the header check box clears both; the row delete and then delete all (Yes).
                for (int index = 0; index < 3; index++)
                {
                    typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
                    control.ReportField.Entries[index].XPath = "/order/patient" + index;
                }
                // The header check box is cleared as if clicked, which turns Enabled off on every
                // entry.
                grid.OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(false));
                Assert.All(control.ReportField.Entries, p => Assert.False(p.Enabled));
                // The delete handler gets row 0, so /order/patient0 goes and patient1 and patient2
                // stay, in order.
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnDeleteClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, new Telerik.WinControls.UI.GridViewCellEventArgs(grid.Rows[0], null, null) });
                Assert.Equal(new[] { "/order/patient1", "/order/patient2" }, control.ReportField.Entries.Select(p => p.XPath));
                using (var timer = new Timer { Interval = 200 })
                {
                    // AnswerYes runs on every tick but does nothing until a question box is
                    // visible, then records its text and clicks Yes.
                    timer.Tick += (sender, e) => AnswerYes(boxes);
                    timer.Start();
                    grid.OnDeleteAll_Clicked();
                }
                // The recorded box text proves that a question was asked before the list was
                // emptied.
                Assert.Contains(boxes, p => p.Contains("Delete all fields?"));
                Assert.Empty(control.ReportField.Entries);

                // The rules file dropped on the grid: its filter and report field replace the current ones, the messages filtered again.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { FileDrop(rules) });
                Assert.Equal("/order/status", Assert.Single(control.ReportField.Entries).XPath);
                Assert.Equal("1 / 2", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_Report_ShowsTheValuesDistinctCountsTopTenAndExportsThem()
        {
            // 14 patients: SMITH three times, DOE once, and P01 to P10 once each. The "00" format
            // pads 1 to "01", so there are 12 distinct values.
            string[] names = new[] { "SMITH", "DOE", "SMITH", "SMITH" }.Concat(Enumerable.Range(1, 10).Select(p => "P" + p.ToString("00"))).ToArray();
            string folder = WriteOrders("xmlreport", names);
            string csv = Path.Combine(folder, "report.csv");
            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                // The 14 file names are quoted and joined with spaces into one multi-selection,
                // order0.xml to order13.xml.
                Open(dialog, "mnuMenuFileOpenMessage", folder, string.Join(" ", names.Select((p, index) => "\"order" + index + ".xml\"")));
                ReportControl report = DialogWatcher.Descendants(dialog).OfType<ReportControl>().Single();

                // Without report fields the link leads to the Messages tab.
                DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.TabControl>().Single(p => p.Name == "tabResult").SelectedIndex = 1;
                ClickLink(report, "lnkEmptyReportFields");
                Assert.Equal("tabPageMessageList", DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.TabControl>().Single(p => p.Name == "tabResult").SelectedTab.Name);

                // The patient as report field: one row a message, then the distinct values.
                DialogWatcher.Descendants(dialog).OfType<ReportFieldControl>().Single().ReportField.Entries.Add(new ReportField { Enabled = true, XPath = "/order/patient" });
                DialogWatcher.Descendants(dialog).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();
                Assert.Equal(names, GridColumn(dialog, "grdReportView", "_order_patient"));
                ClickLink(report, "btnShowDistinct");
                // Distinct keeps each value at its first occurrence: SMITH, DOE, then P01 to P10.
                Assert.Equal(names.Distinct(), GridColumn(dialog, "grdReportView", "_order_patient"));

                // Data Distribution: each value with its count and percentage, most frequent first; Show Top 10 keeps ten.
                ClickLink(report, "btnShowAll");
                ClickLink(report, "btnDataDistributionView");
                // SMITH, with 3, comes first. DOE and P01, with 1 each, follow in the order they
                // first appear.
                Assert.Equal(new[] { "SMITH", "DOE", "P01" }, GridColumn(dialog, "grdDataDistributionView", "_order_patient").Take(3));
                // 3 of 14 messages is about 21.4 %, shown as 21. The expected values are a boxed
                // int and a boxed decimal, so a cell of another numeric type would not be equal.
                Assert.Equal(new object[] { 3, 21m }, new[] { "Occurences", "Percent" }.Select(p => Grid(dialog, "grdDataDistributionView").Rows[0].Cells[p].Value));
                // 12 distinct values give 12 rows before Show Top 10 cuts them to 10.
                Assert.Equal(12, GridColumn(dialog, "grdDataDistributionView", "_order_patient").Count);
                ClickLink(report, "btnShowTop10");
                Assert.Equal(10, GridColumn(dialog, "grdDataDistributionView", "_order_patient").Count);

                // Right-click > Export > CSV, into the file typed.
                var grid = Grid(dialog, "grdDataDistributionView");
                // ShowCtxActions is non-public. Calling it for a row selection builds the grid's
                // context menu, which is then closed before its Export > CSV item is clicked.
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("ShowCtxActions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Almevan.Shared.UI.Presentation.GridViewSelectionType.Row, null, null });
                ToolStripMenuItem export = grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(p => p.Text == "Export");
                grid.ContextMenuStrip.Close();
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    // The CSV path goes in as one full path, since no folder is given.
                    timer.Tick += (sender, e) => AnswerOpenDialog(null, csv, ref ticks);
                    timer.Start();
                    export.DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Text == "CSV").PerformClick();
                }
                Assert.Contains("SMITH", File.ReadAllLines(csv)[1]);
                // The title line plus the 10 rows kept by Show Top 10 gives 11 lines.
                Assert.Equal(11, File.ReadAllLines(csv).Length);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_FileListAndDataFilterHeader_FilterOnlyTheTickedFilesAndFiltersAndEditAMessage()
        {
            // order0 is SMITH, order1 is DOE and order2 is SMITH. Only the first two are opened;
            // order2 is dropped on the list later.
            string folder = WriteOrders("xmlfiles", "SMITH", "DOE", "SMITH");
            var form = new Form();
            // A form whose owner's owner is the test form is also left alone, which covers the
            // message editor opened from the search window.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.Owner?.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                DataFilterControl dataFilterControl = DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single();
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", "SMITH");
                Button refresh = DialogWatcher.Descendants(dialog).OfType<Button>().Single(p => p.Name == "btnRefresh");
                // Each call presses Refresh and returns the count label, in the displayed / total
                // form.
                Func<string> count = () => { refresh.PerformClick(); return DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text; };

                // The data filters' header check box off: every message kept; on again: the filter applies.
                var filterGrid = DialogWatcher.Descendants(dataFilterControl).OfType<Almevan.Shared.UI.CxGridView>().Single();
                // With every filter unticked through the header box, both opened orders pass (2 /
                // 2). Ticking them again keeps only SMITH (1 / 2).
                filterGrid.OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(false));
                Assert.Equal("2 / 2", count());
                filterGrid.OnCheckAll_Clicked(new Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs(true));
                Assert.Equal("1 / 2", count());

                // order2.xml dropped on the file list; order0.xml ticked off; then all files ticked on and off again with the box above.
                var files = DialogWatcher.Descendants(dialog).OfType<CheckedListBox>().Single(p => p.Name == "lstFiles");
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { FileDrop(Path.Combine(folder, "order2.xml")) });
                // Dropping order2 (SMITH) re-filters without a Refresh: 2 SMITH orders of the 3
                // files.
                Assert.Equal("2 / 3", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);
                // Unticking order0 leaves order1 (DOE) and order2 (SMITH), so 1 of 2 ticked files
                // passes, and unticked files leave the total too.
                files.SetItemChecked(0, false);
                Assert.Equal("1 / 2", count());
                CheckBox allFiles = DialogWatcher.Descendants(dialog).OfType<CheckBox>().Single(p => p.Name == "chkAllFiles");
                // OnClick is protected, so it is invoked through reflection to flip the box above
                // the list as a user's click would.
                Action clickAllFiles = () => typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(allFiles, new object[] { EventArgs.Empty });
                // The first click ticks every file (2 / 3), the second unticks all three, and the
                // third ticks them again for the edit step below.
                clickAllFiles();
                Assert.Equal("2 / 3", count());
                clickAllFiles();
                Assert.Equal(new[] { false, false, false }, Enumerable.Range(0, 3).Select(files.GetItemChecked));
                clickAllFiles();

                // Right-click a message's patient > Edit selected message: the XML message editor shows that file's message.
                MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();
                // The action opens the message editor as the search window's only owned form,
                // which the next line looks up.
                MessageAction(messageList, "patient", "Edit selected message").PerformAction();
                MessageListControl edited = DialogWatcher.Descendants(dialog.OwnedForms.Single()).OfType<MessageListControl>().Single();
                // The patient selected belongs to the first message, order0.xml, so the editor
                // shows SMITH.
                Assert.Contains("<patient>SMITH</patient>", Assert.Single(edited.MessageList.DisplayedMessages).GetXmlDocumentWithNamespaces().Document.OuterXml);
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                Application.OpenForms.Cast<Form>().Where(p => p.Owner == form).ToList().ForEach(p => p.Close());
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Tools > Search and filter XML: the search-and-filter window the library hub opens.
        /// </summary>
        private static Form ShowSearchAndFilter(Form form)
        {
            // The tool opens its window as an owned form of this one. Single therefore fails if
            // the form already owned another window.
            form.Show();
            Almevan.PinpointXml.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(form);
            return form.OwnedForms.Single();
        }

        /// <summary>
        /// File > Open > that item, with the files picked in the open dialog.
        /// </summary>
        private static void Open(Form dialog, string item, string folder, string fileNames)
        {
            // The counter is local to each call, so every dialog is answered from tick zero.
            int ticks = 0;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) => AnswerOpenDialog(folder, fileNames, ref ticks);
                timer.Start();
                FileMenu(dialog, "mnuMenuFileOpen", item).PerformClick();
            }
        }

        /// <summary>
        /// File > Save > that item, into the file typed in the save dialog.
        /// </summary>
        private static void Save(Form dialog, string item, string path)
        {
            // The save dialog is the same dialog form as the open dialog. With a null folder, the
            // full path is typed at tick 10.
            int ticks = 0;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) => AnswerOpenDialog(null, path, ref ticks);
                timer.Start();
                FileMenu(dialog, "mnuMenuFileSave", item).PerformClick();
            }
        }

        /// <summary>
        /// The name of the file of the message whose node is selected in the message list.
        /// </summary>
        private static string SelectedMessageFile(MessageListControl messageList)
        {
            // The selected node may be an element deep inside a message, so the loop climbs to the
            // top node, whose Tag holds the message.
            Almevan.Shared.BaseNode node = Assert.Single(messageList.SelectedNodes);
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            return Path.GetFileName(((IMessage)node.Tag).GetMessagePointer().OpenSourceEntry.LocalFullName);
        }

        /// <summary>
        /// The item of the File menu of the search-and-filter window.
        /// </summary>
        private static ToolStripMenuItem FileMenu(Form dialog, string item)
        {
            // The window's File menu is taken to be the first item of its only menu strip.
            return DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First()
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == item);
        }

        /// <summary>
        /// Types the folder (when given), then the files' names, in the open or save dialog shown (Mono's own file dialog) and clicks its Open button.
        /// </summary>
        internal static void AnswerOpenDialog(string folder, string fileNames, ref int ticks)
        {
            // The dialog form is found by its type name among the open forms. Nothing is done
            // until it exists and is visible.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            // ++ticks runs only once the dialog is visible, so the answer comes on its tenth
            // visible tick, about 2 s at 200 ms. Every tick after that answers again until the
            // dialog closes.
            if (dialog == null || !dialog.Visible || ++ticks < 10)
            {
                return;
            }
            // The dialog form's private owner field gives the file dialog component, whose private
            // fields hold the file name box and the Open or Save button.
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var fileName = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            var open = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            // At tick 10, with a folder given, the folder is typed and pressing Open moves into
            // it. Every later tick types the file names, so the next press picks the files.
            // Without a folder, the names go in at tick 10.
            fileName.Text = ticks == 10 && folder != null ? folder : fileNames;
            // BeginInvoke posts the click to the message loop, so it runs after this Tick handler
            // returns rather than inside it.
            dialog.BeginInvoke((Action)open.PerformClick);
        }

        /// <summary>
        /// Selects the folder in the folder dialog shown (Mono's own dialog) and clicks its OK button.
        /// </summary>
        internal static void AnswerFolderDialog(string folder, ref int ticks)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            // Unlike the file dialog, the folder dialog is answered exactly once, at the tenth
            // visible tick.
            if (dialog == null || !dialog.Visible || ++ticks != 10)
            {
                return;
            }
            // The private owner field of the dialog form gives the FolderBrowserDialog component,
            // whose SelectedPath is set directly instead of browsing the tree.
            var folderDialog = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            folderDialog.SelectedPath = folder;
            // The OK button is recognised either by its DialogResult or by its text.
            Button ok = DialogWatcher.Descendants(dialog).OfType<Button>().First(p => p.DialogResult == DialogResult.OK || p.Text == "OK");
            dialog.BeginInvoke((Action)ok.PerformClick);
        }

        /// <summary>
        /// The item of the File menu of the search-and-filter window under that sub-menu.
        /// </summary>
        private static ToolStripMenuItem FileMenu(Form dialog, string subMenu, string item)
        {
            // A sub-menu and its item are each matched by name, and Single fails if either is
            // missing or appears twice.
            return DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First()
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == subMenu)
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == item);
        }

        /// <summary>
        /// Writes an order document a name into a new folder (order0.xml, order1.xml, ...), the first status NEW.
        /// </summary>
        private static string WriteOrders(string prefix, params string[] names)
        {
            // The prefix names the folder after the test that uses it. The GUID keeps each run's
            // folder apart.
            string folder = Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int index = 0; index < names.Length; index++)
            {
                // Each order gets the patient at its index and the status NEW.
                File.WriteAllText(Path.Combine(folder, "order" + index + ".xml"), "<order><patient>" + names[index] + "</patient><status>NEW</status></order>");
            }
            return folder;
        }

        /// <summary>
        /// The entry of the message list's menu, the first message's element of that name selected (as a right-click selects it).
        /// </summary>
        private static MenuEntry MessageAction(MessageListControl messageList, string elementName, string action)
        {
            // The selection comes first, because the arguments built next describe the current
            // selection.
            SelectElement(messageList, elementName);
            // Both methods are non-public. The first builds the arguments, and the second fills
            // their Actions as the control's right-click would, so the menu is never shown.
            var args = (MessageListActionsNeededEventArgs)typeof(MessageListControl).GetMethod("CreateMessageListActionsNeededArgs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messageList, null);
            typeof(MessageListControl).GetMethod("OnActions_Needed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messageList, new object[] { messageList, args });
            // Single fails if no action, or more than one, has that display name.
            return args.Actions.Single(p => p.DisplayName == action);
        }

        /// <summary>
        /// Selects the first message's element of that name in the message list and returns it.
        /// </summary>
        private static MessageElement SelectElement(MessageListControl messageList, string elementName)
        {
            // trvMessages is a private field. Its first top-level node stands for the first opened
            // message.
            var tree = (Telerik.WinControls.UI.RadTreeView)typeof(MessageListControl).GetField("trvMessages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageList);
            tree.Nodes[0].Expand();
            // Only the direct children of that node are searched. Each node's BaseNode.Tag is its
            // MessageElement, matched by Name, and First takes the earliest match.
            tree.SelectedNode = tree.Nodes[0].Nodes.First(p => ((MessageElement)((Almevan.Shared.UI.CxTreeNode)p).BaseNode.Tag).Name == elementName);
            return (MessageElement)((Almevan.Shared.UI.CxTreeNode)tree.SelectedNode).BaseNode.Tag;
        }

        /// <summary>
        /// Clicks a link of the report.
        /// </summary>
        private static void ClickLink(ReportControl report, string name)
        {
            LinkLabel link = DialogWatcher.Descendants(report).OfType<LinkLabel>().Single(p => p.Name == name);
            // OnLinkClicked is protected, so it is invoked through reflection with the label's
            // first link, as a click on that link would be.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// The grid of that name in the window.
        /// </summary>
        private static Almevan.Shared.UI.CxGridView Grid(Form dialog, string name)
        {
            return DialogWatcher.Descendants(dialog).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == name);
        }

        /// <summary>
        /// The values of a column of the grid, row by row.
        /// </summary>
        private static List<string> GridColumn(Form dialog, string grid, string column)
        {
            // Each cell value is cast to string, so a cell holding another type would throw, and
            // an empty cell gives null.
            return Grid(dialog, grid).Rows.Select(p => (string)p.Cells[column].Value).ToList();
        }

        /// <summary>
        /// The drop of a file from a file manager.
        /// </summary>
        private static DragEventArgs FileDrop(string path)
        {
            // A file manager's drop carries the file paths as a string array under the FileDrop
            // format. The key state and coordinates are zero, and all effects are allowed.
            var data = new DataObject(DataFormats.FileDrop, new[] { path });
            return new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
        }

        /// <summary>
        /// Answers Yes to the question box shown, keeping its texts.
        /// </summary>
        private static void AnswerYes(List<string> boxes)
        {
            // FirstOrDefault gives null while no question box is visible yet. The timer then
            // simply tries again on its next tick.
            Almevan.Shared.UI.MessageBox box = Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().FirstOrDefault(p => p.Visible);
            if (box != null)
            {
                // The texts of all the box's controls are joined, so the question's wording can be
                // searched in the list.
                boxes.Add(string.Join(" ", DialogWatcher.Descendants(box).Select(p => p.Text)));
                DialogWatcher.Descendants(box).OfType<Button>().First(p => p.DialogResult == DialogResult.Yes).PerformClick();
            }
        }

        /// <summary>
        /// Clicks the grid's Add button and types the new row's cells.
        /// </summary>
        private static void AddDataFilter(DataFilterControl control, OperatorType operatorType, string xPath, string criteria)
        {
            Almevan.Shared.UI.CxGridView grid = DialogWatcher.Descendants(control).OfType<Almevan.Shared.UI.CxGridView>().Single();
            // The grid's non-public Add handler adds a row as the Add button would. The new row is
            // then read as the selected filter, which assumes that adding selects it.
            typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
            DataFilterEntryModel row = control.SelectedDataFilter;
            row.OperatorType = operatorType;
            row.XPath = xPath;
            // Every row starts as Equals. Tests that check other operations overwrite it through
            // SelectedDataFilter.
            row.OperationType = FilterOperationType.Equals;
            row.Criteria = criteria;
        }
    }
}

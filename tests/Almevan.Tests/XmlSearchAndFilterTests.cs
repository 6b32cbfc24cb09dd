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
    /// The XML search-and-filter job of the XML module (Workgroup W14), as the library hub opens it behind the licence check.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class XmlSearchAndFilterTests
    {
        [Fact]
        public void SearchAndFilter_MessagesWithTwoFiltersJoinedByAnd_ListsAndSavesOnlyTheMessagesMatchingBoth()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlfilter-" + Guid.NewGuid().ToString("N"));
            string results = Path.Combine(folder, "results");
            Directory.CreateDirectory(results);
            string[] names = { "SMITH", "DOE", "SMITH" };
            string[] statuses = { "NEW", "NEW", "CANCELLED" };
            var entries = names.Select((name, index) =>
            {
                string path = Path.Combine(folder, "order" + index + ".xml");
                File.WriteAllText(path, "<order><patient>" + name + "</patient><status>" + statuses[index] + "</status></order>");
                return new OpenSaveEntry(path);
            }).ToList();

            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Tools > Search and filter XML, then File > Open > Messages... with the three files picked.
                Almevan.PinpointXml.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(form);
                Form dialog = form.OwnedForms.Single();
                MessageFilterControl filterControl = DialogWatcher.Descendants(dialog).OfType<MessageFilterControl>().Single();
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => AnswerOpenDialog(folder, "\"order0.xml\" \"order1.xml\" \"order2.xml\"", ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileOpen", "mnuMenuFileOpenMessage").PerformClick();
                }
                Assert.Equal(entries.Select(p => p.LocalFullName), filterControl.MessageFilter.Files.Select(p => p.LocalFullName).OrderBy(p => p));

                // Two data filters added in the grid (Add, then the row's cells), the second joined by And.
                DataFilterControl dataFilterControl = DialogWatcher.Descendants(dialog).OfType<DataFilterControl>().Single();
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", "SMITH");
                AddDataFilter(dataFilterControl, OperatorType.And, "/order/status", "NEW");
                DialogWatcher.Descendants(filterControl).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();

                MessageListControl messageList = DialogWatcher.Descendants(filterControl).OfType<MessageListControl>().Single();
                IMessage shown = Assert.Single(messageList.MessageList.DisplayedMessages);
                Assert.Equal(entries[0].LocalFullName, shown.GetMessagePointer().OpenSourceEntry.LocalFullName);
                Assert.Equal("1 / 3", DialogWatcher.Descendants(filterControl).OfType<Label>().Single(p => p.Name == "lblDisplayedMessageCount").Text);

                // File > Save > Messages... into the results folder.
                using (var timer = new Timer { Interval = 200 })
                {
                    ticks = 0;
                    timer.Tick += (sender, e) => AnswerFolderDialog(results, ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileSave", "mnuMenuFileSaveMessage").PerformClick();
                }
                Assert.Equal(new[] { "order0.xml" }, Directory.GetFiles(results).Select(Path.GetFileName));
                Assert.Contains("SMITH", File.ReadAllText(Path.Combine(results, "order0.xml")));

                // File > Save > Search and Filter Rules..., the filters deleted, then File > Open > Search and Filter Rules...
                using (var timer = new Timer { Interval = 200 })
                {
                    ticks = 0;
                    timer.Tick += (sender, e) => AnswerOpenDialog(null, Path.Combine(folder, "rules.cxfx"), ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileSave", "mnuMenuFileSaveSearchAndFilterSettings").PerformClick();
                }
                dataFilterControl.DataFilter.Entries.Clear();
                DialogWatcher.Descendants(filterControl).OfType<Button>().Single(p => p.Name == "btnRefresh").PerformClick();
                Assert.Equal(3, messageList.MessageList.DisplayedMessages.Count);
                using (var timer = new Timer { Interval = 200 })
                {
                    ticks = 0;
                    timer.Tick += (sender, e) => AnswerOpenDialog(folder, "rules.cxfx", ref ticks);
                    timer.Start();
                    FileMenu(dialog, "mnuMenuFileOpen", "mnuMenuFileOpenSearchAndFilterSettings").PerformClick();
                }
                Assert.Equal(new[] { "/order/patient", "/order/status" }, dataFilterControl.DataFilter.Entries.Select(p => p.XPath));
                Assert.Equal(entries[0].LocalFullName, Assert.Single(messageList.MessageList.DisplayedMessages).GetMessagePointer().OpenSourceEntry.LocalFullName);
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

        [Fact]
        public void SearchAndFilter_EachOfferedOperation_KeepsTheDocumentsItMeans()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlfilter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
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
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", null);
                var grid = DialogWatcher.Descendants(dataFilterControl).OfType<Almevan.Shared.UI.CxGridView>().Single();
                var operations = (IEnumerable<KeyValuePair<string, FilterOperationType>>)((Telerik.WinControls.UI.GridViewComboBoxColumn)grid.Columns["OperationType"]).DataSource;
                var criteria = new Dictionary<string, string> { { "Equals", "SMITH" }, { "Greater Than", "M" }, { "Greater Than Or Equals", "SMITH" }, { "Less Than", "SMITH" },
                    { "Less Than Or Equals", "SMITH" }, { "Like", "MIT" }, { "Regex", "^S.*S$" }, { "In", "DOE,SMITH" }, { "In Table", "0001" } };
                MessageListControl messageList = DialogWatcher.Descendants(filterControl).OfType<MessageListControl>().Single();
                Func<FilterOperationType, string, int> count = (operation, text) =>
                {
                    dataFilterControl.SelectedDataFilter.OperationType = operation;
                    dataFilterControl.SelectedDataFilter.Criteria = text;
                    DialogWatcher.Descendants(filterControl).OfType<Button>().Single(b => b.Name == "btnRefresh").PerformClick();
                    return messageList.MessageList.DisplayedMessages.Count;
                };

                // Each operation the column offers, by its text, with its criteria: the number of the 4 documents kept.
                var counts = operations.Select(p => new KeyValuePair<string, int>(p.Key, count(p.Value, criteria.ContainsKey(p.Key) ? criteria[p.Key] : null))).ToList();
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
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\"");
                AddDataFilter(dataFilterControl, OperatorType.None, "/order/patient", "DOE");
                Save(dialog, "mnuMenuFileSaveSearchAndFilterSettings", Path.Combine(folder, "rules.cxfx"));
                Open(dialog, "mnuMenuFileOpenSearchAndFilterSettings", folder, "rules.cxfx");

                // File > New, then the File menu's recent files: the rules and order1.xml picked again.
                FileMenu(dialog, "mnuMenuFileNew").PerformClick();
                dataFilterControl.DataFilter.Entries.Clear();
                Assert.Empty(filterControl.MessageFilter.Files);
                ToolStripMenuItem file = DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First();
                file.ShowDropDown();
                ToolStripMenuItem[] recentRules = FileMenu(dialog, "mnuMenuFileRecentSearchAndFilterSettings").DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                ToolStripMenuItem[] recentMessages = FileMenu(dialog, "mnuMenuFileRecentMessage").DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                file.HideDropDown();
                Assert.Contains(Path.Combine(folder, "order0.xml"), recentMessages.Select(p => (string)p.Tag));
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
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is MessageFindReplace || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                Form dialog = ShowSearchAndFilter(form);
                Open(dialog, "mnuMenuFileOpenMessage", folder, "\"order0.xml\" \"order1.xml\" \"order2.xml\" \"order3.xml\"");
                MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();

                // Tools > Find, "doe" typed, Find next twice: the second and then the fourth message's patient selected.
                DialogWatcher.MenuItems(DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items).OfType<ToolStripMenuItem>().Single(p => p.Name == "mnuMenuToolsFind").PerformClick();
                MessageFindReplace find = Application.OpenForms.OfType<MessageFindReplace>().Single();
                DialogWatcher.Descendants(find).OfType<TextBox>().Single(p => p.Name == "txtFind").Text = "doe";
                Button findNext = DialogWatcher.Descendants(find).OfType<Button>().Single(p => p.Name == "btnFindNext");
                findNext.PerformClick();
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
                Assert.Contains(watcher.Closed, p => p.Contains("patient"));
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
        /// Tools > Search and filter XML: the search-and-filter window the library hub opens.
        /// </summary>
        private static Form ShowSearchAndFilter(Form form)
        {
            form.Show();
            Almevan.PinpointXml.Shared.NavigationManager.Instance.ShowSearchAndFilterControl(form);
            return form.OwnedForms.Single();
        }

        /// <summary>
        /// File > Open > that item, with the files picked in the open dialog.
        /// </summary>
        private static void Open(Form dialog, string item, string folder, string fileNames)
        {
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
            return DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First()
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == item);
        }

        /// <summary>
        /// Types the folder (when given), then the files' names, in the open or save dialog shown (Mono's own file dialog) and clicks its Open button.
        /// </summary>
        internal static void AnswerOpenDialog(string folder, string fileNames, ref int ticks)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            if (dialog == null || !dialog.Visible || ++ticks < 10)
            {
                return;
            }
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var fileName = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            var open = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            fileName.Text = ticks == 10 && folder != null ? folder : fileNames;
            dialog.BeginInvoke((Action)open.PerformClick);
        }

        /// <summary>
        /// Selects the folder in the folder dialog shown (Mono's own dialog) and clicks its OK button.
        /// </summary>
        internal static void AnswerFolderDialog(string folder, ref int ticks)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            if (dialog == null || !dialog.Visible || ++ticks != 10)
            {
                return;
            }
            var folderDialog = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            folderDialog.SelectedPath = folder;
            Button ok = DialogWatcher.Descendants(dialog).OfType<Button>().First(p => p.DialogResult == DialogResult.OK || p.Text == "OK");
            dialog.BeginInvoke((Action)ok.PerformClick);
        }

        /// <summary>
        /// The item of the File menu of the search-and-filter window under that sub-menu.
        /// </summary>
        private static ToolStripMenuItem FileMenu(Form dialog, string subMenu, string item)
        {
            return DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.Cast<ToolStripMenuItem>().First()
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == subMenu)
                .DropDownItems.OfType<ToolStripMenuItem>().Single(p => p.Name == item);
        }

        /// <summary>
        /// Clicks the grid's Add button and types the new row's cells.
        /// </summary>
        private static void AddDataFilter(DataFilterControl control, OperatorType operatorType, string xPath, string criteria)
        {
            Almevan.Shared.UI.CxGridView grid = DialogWatcher.Descendants(control).OfType<Almevan.Shared.UI.CxGridView>().Single();
            typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
            DataFilterEntryModel row = control.SelectedDataFilter;
            row.OperatorType = operatorType;
            row.XPath = xPath;
            row.OperationType = FilterOperationType.Equals;
            row.Criteria = criteria;
        }
    }
}

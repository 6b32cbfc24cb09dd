using System;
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
                form.Dispose();
                Directory.Delete(folder, true);
            }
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
            row.OperationType = FilterOperationType.EqualTo;
            row.Criteria = criteria;
        }
    }
}

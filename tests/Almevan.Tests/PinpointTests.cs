/*
 * Drives the search-and-filter panel of the Pinpoint program end to end: a
 * LogFilterSelectorControl on a shown Form, logs written to temporary files, and user actions
 * replayed through public members or, for protected and private handlers, through reflection.
 * Background loading posts its results through the current SynchronizationContext, so each UI test
 * installs a PumpedSynchronizationContext with WindowsFormsSynchronizationContext.AutoInstall
 * turned off. It then polls with PumpUntil until the FilterSelection_Changed handler has stored
 * the expected LogFilterSelectionModel. Each finally block disposes the form, sets AutoInstall
 * back to true, restores the previous context and deletes the files. The tests share static
 * singletons and a message loop, so PinpointFormsCollection keeps them out of parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Almevan Pinpoint: the program start, and the search-and-filter job behind its licence check.
    /// </summary>
    [Collection(PinpointFormsCollection.Name)]
    public class PinpointTests
    {
        /// <summary>
        /// Three ADT messages, each an MSH and a PID segment ended by \r, with a blank \r\n between
        /// messages. PID-3 holds 1001, 1002 and 1003, PID-5.1 is SMITH in the first and third, and
        /// PID-8 is M, F, F. Tests derive other logs by Replace: "|100" occurs only before the
        /// PID-3 values, so replacing it with "|400" turns them into 4001, 4002 and 4003.
        /// </summary>
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\r" +
            "PID|1||1001||SMITH^JOHN||19700101|M\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\r" +
            "PID|1||1002||DOE^JANE||19800101|F\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120200||ADT^A03|3|P|2.5\r" +
            "PID|1||1003||SMITH^ANNA||19900101|F\r" +
            "\r\n";

        /// <summary>
        /// Runs the real main window under Application.Run. A 200 ms timer ticking inside that loop
        /// waits for the Registration form, records whether the search-and-filter control already
        /// sits in the main window, then closes the registration.
        /// </summary>
        [Fact]
        public void Pinpoint_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Pinpoint;
            Almevan.Pinpoint.Main form = Almevan.Pinpoint.NavigationManager.Instance.ShowMain();

            bool registrationShown = false;
            // Starts true, so the final Assert.False passes only if a tick actually found the
            // registration and saw no SearchAndFilterControl in the main window.
            bool searchAndFilterShown = true;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Registration registration = Application.OpenForms.OfType<Registration>().FirstOrDefault();
                    if (registration != null)
                    {
                        registrationShown = true;
                        searchAndFilterShown = Descendants(form).OfType<Almevan.Pinpoint.Shared.SearchAndFilterControl>().Any();
                        registration.Close();
                    }
                };
                timer.Start();
                // Blocks until the main form closes. The timer's Tick handler runs inside this
                // loop, so closing the registration is what must lead to its return.
                Application.Run(form);
            }

            Assert.True(registrationShown);
            // The main form must be disposed once Run returns, which shows that dismissing the
            // registration closed the whole program.
            Assert.True(form.IsDisposed);
            Assert.False(searchAndFilterShown);
        }

        [Fact]
        public void SearchAndFilter_AdvancedDataFilters_AndOrAndIsListsOfferOnlyTheirMembers()
        {
            using (var form = new Form())
            {
                var control = new LogFilterSelectorControl(new LogFilterSelectorControlPresenter()) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                var filters = Descendants(control).OfType<LogDataFilterControl>().Single();
                filters.AdvancedMode = true;
                var grid = Descendants(filters).OfType<Almevan.Shared.UI.CxGridView>().Single();

                // Each DataSource is cast to key-value pairs: the key is the text shown in the
                // drop-down, the value is the enum member stored in the row.
                var operators = (IEnumerable<KeyValuePair<string, OperatorType>>)((Telerik.WinControls.UI.GridViewComboBoxColumn)grid.Columns["OperatorType"]).DataSource;
                var isTypes = (IEnumerable<KeyValuePair<string, FilterIsType>>)((Telerik.WinControls.UI.GridViewComboBoxColumn)grid.Columns["IsType"]).DataSource;
                // Each entry is printed as Key:Value, so "Is Not:IsNot" means the text Is Not maps
                // to FilterIsType.IsNot. The exact arrays also prove that no other member, such as
                // a third operator, is offered.
                Assert.Equal(new[] { "And:And", "Or:Or" }, operators.Select(entry => entry.Key + ":" + entry.Value).ToArray());
                Assert.Equal(new[] { "Is:Is", "Is Not:IsNot" }, isTypes.Select(entry => entry.Key + ":" + entry.Value).ToArray());
            }
        }

        [Fact]
        public void SearchAndFilter_LogFileWithFilterRules_KeepsTheMatchingMessages()
        {
            // A GUID in the folder name keeps parallel or leftover runs from colliding, and the
            // whole folder is removed in finally.
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            string rulesPath = Path.Combine(folder, "smith.cxf");
            File.WriteAllText(logPath, LOG);
            var rules = new LogFilterSelectorPreference();
            // Keeps messages whose PID-5.1 equals SMITH, which in LOG are the first and third
            // (PID-3 1001 and 1003).
            rules.DataFilters.Add(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "SMITH" });
            // The rules are written to a .cxf file so that OpenSearchAndFilterSettings below can
            // load them as a user would.
            LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(rulesPath, rules);

            // The thread's current context is saved here and put back in finally, so later tests
            // on this thread do not inherit the pumped one.
            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                // The panel as Pinpoint's NavigationManager shows it, and the log selection as SearchAndFilterControlPresenter sets it.
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, ShowDataDistribution = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                // The controls created from here on keep this context (they put the Windows Forms one back by default).
                WindowsFormsSynchronizationContext.AutoInstall = false;
                // From here, whatever the loading posts back waits in context's queue and runs
                // only while PumpUntil dequeues it on this thread.
                SynchronizationContext.SetSynchronizationContext(context);

                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex,
                    MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex,
                    SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex,
                    DisplayRetrieveSelectionDataDistribution = true,
                    LazyLoad = true,
                    LowMemoryUsageModeVisible = true,
                    PasteEnabled = true
                };
                LogFilterSelectionModel shown = null;
                var steps = new List<LoadingProgressEventArgs>();
                // The last selection the presenter raised is kept in shown; the waits below poll
                // it.
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                presenter.Loading_Step += (sender, e) => steps.Add(e);
                // The first DisplayData comes with no files attached, as the panel is first shown;
                // the load starts with the second call, after FileMessages is set.
                presenter.DisplayData(selection, false);

                // File > Open: the log is loaded in the background, then shown whole.
                OpenSaveEntry log = Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath);
                // The low-memory mode is decided from the file itself by the reader's large-file
                // check, as opening a file does.
                selection.LowMemoryUsageModeEnabled = HL7MessageReader.ShouldUseLargeFileModeForFiles(new[] { log.LocalFullName });
                // The entry's list of strings starts empty, so the messages come from the file on
                // disk rather than from given text.
                selection.FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { log, new List<string>() } };
                // Cleared so that the wait below can only be satisfied by a selection raised by
                // this load and not by the earlier empty one.
                shown = null;
                presenter.DisplayData(selection, false);
                // TotalMessageQuantity reaches 3 only when every message of LOG has been read.
                context.PumpUntil(() => shown != null && shown.TotalMessageQuantity == 3);
                Assert.Equal(3, shown.LogDataOrder.SelectedMessages.Count);
                // At least one Loading_Step with Finished set must have been raised, which is what
                // the loading bar waits for.
                Assert.Contains(steps, step => step.Finished);

                // File > Open search and filter rules: only the messages the rules keep are listed.
                shown = null;
                // The rules file is opened through the same library entry type as logs, then the
                // filter is applied to the messages already loaded.
                presenter.OpenSearchAndFilterSettings(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(rulesPath));
                context.PumpUntil(() => shown != null);

                Assert.True(shown.LogDataFilter.ContainsDataFilters);
                // A message is written back to HL7 text and split on \r, so index 1 is the PID
                // line. Splitting that line on | gives PID-3 at index 3, for example
                // "PID|1||1001||..." gives 1001. Only 1001 and 1003 remain after the filter.
                Assert.Equal(new[] { "1001", "1003" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());

                // Tools > Find, Find next: the dialog counts the text's occurrences in the messages listed.
                presenter.ShowFind(true);
                // ShowFind opens the find dialog as an open form. Single also proves only one
                // exists, and using disposes it before the finally block runs.
                using (HL7FindReplace find = Application.OpenForms.OfType<HL7FindReplace>().Single())
                {
                    find.FindWhat = "SMITH";
                    Descendants(find).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Find next").PerformClick();
                    // Two occurrences because the filter left only the two messages holding the
                    // searched name; the third message is no longer listed.
                    Assert.Contains(Descendants(find).OfType<Label>(), label => label.Text == "2 occurrence(s)");
                }
            }
            finally
            {
                // Disposes the form before the context is restored, so that disposal does not post
                // work into a context that is gone.
                form.Dispose();
                // Put back before the previous context, so that controls created by later tests
                // install the Windows Forms context again.
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                // Removes the log and the rules file together with the folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The message list shows each segment on a line of its own, and Find next selects the text found.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessageList_ShowsEachSegmentOnALine()
        {
            // A single temporary file, deleted in finally, is enough here; no rules file is
            // needed.
            string logPath = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                LogFilterSelectionModel selection = CreateSelection();
                selection.FileMessages.Add(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>());
                presenter.DisplayData(selection, false);
                context.PumpUntil(() => shown != null && shown.TotalMessageQuantity == 3);

                // The RichTextBox inside the panel's LogMessageListControl is the visible message
                // list.
                RichTextBox list = Descendants(Descendants(form).OfType<LogMessageListControl>().Single()).OfType<RichTextBox>().Single();
                // Only the first three characters of each line are kept. With a segment per line
                // and a blank line between messages, the nine lines read MSH, PID, empty, three
                // times over; Take(9) ignores any trailing lines.
                Assert.Equal(new[] { "MSH", "PID", "", "MSH", "PID", "", "MSH", "PID", "" }, list.Lines.Select(line => line.Substring(0, Math.Min(3, line.Length))).Take(9));
                presenter.ShowFind(true);
                using (HL7FindReplace find = Application.OpenForms.OfType<HL7FindReplace>().Single())
                {
                    find.FindWhat = "DOE^JANE";
                    Descendants(find).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Find next").PerformClick();
                    // Find next must select the exact text found, proving the selection offsets
                    // match the list's text.
                    Assert.Equal("DOE^JANE", list.SelectedText);
                }
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                File.Delete(logPath);
            }
        }

        /// <summary>
        /// The mouse over a patient's name in the message list: its tip gives the field and its value.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessageListHoveredOnAName_TipGivesTheFieldAndItsValue()
        {
            ShowLog((list, context) =>
            {
                // One character past the start of the searched name lands inside PID-5's first
                // component, and the 2-pixel offset below puts the mouse on the glyph rather than
                // on its edge.
                System.Drawing.Point name = list.GetPositionFromCharIndex(list.Text.IndexOf("DOE^JANE") + 1);
                // OnMouseMove is protected on Control, so it is invoked by reflection to raise the
                // move the control handles.
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.None, 0, name.X + 2, name.Y + 2, 0) });
                // The tip belongs to the LogMessageListControl that hosts the RichTextBox, hence
                // list.Parent.
                var tip = (ToolTip)typeof(LogMessageListControl).GetField("_toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list.Parent);
                // The tip shown (Mono's tool tip window).
                var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                Assert.True(window.Visible);
                // The mouse lies in component 1 of PID-5, so the tip names PID.5.1 and gives only
                // that component's value, not the whole field.
                Assert.Equal("PID.5.1 = DOE", window.Text);
            });
        }

        /// <summary>
        /// Right click on a message of the list, Message Definition: the structure of that message opens, its
        /// segments under it.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessageListRightClickMessageDefinition_ShowsTheStructureOfThatMessage()
        {
            ShowLog((list, context) =>
            {
                // A zero-length selection places the caret inside the second message, which the
                // menu's actions work from.
                list.Select(list.Text.IndexOf("DOE^JANE"), 0);
                // A right-button OnMouseUp, raised by reflection, is what builds and shows the
                // control's action menu.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list.Parent);
                // The menu is closed at once so no popup stays open; its items stay in Items and
                // can still be clicked through PerformClick.
                actions.Close();
                Assert.Single(actions.Items.Cast<ToolStripItem>(), item => item.Text == "Message Definition").PerformClick();
                // The structure opens in a form of its own, found as the only open form hosting a
                // MessageStructureControl.
                Form structure = Application.OpenForms.Cast<Form>().Single(form => Descendants(form).OfType<MessageStructureControl>().Any());
                try
                {
                    BaseEditorNode message = Assert.Single(Descendants(structure).OfType<MessageStructureControl>().Single().RootNodes);
                    Assert.Equal(new[] { "MSH", "PID" }, message.Nodes.Cast<BaseEditorNode>().Select(node => node.Name));
                    // A08 is the second message's type, so the structure shown is the one under
                    // the caret and not the first message's.
                    Assert.Contains("A08", Descendants(structure).OfType<TreeView>().Single().Nodes[0].Text);
                }
                finally
                {
                    // Disposed here, inside ShowLog's watcher, so that the structure form it
                    // closes is one the watcher's filter covers.
                    structure.Dispose();
                }
            });
        }

        /// <summary>
        /// Right click on a given name in the message list, each Add Data ... To Selection: PID-5.2 lands in the data
        /// filters, the data order and the data distribution's fields; with a reference profile the data order's Field and
        /// Component cells, which its grid writes itself, show the profile's names.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessageListRightClickAddData_PutsTheFieldInTheFilterOrderAndDistributionTabs()
        {
            ShowLog((list, context) =>
            {
                // Each pass places the caret again and reopens the menu, so that each of the three
                // entries acts on the same position inside the given name.
                foreach (string entry in new[] { "Add Data Filter To Selection", "Add Data Order To Selection", "Add Data Distribution To Selection" })
                {
                    list.Select(list.Text.IndexOf("JANE"), 0);
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list.Parent);
                    actions.Close();
                    Assert.Single(actions.Items.Cast<ToolStripItem>(), item => item.Text == entry).PerformClick();
                }
                Form form = list.FindForm();
                LogDataFilterEntryModel filter = Assert.Single(Descendants(form).OfType<LogDataFilterControl>().Single().LogDataFilter.DataFilters);
                LogDataOrderEntryModel order = Assert.Single(Descendants(form).OfType<LogDataOrderControl>().Single().LogDataOrder.DataOrders);
                DataDistributionFieldModel field = Assert.Single(Descendants(form).OfType<DataDistributionFieldsControl>().Single().DataDistributionFields.Fields);
                // The caret is in the given name, component 2 of PID-5, so each tab receives PID,
                // field 5, component 2.
                Assert.Equal(new[] { "PID-5.2", "PID-5.2", "PID-5.2" }, new[] { filter.Segment + "-" + filter.Field + "." + filter.Component, order.Segment + "-" + order.Field + "." + order.Component, field.Segment + "-" + field.Field + "." + field.Component });
                var grid = Descendants(Descendants(form).OfType<LogDataOrderControl>().Single()).OfType<Almevan.Shared.UI.CxGridView>().Single();
                // With the reference profile, the order grid's Field and Component cells show the
                // number and the profile's name, as in 5 - Patient Name and 2 - Given Name.
                Assert.Equal(new object[] { "PID", "5 - Patient Name", "2 - Given Name" }, new[] { "Segment", "Field", "Component" }.Select(column => Assert.Single(grid.Rows).Cells[column].Value));
            }, ProfileLibrary.CreateProfile());
        }

        /// <summary>
        /// The Filter tab's Add..., then the Sort tab's Add...: the new row's SEGMENT list offers the log's segments (and the
        /// new filter row, made current, starts unticked: the messages all stay).
        /// </summary>
        [Fact]
        public void SearchAndFilter_FilterAndSortTabsAdd_NewRowsSegmentListOffersTheLogsSegments()
        {
            ShowLog((list, context) =>
            {
                Form form = list.FindForm();
                foreach (Control tab in new Control[] { Descendants(form).OfType<LogDataFilterControl>().Single(), Descendants(form).OfType<LogDataOrderControl>().Single() })
                {
                    var grid = Descendants(tab).OfType<Almevan.Shared.UI.CxGridView>().Single();
                    // OnAddClick is non-public on CxGridView, so it is invoked by reflection as
                    // the Add button would.
                    typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
                    if (tab is LogDataFilterControl)
                    {
                        // The new filter row is made current and so handled (unticked, first segment, Exists): all the messages stay.
                        Assert.All(new[] { "SMITH^JOHN", "DOE^JANE", "SMITH^ANNA" }, name => Assert.Contains(name, list.Text));
                    }
                    // The single new row and its Segment column are made current before BeginEdit,
                    // so the editor opens on that cell.
                    grid.CurrentRow = Assert.Single(grid.Rows);
                    grid.CurrentColumn = grid.Columns["Segment"];
                    ComboBox segments = null;
                    // Subscribed before BeginEdit, since the editor raises this event while it
                    // opens; the ComboBox hosted by the drop-down editor is kept.
                    grid.CellEditorInitialized += (sender, e) => segments = (ComboBox)((Telerik.WinControls.UI.RadDropDownListEditorElement)e.ActiveEditor.EditorElement).HostedControl;
                    Assert.True(grid.BeginEdit());
                    // The "-" entry is left out, so the remaining entries must be exactly the
                    // log's segments and nothing else.
                    Assert.Equal(new[] { "MSH", "PID" }, segments.Items.Cast<object>().Select(segments.GetItemText).Where(name => name != "-"));
                    grid.EndEdit();
                }
            });
        }

        /// <summary>
        /// JANE selected in the message list, right click, Add Data Filter To Selection, Refresh: only her message stays.
        /// </summary>
        [Fact]
        public void SearchAndFilter_MessageListValueSelectedAddDataFilter_RefreshKeepsOnlyItsMessage()
        {
            ShowLog((list, context) =>
            {
                // Four characters are selected this time, not a bare caret, so the new filter
                // takes the selected value as its criterion.
                list.Select(list.Text.IndexOf("JANE"), 4);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list.Parent);
                actions.Close();
                actions.Items.Cast<ToolStripItem>().Single(item => item.Text == "Add Data Filter To Selection").PerformClick();
                Control refresh = Descendants(list.FindForm()).Single(control => control.Name == "btnApplyChanges");
                // OnClick is protected, so the Refresh button named btnApplyChanges is clicked
                // through reflection, which raises its Click.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(refresh, new object[] { EventArgs.Empty });
                // The filtered result arrives through the pumped context; waiting until no SMITH
                // message is listed avoids a fixed delay.
                context.PumpUntil(() => !list.Text.Contains("SMITH"));
                Assert.Contains("DOE^JANE", list.Text);
            });
        }

        /// <summary>
        /// A message added to the log on disk, then the file list's Refresh: the message is listed and counted.
        /// </summary>
        [Fact]
        public void SearchAndFilter_LogGrownOnDiskThenRefresh_CountsItsNewMessage()
        {
            ShowLog((list, context) =>
            {
                Form form = list.FindForm();
                Control files = Descendants(form).OfType<LogMessageSegmentFilterControl>().Single();
                // The plain ListBox of the file list, not the CheckedListBox, holds the log's
                // path. Three copies of LOG's messages with PID-3 4001 to 4003 are appended to
                // that file on disk.
                File.AppendAllText(Descendants(files).OfType<ListBox>().Single(box => !(box is CheckedListBox)).Items.Cast<string>().Single(), LOG.Replace("|100", "|400"));
                Descendants(files).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Refresh").PerformClick();
                // 4003 is the last id appended, so its presence means the whole appended content
                // was read.
                context.PumpUntil(() => list.Text.Contains("4003"));
                // Three original plus three appended messages give 6 of 6 in the message tab's
                // title.
                Assert.Equal("Message 6 of 6", Descendants(form).OfType<Almevan.Shared.UI.TabPage>().Single(tab => tab.Name == "tabMessagePage").Text);
            });
        }

        /// <summary>
        /// Cancel while a log of 36,000 messages loads: the loading stops at the next message, and the messages read
        /// so far are shown.
        /// </summary>
        [Fact]
        public void SearchAndFilter_CancelWhileALargeLogLoads_StopsAtTheNextMessage()
        {
            string logPath = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N") + ".hl7");
            // 12000 copies of the three-message LOG give 36,000 messages, enough that the load is
            // still running when cancel is asked.
            File.WriteAllText(logPath, string.Concat(Enumerable.Repeat(LOG, 12000)));
            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                // Cancel as Pinpoint's loading bar asks it, at the first message read.
                presenter.Loading_Step += (sender, e) =>
                {
                    // Cancels during the load, from the progress step of the first message; steps
                    // raised with Finished set are ignored.
                    if (!e.Finished && e.IndexCurrentElement == 1)
                    {
                        presenter.CancelLoading();
                    }
                };
                LogFilterSelectionModel selection = CreateSelection();
                selection.FileMessages.Add(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>());
                presenter.DisplayData(selection, false);
                // Messages is set once the load has stopped, whether it was cancelled or not.
                context.PumpUntil(() => shown != null && shown.Messages != null);

                // At least one message was read before cancel, and fewer than all 36,000, so the
                // load stopped early yet kept what it had.
                Assert.InRange(shown.Messages.Count, 1, 35999);
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                File.Delete(logPath);
            }
        }

        /// <summary>
        /// Sort on PID-3 ascending, the identifiers numbers of different lengths: 9 comes before 10.
        /// </summary>
        [Fact]
        public void SearchAndFilter_SortOnNumbersOfDifferentLengths_OrdersThemByValue()
        {
            // PID-3 becomes 10, 9 and 1003 in the three messages; messages are built directly from
            // text, with no panel or context.
            var messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(LOG.Replace("|1001|", "|10|").Replace("|1002|", "|9|"));
            var order = new List<DataOrder> { new DataOrder { Enabled = true, Segment = "PID", Field = 3, OrderType = LogDataOrderType.Ascending } };

            // No profile and no further inputs are given; the sort values come out through
            // elements, which this test does not check.
            var sorted = HL7MessageOrder.OrderMessages(order, messages, null, null, out List<List<object>> elements);

            // Compared as text the order would be 10, 1003, 9. Compared by value it is 9, 10,
            // 1003, which is what this asserts.
            Assert.Equal(new[] { "9", "10", "1003" }, sorted.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
        }

        /// <summary>
        /// The sort of a log on PID-3, then that of another log without PID on MSH-10: the sort shown leaves the former
        /// log's order as the user ticked it.
        /// </summary>
        [Fact]
        public void SearchAndFilter_SortOfAnotherLogShown_LeavesTheFormerLogsOrderTicked()
        {
            using (var form = new Form())
            {
                var presenter = new LogDataOrderControlPresenter();
                form.Controls.Add(new LogDataOrderControl(presenter));
                form.Show();
                var former = new LogDataOrderModel { SegmentNames = new HashSet<string> { "MSH", "PID" }, Messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(LOG) };
                former.ResetDataOrders(new List<LogDataOrderEntryModel> { new LogDataOrderEntryModel(new DataOrder { Enabled = true, Segment = "PID", Field = 3, OrderType = LogDataOrderType.Ascending }) });
                // PID is renamed ZZZ, so this log's segment set holds only MSH and its own order
                // uses MSH-10.
                var other = new LogDataOrderModel { SegmentNames = new HashSet<string> { "MSH" }, Messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(LOG.Replace("PID|", "ZZZ|")) };
                other.ResetDataOrders(new List<LogDataOrderEntryModel> { new LogDataOrderEntryModel(new DataOrder { Enabled = true, Segment = "MSH", Field = 10, OrderType = LogDataOrderType.Ascending }) });

                presenter.DisplayData(former);
                // Showing the other log, whose segments lack PID, must not untick the former's PID
                // sort, which would otherwise be lost when the user returns to it.
                presenter.DisplayData(other);

                // Both orders stay ticked, the former despite PID being absent from the log now
                // shown.
                Assert.True(Assert.Single(former.DataOrders).Enabled);
                Assert.True(Assert.Single(other.DataOrders).Enabled);
            }
        }

        [Fact]
        public void SearchAndFilter_SaveSettingsThenOpenThem_FilterAndSortComeBackAndApply()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            string rulesPath = Path.Combine(folder, "smith.cxf");
            File.WriteAllText(logPath, LOG);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;

                // The log, filtered on PID-5.1 = SMITH and sorted on PID-3 descending.
                var filter = new LogDataFilterModel();
                filter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "SMITH" }));
                var order = new LogDataOrderModel();
                order.ResetDataOrders(new List<LogDataOrderEntryModel> { new LogDataOrderEntryModel(new DataOrder { Enabled = true, Segment = "PID", Field = 3, OrderType = LogDataOrderType.Descending }) });
                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex,
                    MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex,
                    SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex,
                    LazyLoad = true,
                    FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>() } },
                    LogDataFilter = filter,
                    LogDataOrder = order
                };
                // The selection is shown with the filter and the descending sort already set on
                // it.
                presenter.DisplayData(selection, true);
                // The filter keeps the two messages with PID-5.1 SMITH.
                context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2);

                // File > Save search and filter settings, then the filters cleared as File > New does. (Mono's save dialog
                // starts on the desktop folder, which this machine lacks: it is the test's folder here.)
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 10; // the dialog is in the folder already: only the file name is typed
                    // On each tick AnswerOpenDialog works on the file dialog while
                    // SaveSearchAndFilterSettings blocks in it; ticks is passed by reference.
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(rulesPath, ref ticks);
                    timer.Start();
                    presenter.SaveSearchAndFilterSettings();
                }
                // The settings file must exist before anything is cleared, since the reopen step
                // below reads it.
                Assert.True(File.Exists(rulesPath));
                presenter.ClearDataFilterDataSortDataDistributionField();
                presenter.UpdateDataFilter(shown);
                // With the filter and sort cleared and the filter rerun, all three messages are
                // listed again.
                context.PumpUntil(() => shown.LogDataOrder.SelectedMessages.Count == 3);

                // File > Open search and filter settings: the filter and the sort are back and applied.
                shown = null;
                using (var timer = new Timer { Interval = 200 })
                {
                    // Starts from 0 and not from 10 as in the save step above.
                    int ticks = 0;
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(rulesPath, ref ticks);
                    timer.Start();
                    presenter.OpenSearchAndFilterSettings();
                }
                context.PumpUntil(() => shown != null);

                // The filter and the sort both come back from the file and not only one of them.
                Assert.True(shown.LogDataFilter.ContainsDataFilters);
                Assert.True(shown.LogDataOrder.ContainsDataOrders);
                // Descending on PID-3 puts 1003 before 1001, so the order proves the sort was
                // applied as well as the filter.
                Assert.Equal(new[] { "1003", "1001" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_SaveResultSplitByMessageCount_EachFileHoldsOneFilteredMessage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            File.WriteAllText(logPath, LOG);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                bool saved = false;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                // SaveResult_Done marks the end of the save; the wait below polls it.
                presenter.SaveResult_Done += (sender, e) => saved = true;

                // The log filtered on PID-5.1 = SMITH.
                var filter = new LogDataFilterModel();
                filter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "SMITH" }));
                var selection = new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
                {
                    LazyLoad = true,
                    FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>() } },
                    LogDataFilter = filter
                };
                presenter.DisplayData(selection, true);
                context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2);

                // File > Save > Messages: split by message count (1), saved as result.hl7 in the save dialog (Mono's
                // starts on the desktop folder, which this machine lacks: it is the test's folder here).
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 10;
                    timer.Tick += (sender, e) =>
                    {
                        // The dialog registers with its presenter when the program's message loop is idle.
                        Application.RaiseIdle(EventArgs.Empty);
                        // Only a visible, enabled options dialog whose data is already set is
                        // used; before the idle event it may lack its data.
                        SplittedResultsFile options = Application.OpenForms.OfType<SplittedResultsFile>().FirstOrDefault(p => p.Visible && p.Enabled && p.SplittedResultsFileData != null);
                        if (options != null)
                        {
                            options.SplittedResultsFileData.SplitResultsOption = SplitResultsOptions.MessageCount;
                            options.SplittedResultsFileData.MessageCount = 1;
                            // The Save button is clicked through BeginInvoke so that the click
                            // runs after this tick returns, from the dialog's message loop.
                            options.BeginInvoke((Action)Descendants(options).OfType<System.Windows.Forms.Button>().First(b => b.AccessibleName == "btnSave").PerformClick);
                        }
                        // Each tick also tries the file dialog that follows, typing result.hl7 in
                        // the test's folder.
                        DocumentLibraryTests.AnswerOpenDialog(Path.Combine(folder, "result.hl7"), ref ticks);
                    };
                    timer.Start();
                    presenter.SaveResult();
                    // The save work may be posted back, so the context is pumped until
                    // SaveResult_Done is raised.
                    context.PumpUntil(() => saved);
                }

                // Sorted by name so result_1 and result_2 are compared in a fixed order.
                string[] files = Directory.GetFiles(folder, "result_*.hl7").OrderBy(f => f).ToArray();
                Assert.Equal(new[] { "result_1.hl7", "result_2.hl7" }, files.Select(Path.GetFileName).ToArray());
                // With one message per file, each file's second \r line is PID, and its fourth
                // |-separated value is PID-3: 1001 in the first file and 1003 in the second.
                Assert.Equal(new[] { "1001", "1003" }, files.Select(f => File.ReadAllText(f).Split('\r')[1].Split('|')[3]).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// File > Save > Messages onto a file that is already there: Cancel in the overwrite question saves nothing.
        /// </summary>
        [Fact]
        public void SearchAndFilter_SaveResultOnAnExistingFileQuestionCancelled_SavesNothing()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The file exists before the save so that the presenter has to ask whether to
            // overwrite it.
            File.WriteAllText(Path.Combine(folder, "result.hl7"), LOG);
            try
            {
                // A fake view returns this name from its save dialog and Cancel to the overwrite
                // question, with no window shown.
                var view = new SplittedResultsFileView { FileName = Path.Combine(folder, "result.hl7"), Answer = DialogResult.Cancel };
                var presenter = new Almevan.Shared.UI.Presentation.SplittedResultsFilePresenter(new Almevan.Shared.UI.Presentation.SplittedResultsFileModel { SplitResultsOption = SplitResultsOptions.NoSplit });
                bool saved = false;
                presenter.SplittedResultsFileOptions_Selected += (sender, e) => saved = true;
                // RegisterView is what subscribes the presenter to Save_Clicked, so it must come
                // before ClickSave.
                presenter.RegisterView(view, Almevan.Shared.UI.Resources.Resource.ResourceManager);

                view.ClickSave();

                // Cancel in the question stops the selection event, and no error is reported to
                // the view either.
                Assert.False(saved);
                Assert.Empty(view.Errors);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_OpenTwoLogFilesInTheSelectorThenOpenItAgainThenAnotherLog_ListsTheirMessagesEachTime()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The second log's ids become 2001 to 2003 and the third's 3001 to 3003, so each log's
            // messages can be told apart.
            string[] logPaths = { Path.Combine(folder, "adt1.hl7"), Path.Combine(folder, "adt2.hl7") };
            File.WriteAllText(logPaths[0], LOG);
            File.WriteAllText(logPaths[1], LOG.Replace("|100", "|200"));
            string otherPath = Path.Combine(folder, "adt3.hl7");
            File.WriteAllText(otherPath, LOG.Replace("|100", "|300"));

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, ShowDataDistribution = true, Dock = DockStyle.Fill });
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                LogFilterSelectionModel selection = CreateSelection();
                presenter.DisplayData(selection, false);

                using (var watcher = new DialogWatcher(f => f == form || f is HL7ReferenceSelector || f is Almevan.Shared.UI.MessageBox && f.Text == "Remove all files"))
                {
                    // File > Open: the two logs dropped on the selector's file list, which offers Next.
                    OpenLog(presenter, form, selection, selector =>
                    {
                        Drop(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(), logPaths);
                        Assert.True(selector.NextEnabled);
                    });
                    // The wait also ends as soon as the watcher has recorded a closed form, so an
                    // unexpected close fails at the assertions below instead of after the
                    // 20-second limit.
                    context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 6 || watcher.Closed.Count > 0);

                    // File > Open again: the selector lists the files of the log shown and reads them again.
                    shown = null;
                    // Reopening lists both files of the log shown, in the order they were dropped.
                    OpenLog(presenter, form, selection, selector => Assert.Equal(logPaths, DialogWatcher.Descendants(selector).OfType<ListBox>().Single().Items.Cast<string>().ToArray()));
                    context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 6 || watcher.Closed.Count > 0);
                    // Ids are sorted before comparing, since the two files' messages may come back
                    // interleaved in any order.
                    Assert.Equal(new[] { "1001", "1002", "1003", "2001", "2002", "2003" }, shown.LogDataOrder.SelectedMessages.Select(message => message.GetFieldFirstValue("PID", 3)).OrderBy(id => id).ToArray());

                    // File > Open again: Remove all, its question answered Yes, another log dropped: that log alone is listed.
                    shown = null;
                    OpenLog(presenter, form, selection, selector =>
                    {
                        // Remove all raises a question box; the step answers it Yes, which clears
                        // the file list before the third log is dropped.
                        DialogSteps.Run<Almevan.Shared.UI.MessageBox>(() => DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Remove all").PerformClick(), question =>
                        {
                            DocumentLibraryTests.AnswerQuestion(DialogResult.Yes);
                            return true;
                        });
                        Drop(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(), otherPath);
                    });
                    context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 3 || watcher.Closed.Count > 0);
                    Assert.Equal(new[] { "3001", "3002", "3003" }, shown.LogDataOrder.SelectedMessages.Select(message => message.GetFieldFirstValue("PID", 3)).OrderBy(id => id).ToArray());
                    // The panel's plain file list then shows the third log alone.
                    Assert.Equal(new[] { otherPath }, DialogWatcher.Descendants(DialogWatcher.Descendants(form).OfType<LogMessageSegmentFilterControl>().Single()).OfType<ListBox>().Single(list => !(list is CheckedListBox)).Items.Cast<string>().ToArray());

                    // File > New as SearchAndFilterControlPresenter does it, then the first log opened again: all its messages and types.
                    presenter.ClearMessages(true);
                    presenter.ClearDataFilterDataSortDataDistributionField();
                    shown = null;
                    OpenLog(presenter, form, selection, selector => Drop(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(), logPaths[0]));
                    context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 3 || watcher.Closed.Count > 0);
                    // On failure the message names each form the watcher saw close.
                    Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                }
                Assert.Equal(new[] { "1001", "1002", "1003" }, shown.LogDataOrder.SelectedMessages.Select(message => message.GetFieldFirstValue("PID", 3)).OrderBy(id => id).ToArray());
                // The first CheckedListBox lists the message types; three (A01, A03, A08) mean the
                // types were read again after the clear.
                Assert.Equal(3, DialogWatcher.Descendants(DialogWatcher.Descendants(form).OfType<LogMessageSegmentFilterControl>().Single()).OfType<CheckedListBox>().First().Items.Count);
            }
            finally
            {
                // Any selector left open by a failure is disposed before the form it was shown
                // over.
                Application.OpenForms.OfType<HL7ReferenceSelector>().ToList().ForEach(dialog => dialog.Dispose());
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchAndFilter_LogFromPostgreSqlQueryChosenInTheSelector_ListsTheMessagesTheQueryReturns()
        {
            using (var database = new PostgreSqlServer())
            {
                // LOG split on \r\n yields three messages with their \r-separated segments; each
                // becomes a quoted SQL literal in one multi-row INSERT.
                database.Run("CREATE TABLE messages (id serial primary key, content text); INSERT INTO messages (content) VALUES "
                    + string.Join(", ", LOG.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(message => "('" + message + "')")) + ";");
                // Sets up the application state the connection editors and data access providers
                // use.
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();

                SynchronizationContext previousContext = SynchronizationContext.Current;
                var context = new PumpedSynchronizationContext();
                var form = new Form();
                string logPath = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N") + ".hl7");
                File.WriteAllText(logPath, LOG.Replace("|100", "|200"));
                try
                {
                    var presenter = new LogFilterSelectorControlPresenter();
                    form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill });
                    form.Show();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    LogFilterSelectionModel shown = null;
                    presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                    LogFilterSelectionModel selection = CreateSelection();

                    // The watcher covers the panel, the selector and both connection editors,
                    // which this test opens.
                    using (var watcher = new DialogWatcher(f => f == form || f is HL7ReferenceSelector || f is DataAccessConnectionEditor || f is DatabaseConnectionEditor))
                    {
                        // File > Open: a log file first.
                        OpenLog(presenter, form, selection, selector => Drop(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(), logPath));
                        context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 3 || watcher.Closed.Count > 0);
                        shown = null;

                        // File > Open again: Remove all, Database, no connection chosen yet; then a query connection made in the editors and chosen.
                        OpenLog(presenter, form, selection, selector =>
                        {
                            DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Remove all").PerformClick();
                            DialogWatcher.Descendants(selector).OfType<RadioButton>().Single(radio => radio.Text == "Database").PerformClick();
                            // Database chosen with no connection selected yet leaves Next
                            // disabled.
                            Assert.False(selector.NextEnabled);
                            // The query typed, then another connection begun in the same sitting (New): the first keeps its values.
                            MakeConnections(selector, "Messages of hl7log", Almevan.Connectors.Util.DataImporterUtil.CustomDataAccessProviderName, new DatabaseConnection(null, DatabaseType.PostgreSQL, database.ConnectionString), editor =>
                            {
                                // The query is typed, then New begins another connection in the
                                // same editor.
                                DialogSteps.Get<Control>(editor, "txtQuery").Text = "SELECT content FROM messages WHERE content LIKE '%SMITH%' ORDER BY id";
                                DialogSteps.Click(editor, "btnNew");
                            });
                            // The first connection still carries the typed query in the saved
                            // settings after New, proving New did not discard it.
                            Assert.Equal("SELECT content FROM messages WHERE content LIKE '%SMITH%' ORDER BY id", ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName("Messages of hl7log").GetParameterValue("Query"));
                            ComboBox connections = DialogWatcher.Descendants(selector).OfType<ComboBox>().Single();
                            connections.SelectedItem = connections.Items.OfType<DataAccessConnection>().Single(connection => connection.Name == "Messages of hl7log");
                            // Setting SelectedItem in code does not raise
                            // SelectionChangeCommitted, so OnSelectionChangeCommitted is invoked
                            // by reflection as a user's pick would.
                            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(connections, new object[] { EventArgs.Empty });
                            Assert.True(selector.NextEnabled);
                        });
                        // The query's LIKE keeps the two messages holding SMITH.
                        context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2 || watcher.Closed.Count > 0);
                        Assert.True(watcher.Closed.Count == 0, string.Join(" | ", watcher.Closed));
                    }
                    // The query's ORDER BY id puts 1001 before 1003.
                    Assert.Equal(new[] { "1001", "1003" }, shown.LogDataOrder.SelectedMessages.Select(message => HL7MessageWriter.WriteHL7Message(message).Split('\r')[1].Split('|')[3]).ToArray());
                }
                finally
                {
                    Application.OpenForms.OfType<HL7ReferenceSelector>().ToList().ForEach(dialog => dialog.Dispose());
                    form.Dispose();
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                    SynchronizationContext.SetSynchronizationContext(previousContext);
                    // Both the named connection and the one begun by New are removed from the
                    // saved settings, with their database connections.
                    RemoveConnections("Messages of hl7log");
                    RemoveConnections("New Data Access Connection Name");
                    File.Delete(logPath);
                }
            }
        }

        [Fact]
        public void SearchAndFilter_LogFromAQueryInLowMemoryUsageMode_KeepsItsMessagesAndSegmentsAsPointers()
        {
            using (var database = new PostgreSqlServer())
            {
                database.Run("CREATE TABLE messages (id serial primary key, content text); INSERT INTO messages (content) VALUES "
                    + string.Join(", ", LOG.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(message => "('" + message + "')")) + ";");
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                // A GUID in the name keeps this database connection from clashing with any saved
                // one; it is removed in finally.
                var databaseConnection = new DatabaseConnection("hl7log " + Guid.NewGuid().ToString("N"), DatabaseType.PostgreSQL, database.ConnectionString);
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.Add(databaseConnection);
                try
                {
                    var connection = new DataAccessConnection("Messages of hl7log", Almevan.Connectors.Util.DataImporterUtil.CustomDataAccessProviderName);
                    connection.SetParameterValue("DatabaseConnectionName", databaseConnection.Name, true, false);
                    // The query returns the whole table in id order.
                    connection.SetParameterValue("Query", "SELECT content FROM messages ORDER BY id", true, false);
                    LogFilterSelectionModel selection = CreateSelection();
                    selection.SelectionType = LogReferenceSelectionType.DatabaseOrFile;
                    selection.DataAccessConnection = connection;
                    selection.LowMemoryUsageModeEnabled = true;

                    // Loaded here without the panel or a pumped context.
                    selection.LoadMessages();

                    // In low-memory mode the messages stay as pointers; GetContent reads each
                    // back, and its PID-3 gives the ids in query order.
                    Assert.Equal(new[] { "1001", "1002", "1003" }, selection.MessagePointers.Select(pointer => pointer.GetContent().Split('\r')[1].Split('|')[3]).ToArray());
                    // Segment pointers are grouped by segment name. Element (5, 0, 0) with the
                    // field separator and encoding characters gives the whole PID-5 value, such as
                    // SMITH^JOHN; a segment that cannot be read yields null.
                    Assert.Equal(new[] { "SMITH^JOHN", "DOE^JANE", "SMITH^ANNA" }, selection.SegmentPointers["PID"].Select(pair => pair.SegmentPointer.GetSegmentObject()?.GetElementValue(5, 0, 0, "|", "^~\\&")).ToArray());
                }
                finally
                {
                    ApplicationContext.Instance.CommonSettings.DatabaseConnections.Remove(databaseConnection);
                }
            }
        }

        [Fact]
        public void SearchAndFilter_UntickASegmentAndAddAFieldToTheFieldList_DataDistributionCountsItsValuesAndExportsThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string logPath = Path.Combine(folder, "adt.hl7");
            File.WriteAllText(logPath, LOG);

            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                var control = new LogFilterSelectorControl(presenter) { SaveResultVisible = true, ShowDataDistribution = true, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                bool addFieldRaised = false;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                presenter.AddField_Clicked += (sender, e) => addFieldRaised = true;

                // The log, filtered on PID-5.1 = SMITH.
                var filter = new LogDataFilterModel();
                filter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "SMITH" }));
                LogFilterSelectionModel selection = CreateSelection();
                selection.FileMessages = new Dictionary<OpenSaveEntry, List<string>> { { Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>() } };
                selection.LogDataFilter = filter;
                presenter.DisplayData(selection, true);
                context.PumpUntil(() => shown != null && shown.LogDataOrder.SelectedMessages.Count == 2);

                // The segment filter lists the log's message types and segments; with PID unticked the filter on PID no longer applies.
                CheckedListBox[] lists = DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<LogMessageSegmentFilterControl>().Single()).OfType<CheckedListBox>().ToArray();
                Assert.Equal(new[] { "ADT_A01", "ADT_A03", "ADT_A08" }, lists[0].Items.Cast<string>().OrderBy(name => name).ToArray());
                Assert.Equal(new[] { "MSH", "PID" }, lists[1].Items.Cast<string>().OrderBy(name => name).ToArray());
                // Unticking PID takes PID out of the filtering, so the filter on PID-5.1 stops
                // applying and all three messages return.
                lists[1].SetItemChecked(lists[1].Items.IndexOf("PID"), false);
                context.PumpUntil(() => shown.LogDataOrder.SelectedMessages.Count == 3);

                // Fields tab: Add, then PID-8 chosen in the new row's cells; the data distribution tab counts each value.
                Almevan.Shared.UI.CxGridView fields = DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<DataDistributionFieldsControl>().Single()).OfType<Almevan.Shared.UI.CxGridView>().Single();
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fields, new object[] { fields, EventArgs.Empty });
                // Add must raise the presenter's AddField_Clicked.
                Assert.True(addFieldRaised);
                fields.Rows[0].Cells["Segment"].Value = "PID";
                // Setting Segment then Field on the new row is enough for the distribution to
                // count PID-8.
                fields.Rows[0].Cells["Field"].Value = 8;
                Almevan.Shared.UI.CxGridView distribution = DialogWatcher.Descendants(DialogWatcher.Descendants(control).OfType<LogDataDistributionControl>().Single()).OfType<Almevan.Shared.UI.CxGridView>().Single(grid => grid.Name == "grdDataDistribution");
                // The distribution column is named PID_8 and counts the messages: F appears twice
                // and M once in LOG.
                Assert.Equal(new[] { "F 2", "M 1" }, distribution.Rows.Select(row => row.Cells["PID_8"].Value + " " + row.Cells["Occurences"].Value).OrderBy(text => text).ToArray());

                // Its menu's Save Report...: the values and their counts in the workbook chosen.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
                using (var watcher = new DialogWatcher(f => f == form || f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                using (var timer = new Timer { Interval = 200 })
                {
                    int ticks = 10;
                    timer.Tick += (sender, e) => DocumentLibraryTests.AnswerOpenDialog(Path.Combine(folder, "distribution.xlsx"), ref ticks);
                    timer.Start();
                    // The export item's click blocks in the save dialog while the timer answers
                    // it.
                    distribution.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Name == "ctxMenuExport").PerformClick();
                }
                System.Xml.Linq.XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                string[] rows = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "distribution.xls")).Descendants(ss + "Row").Select(row => string.Join(" ", row.Elements(ss + "Cell").Take(2).Select(cell => cell.Value))).ToArray();
                // The report is read from distribution.xls as SpreadsheetML. The first row is
                // skipped, and each following row's first two cells, the value and its count, must
                // match the grid.
                Assert.Equal(new[] { "F 2", "M 1" }, rows.Skip(1).OrderBy(row => row).ToArray());
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Options_ReferenceProfile_IsPickedInTheLibraryTree()
        {
            // ProfileLibrary provides a library holding one profile and is disposed at the end of
            // the test.
            using (var library = new ProfileLibrary())
            {
                // The profile typed as the hub's import and LibraryUpdater write it.
                library.Document.Type = DocumentPackageType.HL7;
                var form = new Form();
                form.Show();
                Form options = null;
                try
                {
                    // Tools > Options: the reference profile tab lists the library's profile; picked, then OK.
                    Almevan.Pinpoint.Shared.NavigationManager.Instance.ShowToolOptionDialog(form);
                    options = Application.OpenForms.OfType<Almevan.Pinpoint.Shared.Option>().Single();
                    // The dialog registers with its presenter when the program's message loop is idle.
                    Application.RaiseIdle(EventArgs.Empty);
                    TreeView tree = Descendants(options).OfType<TreeView>().Single();
                    // The tree has folders at its first level and profiles under them; the single
                    // node named adt.cxp is picked.
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(folder => folder.Nodes.Cast<TreeNode>()).Single(node => node.Text == "adt.cxp");
                    Descendants(options).OfType<System.Windows.Forms.Button>().Single(button => button.AccessibleName == "btnOk").PerformClick();

                    // OK must close and dispose the options dialog.
                    Assert.True(options.IsDisposed);
                    // The chosen profile's document id becomes the program's reference
                    // specification id.
                    Assert.Equal(library.Document.Id, Context.Instance.ReferenceSpecificationId);
                }
                finally
                {
                    options?.Dispose();
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void Options_CaseSensitiveDataFilters_DecidesWhetherALowerCaseFilterKeepsTheUpperCaseValues()
        {
            string logPath = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { SaveResultVisible = true, Dock = DockStyle.Fill });
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;

                // The log, filtered on PID-5.1 = smith.
                LogFilterSelectionModel selection = CreateSelection();
                selection.FileMessages.Add(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>());
                selection.LogDataFilter = new LogDataFilterModel();
                // The criterion is lower case while LOG's names are upper case, so whether case
                // counts decides the result.
                selection.LogDataFilter.DataFilters.Add(new LogDataFilterEntryModel(new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "smith" }));
                presenter.DisplayData(selection, true);
                context.PumpUntil(() => shown != null && shown.IsLoaded);
                // With case-sensitive filters, the default, the lower-case criterion keeps no
                // message.
                Assert.Empty(shown.LogDataOrder.SelectedMessages);

                // Tools > Options, "Make data filters case-sensitive" (ticked by default) changed, OK: the panel shown again, as
                // SearchAndFilterControlPresenter does when an option changed.
                foreach (bool caseSensitive in new[] { false, true })
                {
                    Almevan.Pinpoint.Shared.NavigationManager.Instance.ShowToolOptionDialog(form);
                    using (Form options = Application.OpenForms.OfType<Almevan.Pinpoint.Shared.Option>().Single())
                    {
                        Application.RaiseIdle(EventArgs.Empty);
                        CheckBox option = Descendants(options).OfType<CheckBox>().Single(box => box.Text == "Make data filters case-sensitive");
                        // Its tab (Settings) clicked first, as the user does.
                        Almevan.Shared.UI.TabControl tabs = Descendants(options).OfType<Almevan.Shared.UI.TabControl>().Single();
                        tabs.SelectedTab = tabs.TabPages.Single(page => Descendants(page).Contains(option));
                        // The box still holds the value set on the previous pass: ticked on the
                        // first pass, unticked on the second.
                        Assert.Equal(!caseSensitive, option.Checked);
                        option.Checked = caseSensitive;
                        Descendants(options).OfType<System.Windows.Forms.Button>().Single(button => button.AccessibleName == "btnOk").PerformClick();
                    }
                    // The panel is shown again with the same selection, so the filter is rerun
                    // with the new option.
                    presenter.DisplayData(shown, false);
                    // Case-insensitive keeps the two SMITH messages; case-sensitive again keeps
                    // none.
                    context.PumpUntil(() => shown.LogDataOrder.SelectedMessages.Count == (caseSensitive ? 0 : 2));
                }
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                File.Delete(logPath);
            }
        }

        /// <summary>
        /// The log selection as SearchAndFilterControlPresenter sets it when the panel is shown.
        /// </summary>
        internal static LogFilterSelectionModel CreateSelection()
        {
            // Each call returns a new selection with an empty FileMessages dictionary, so callers
            // add their own files without affecting other tests.
            return new LogFilterSelectionModel(LogReferenceSelectionType.OpenedFiles)
            {
                MessageBeginningDelimiterRegex = Context.Instance.MessageBeginningDelimiterRegex,
                MessageEndingDelimiterRegex = Context.Instance.MessageEndingDelimiterRegex,
                SegmentEndingDelimiterRegex = Context.Instance.SegmentEndingDelimiterRegex,
                FileMessages = new Dictionary<OpenSaveEntry, List<string>>(),
                DisplayRetrieveSelectionDataDistribution = true,
                LazyLoad = true,
                LowMemoryUsageModeVisible = true,
                PasteEnabled = true
            };
        }

        /// <summary>
        /// File > Open as SearchAndFilterControlPresenter does it: the selector over the window, the user's choices in it,
        /// Next; the log selected is shown in the panel.
        /// </summary>
        internal static void OpenLog(LogFilterSelectorControlPresenter presenter, Form form, LogFilterSelectionModel selection, Action<LogReferenceSelectorControl> choose)
        {
            // The selector is shown over form for this selection; its presenter is returned.
            HL7ReferenceSelectorPresenter selectorPresenter = Almevan.Pinpoint.Shared.NavigationManager.Instance.ShowHL7ReferenceSelector(selection, form);
            // Subscribed before Next is clicked, since Next raises Reference_Selected. The handler
            // clears the panel's messages, then shows the chosen selection.
            selectorPresenter.Reference_Selected += (sender, e) =>
            {
                presenter.ClearMessages(false);
                presenter.DisplayData((LogFilterSelectionModel)e.LogReferenceSelection, false);
            };
            // Last() takes the selector just shown if an earlier one is still open.
            LogReferenceSelectorControl selector = DialogWatcher.Descendants(Application.OpenForms.OfType<HL7ReferenceSelector>().Last()).OfType<LogReferenceSelectorControl>().Single();
            choose(selector);
            // Next is clicked after the choices, so Reference_Selected sees the state choose left.
            DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Next").PerformClick();
        }

        /// <summary>
        /// The log selector's Edit connections... (Database chosen): New, the name and type; given a database, the
        /// Connections link of its configuration, New there with the database's type and values (each box left as a user
        /// leaves it), OK; then the rest of the configuration filled in, OK.
        /// </summary>
        internal static void MakeConnections(LogReferenceSelectorControl selector, string name, string type, DatabaseConnection database, Action<Form> fill)
        {
            DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Edit connections...").PerformClick();
            // The editor is shown, and the form returned, once it is visible.
            var editor = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<DataAccessConnectionEditor>().FirstOrDefault(f => f.Visible));
            // The editors register with their presenters when the program's message loop is idle.
            Application.RaiseIdle(EventArgs.Empty);
            DialogSteps.Click(editor, "btnNew");
            DialogSteps.Type(editor, "txtName", name);
            // The type is set by value, which is the data access provider's name.
            DialogSteps.Get<ComboBox>(editor, "cbxType").SelectedValue = type;
            if (database != null)
            {
                // Only when a database is given is its connection made through the link before
                // fill runs.
                MakeDatabaseConnection(editor, database);
            }
            fill(editor);
            DialogSteps.Click(editor, "btnOk");
            // OK must close the editor, which shows the values were accepted.
            Assert.True(editor.IsDisposed, "the data access connection editor stayed open");
        }

        /// <summary>
        /// The data access connection editor's shown Connections link: New there with the database's type and values (each
        /// box left as a user leaves it), OK.
        /// </summary>
        internal static void MakeDatabaseConnection(Form editor, DatabaseConnection database)
        {
            var link = DialogWatcher.Descendants(editor).OfType<System.Windows.Forms.LinkLabel>().Single(control => control.Name == "btnOpenDatabaseConnectionEditor" && control.Visible);
            // OnLinkClicked is protected, so the link's first Link is clicked through reflection.
            typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            var databases = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<DatabaseConnectionEditor>().FirstOrDefault(f => f.Visible));
            Application.RaiseIdle(EventArgs.Empty);
            DialogSteps.Click(databases, "btnNew");
            DialogSteps.Get<ComboBox>(databases, "cboDatabaseType").SelectedValue = database.DatabaseType;
            // The connection string is parsed into its keys, whose values fill the editor's boxes.
            var values = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = database.ConnectionString };
            // The data source box reads Server when the string has that key, otherwise Data
            // Source. Each box maps to the key it takes, and a missing key makes the indexer below
            // throw.
            foreach (var box in new Dictionary<string, string> { { "txtDataSource", values.ContainsKey("Server") ? "Server" : "Data Source" }, { "txtPort", "Port" }, { "txtInitialCatalog", "Database" }, { "txtUserId", "User Id" }, { "txtPassword", "Password" } })
            {
                DialogSteps.Get<Control>(databases, box.Key).Text = (string)values[box.Value];
                // Validating the visible children after each box raises its validation, as leaving
                // the box would.
                databases.ValidateChildren(ValidationConstraints.Visible);
            }
            DialogSteps.Click(databases, "btnOk");
            // OK must close the editor, which shows the connection was accepted.
            Assert.True(databases.IsDisposed, "the database connection editor stayed open");
        }

        /// <summary>
        /// Removes a data access connection made in the editors and its database connection from the saved common settings.
        /// </summary>
        internal static void RemoveConnections(string name)
        {
            DataAccessConnection dataAccessConnection = ApplicationContext.Instance.CommonSettings.GetDataAccessConnectionByName(name);
            // An unknown name removes nothing and saves nothing.
            if (dataAccessConnection != null)
            {
                // The data access connection stores its database connection by name in
                // DatabaseConnectionName, and every database connection with that name is removed.
                ApplicationContext.Instance.CommonSettings.DatabaseConnections.RemoveAll(connection => connection.Name == dataAccessConnection.GetParameterValue("DatabaseConnectionName"));
                ApplicationContext.Instance.CommonSettings.DataAccessConnections.Remove(dataAccessConnection);
                // Saved so the removal also reaches the stored common settings, not only the copy
                // in memory.
                ApplicationContext.Instance.SaveCommonSettings();
            }
        }

        /// <summary>
        /// Shows <see cref="LOG"/> in the search and filter panel (with the reference profile given), then does what is given
        /// with its message list's text.
        /// </summary>
        private static void ShowLog(Action<RichTextBox, PumpedSynchronizationContext> then, Almevan.Shared.HL7.Specification.SpecificationDefinition profile = null)
        {
            // Each call writes LOG to a new temporary file, deleted in finally.
            string logPath = Path.Combine(Path.GetTempPath(), "pinpoint-" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            SynchronizationContext previousContext = SynchronizationContext.Current;
            var context = new PumpedSynchronizationContext();
            var form = new Form();
            try
            {
                var presenter = new LogFilterSelectorControlPresenter();
                form.Controls.Add(new LogFilterSelectorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                LogFilterSelectionModel shown = null;
                presenter.FilterSelection_Changed += (sender, e) => shown = e.LogFilterSelection;
                LogFilterSelectionModel selection = CreateSelection();
                // A null profile leaves the selection without a reference profile.
                selection.ReferenceSpecificationDefinition = profile;
                selection.FileMessages.Add(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(logPath), new List<string>());
                presenter.DisplayData(selection, false);
                // then runs only after all three messages are loaded and shown.
                context.PumpUntil(() => shown != null && shown.TotalMessageQuantity == 3);
                // The watcher covers the panel's form and any form hosting a
                // MessageStructureControl.
                using (var dialogs = new DialogWatcher(f => f == form || Descendants(f).OfType<MessageStructureControl>().Any()))
                {
                    then(Descendants(Descendants(form).OfType<LogMessageListControl>().Single()).OfType<RichTextBox>().Single(), context);
                    // A form closed during then fails the test here.
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                form.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(previousContext);
                File.Delete(logPath);
            }
        }

        /// <summary>
        /// Drops files on a control, as from a file manager.
        /// </summary>
        private static void Drop(Control target, params string[] paths)
        {
            // OnDragDrop is protected, so the drop is raised by reflection with a DataObject in
            // FileDrop format holding the paths, as a file manager supplies them.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        }

        /// <summary>
        /// Yields every control under parent depth-first, each child before its own children;
        /// parent itself is not included.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The save-results dialog: the file picked in its save dialog, the answer given to its question.
        /// </summary>
        private class SplittedResultsFileView : FakeBaseView, Almevan.Shared.UI.Presentation.ISplittedResultsFileView
        {
            /// <summary>
            /// Returned by ShowSaveDialog as the file picked.
            /// </summary>
            public string FileName;
            /// <summary>
            /// Returned by ShowQuestion as the answer to any question.
            /// </summary>
            public DialogResult Answer;

            public event EventHandler<EventArgs> Save_Clicked;
            /// <summary>
            /// Empty accessors discard every subscription, so these events cannot fire.
            /// </summary>
            public event EventHandler<EventArgs> Cancel_Clicked { add { } remove { } }
            public event EventHandler<EventArgs> SplittedResultsFile_DataChanged { add { } remove { } }

            public Almevan.Shared.UI.Presentation.SplittedResultsFileModel SplittedResultsFileData { get; set; }

            public void CloseSplittedResultsFile() { }

            /// <summary>
            /// Raises Save_Clicked directly, so it must follow RegisterView; with no subscriber the
            /// call throws.
            /// </summary>
            public void ClickSave() { Save_Clicked(this, EventArgs.Empty); }

            SaveDialogResult Almevan.Shared.UI.Presentation.IBaseView.ShowSaveDialog(Almevan.Shared.UI.Presentation.OpenSaveLibraryItemModel data) { return new SaveDialogResult(FileName); }

            DialogResult Almevan.Shared.UI.Presentation.IBaseView.ShowQuestion(QuestionMessage questionMessage) { return Answer; }
        }

        /// <summary>
        /// The synchronization context of the test's thread: what the background loading posts back runs on that
        /// thread while the test pumps, as it runs on the form's thread in the program.
        /// </summary>
        internal class PumpedSynchronizationContext : SynchronizationContext
        {
            /// <summary>
            /// A concurrent queue, since Post is called from the loading threads while PumpUntil
            /// dequeues on the test's thread.
            /// </summary>
            private readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>> _posted = new System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Post only queues; nothing runs until PumpUntil. Send is not overridden, so a Send
            /// runs at once on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                _posted.Enqueue(Tuple.Create(callback, state));
            }

            /// <summary>
            /// Runs the posted callbacks and the message loop until the condition holds (at most 20 seconds).
            /// </summary>
            public void PumpUntil(Func<bool> condition)
            {
                var watch = Stopwatch.StartNew();
                // Checks the condition before each round and stops after 20 seconds.
                while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Tuple<SendOrPostCallback, object> posted;
                    // Drains everything posted so far, including callbacks posted by the callbacks
                    // themselves while draining.
                    while (_posted.TryDequeue(out posted))
                    {
                        posted.Item1(posted.Item2);
                    }
                    // Processes pending window messages, timers and repaints, then sleeps 20 ms to
                    // let the loading threads progress.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // Checked once more, so a timeout fails here, and a condition met on the last
                // round still passes.
                Assert.True(condition());
            }
        }
    }

    /// <summary>
    /// The Pinpoint tests run its forms' message loop: alone, not beside other tests.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class PinpointFormsCollection
    {
        /// <summary>
        /// The name ties PinpointTests to this collection definition through its Collection
        /// attribute.
        /// </summary>
        public const string Name = "Pinpoint forms";
    }
}

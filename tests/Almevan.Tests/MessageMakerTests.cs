using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;
using Message = Almevan.Shared.HL7.Message.Message;

namespace Almevan.Tests
{
    /// <summary>
    /// Messages generated from a template and a rules file, written to the result file, as the message generator does;
    /// and a rule edited in the message generator's rules.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessageMakerTests
    {
        [Fact]
        public void GenerateMessages_FromTemplateAndRulesFile_WritesOneMessagePerGenerationWithNewValues()
        {
            string folder = Path.Combine(Path.GetTempPath(), "generator_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The rules file as the rules control saves it, read back as it opens it.
                string rulesFile = Path.Combine(folder, "rules.xml");
                XmlUtil.Serialize(rulesFile, MessageGeneratorRules.CreateDefaultMessageGeneratorRules("2.5"));
                var rules = XmlUtil.Deserialize<MessageGeneratorRules>(rulesFile);
                List<Message> templates = Message.CreateMessagesFromString("MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r");
                var configuration = new HL7MessageGeneratorConfiguration
                {
                    GenerationNumber = 3,
                    MessageGenerationOptions = Context.Instance.MessageGenerationOptions
                };

                string resultFile = Path.Combine(folder, "generated.hl7");
                using (IFileWriter fileWriter = FileWriterFactory.GetFileWriter(SplitResultsOptions.NoSplit, new OpenSaveEntry(resultFile), 0, 0))
                {
                    new HL7MessageGenerator().GenerateMessages(rules, templates, configuration,
                        results => fileWriter.WriteEntry(HL7MessageWriter.WriteHL7Message(results.Select(x => x.GeneratedMessage).ToList(), null)));
                }

                List<Message> generated = Message.CreateMessagesFromString(File.ReadAllText(resultFile));
                Assert.Equal(3, generated.Count);
                List<string> controlIds = generated.Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[9]).ToList();
                Assert.Equal(3, controlIds.Distinct().Count());
                Assert.DoesNotContain("MSG0001", controlIds);
                Assert.All(generated, m => Assert.StartsWith("ADT^A01", HL7MessageWriter.WriteHL7Message(m).Split('|')[8]));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The default v2.3.1 rules date each generated message within the next day, as the other versions' rules do.
        /// </summary>
        [Fact]
        public void GenerateMessages_DefaultRulesV231_DateTheMessagesWithinTheNextDay()
        {
            List<Message> templates = Message.CreateMessagesFromString("MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.3.1\rPID|1||123^^^H||Doe^John\r");
            var configuration = new HL7MessageGeneratorConfiguration { GenerationNumber = 5, MessageGenerationOptions = Context.Instance.MessageGenerationOptions };
            var dates = new List<DateTime>();
            new HL7MessageGenerator().GenerateMessages(MessageGeneratorRules.CreateDefaultMessageGeneratorRules("2.3.1"), templates, configuration,
                results => dates.AddRange(results.Select(x => DateTime.ParseExact(HL7MessageWriter.WriteHL7Message(x.GeneratedMessage).Split('|')[6].Substring(0, 14), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture))));
            Assert.Equal(5, dates.Count);
            Assert.All(dates, date => Assert.InRange(date, DateTime.Now, DateTime.Now.AddHours(25)));
        }

        /// <summary>
        /// Generate asks how to save the results: all in one file (chosen), split by size or by message count.
        /// </summary>
        [Fact]
        public void GenerateMessages_SaveResults_OffersNoSplitSizeAndMessageCount()
        {
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            {
                var presenter = new MessageGeneratorControlPresenter();
                form.Controls.Add(new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                presenter.DisplayData(null);
                string[] options = null;
                DialogSteps.Run<Almevan.Shared.UI.SplittedResultsFile>(DialogSteps.Get<Button>(form, "btnGenerateMessages").PerformClick,
                    dialog =>
                    {
                        if (dialog.SplittedResultsFileData == null)
                        {
                            return false;
                        }
                        options = DialogWatcher.Descendants(dialog).OfType<RadioButton>().Where(p => p.Visible).Select(p => p.Text.Trim() + (p.Checked ? " (chosen)" : string.Empty)).ToArray();
                        DialogSteps.Click(dialog, "btnCancel");
                        return true;
                    });
                Assert.Equal(new[] { "No Split - All in one file (chosen)", "Size:", "Messages per file:" }, options);
            }
        }

        /// <summary>
        /// The MSH-7 rule of the default rules (a date) selected shows the date it is relative to: Now.
        /// </summary>
        [Fact]
        public void DateRuleSelected_ShowsItRelativeToNow()
        {
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            {
                var presenter = new MessageGeneratorControlPresenter();
                form.Controls.Add(new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                presenter.DisplayData(null);
                var grid = DialogWatcher.Descendants(form).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdFields");
                grid.CurrentRow = grid.Rows.Single(p => ((FieldGeneratorModel)p.DataBoundItem).Segment == "MSH" && ((FieldGeneratorModel)p.DataBoundItem).FieldValue == 7);
                Application.DoEvents();
                Assert.True(DialogSteps.Get<RadioButton>(form, "rdbReferenceNow").Checked);
            }
        }

        /// <summary>
        /// The PID-8 rule of the default rules (Table) selected shows its table settings; a table library typed as its
        /// source and sequential values chosen, the generated messages take the table's values in turn.
        /// </summary>
        [Fact]
        public void TableRuleSelected_SourceTypedAndSequential_GivesTheTableValuesInTurn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "generator_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // As Workgroup, whose Tools menu opens the message generator, reads a profile's tables.
            TableLibraryProvider.AddProvider(DocumentPackageType.HL7, Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.GetTableLibrary);
            DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
            using (var library = new ProfileLibrary())
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            using (var dialogs = new DialogWatcher(p => p == form))
            {
                LibraryDocument sexes = library.AddProfile("sexes.cxp", p =>
                {
                    Almevan.Shared.Table.Table table = p.TableLibrary.CreateTableIfMissing("0001").Table;
                    table.Entries.Add(new Almevan.Shared.Table.TableEntry("F", "Female", null));
                    table.Entries.Add(new Almevan.Shared.Table.TableEntry("M", "Male", null));
                });
                string tables = DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(sexes, folder).LocalFullName;
                try
                {
                    var presenter = new MessageGeneratorControlPresenter();
                    form.Controls.Add(new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill });
                    form.Show();
                    presenter.DisplayData(null);
                    MessageGeneratorRulesControl rules = DialogWatcher.Descendants(form).OfType<MessageGeneratorRulesControl>().Single();
                    var grid = DialogWatcher.Descendants(rules).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdFields");
                    grid.CurrentRow = grid.Rows.Single(p => ((FieldGeneratorModel)p.DataBoundItem).Segment == "PID" && ((FieldGeneratorModel)p.DataBoundItem).FieldValue == 8);
                    Application.DoEvents();

                    DialogSteps.Get<TextBox>(form, "txtFilePath").Text = tables;
                    DialogSteps.Get<RadioButton>(form, "rdbSequentially").Checked = true;
                    Assert.Equal("0001", DialogSteps.Get<ComboBox>(form, "cbxTable").SelectedValue);
                    Assert.False(DialogSteps.Get<RadioButton>(form, "rdbRandomly").Checked);
                    Assert.True(DialogSteps.Get<LinkLabel>(form, "btnEditTable").Enabled);
                    Assert.Empty(dialogs.Closed);

                    List<string> sexesGenerated = Generate(rules, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John||19800101|U\r", 4)
                        .Select(m => m.Split('\r').Single(segment => segment.StartsWith("PID|")).Split('|')[8]).ToList();
                    Assert.Equal(new[] { "F", "M", "F", "M" }, sexesGenerated);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// The MSH-7 rule of the default rules (DateTime) set to Sequentially shows only that choice ticked and its
        /// sequence settings; one minute chosen as their increment, the generated messages' dates follow each other by a minute.
        /// </summary>
        [Fact]
        public void DateTimeRuleSelected_Sequentially_GivesDatesInSequence()
        {
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            using (var dialogs = new DialogWatcher(p => p == form))
            {
                var presenter = new MessageGeneratorControlPresenter();
                form.Controls.Add(new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                presenter.DisplayData(null);
                MessageGeneratorRulesControl rules = DialogWatcher.Descendants(form).OfType<MessageGeneratorRulesControl>().Single();
                var grid = DialogWatcher.Descendants(rules).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdFields");
                grid.CurrentRow = grid.Rows.Single(p => ((FieldGeneratorModel)p.DataBoundItem).Segment == "MSH" && ((FieldGeneratorModel)p.DataBoundItem).FieldValue == 7);
                Application.DoEvents();

                DialogSteps.Get<RadioButton>(form, "rdbSequentially").PerformClick();
                Application.DoEvents();
                Assert.False(DialogSteps.Get<RadioButton>(form, "rdbRandomly").Checked);
                Assert.True(DialogSteps.Get<Control>(form, "panSequence").Visible);
                Assert.False(DialogSteps.Get<Control>(form, "panRandom").Visible);
                // Its sequence panel's unit: a minute between the dates.
                DialogSteps.Get<ComboBox>(form, "cbxIncrementSequenceDateModifier").SelectedValue = DateGeneratorInterval.Minute;
                Assert.Empty(dialogs.Closed);

                List<DateTime> dates = Generate(rules, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r", 3)
                    .Select(m => DateTime.ParseExact(m.Split('|')[6].Substring(0, 12), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture)).ToList();
                Assert.Equal(new[] { TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1) }, dates.Skip(1).Select((date, i) => date - dates[i]));
            }
        }

        /// <summary>
        /// The PID-8 rule's type changed to DateTime shows the format its dates are generated in; changed to Excel file,
        /// it reads its default workbook, the sample of names shipped with the program, with no error, and shows its first
        /// worksheet, chosen, without a mapping table's columns and rows; the generated messages take its names.
        /// </summary>
        [Fact]
        public void RuleTypeChanged_DateTimeShowsItsFormat_ExcelFileReadsTheDefaultSampleWorkbook()
        {
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            using (var dialogs = new DialogWatcher(p => p == form))
            {
                var presenter = new MessageGeneratorControlPresenter();
                form.Controls.Add(new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill });
                form.Show();
                presenter.DisplayData(null);
                MessageGeneratorRulesControl rules = DialogWatcher.Descendants(form).OfType<MessageGeneratorRulesControl>().Single();
                var grid = DialogWatcher.Descendants(rules).OfType<Almevan.Shared.UI.CxGridView>().Single(p => p.Name == "grdFields");
                grid.CurrentRow = grid.Rows.Single(p => ((FieldGeneratorModel)p.DataBoundItem).Segment == "PID" && ((FieldGeneratorModel)p.DataBoundItem).FieldValue == 8);
                Application.DoEvents();
                var type = DialogSteps.Get<ComboBox>(form, "cbxType");
                Action<VariableType> choose = variableType =>
                {
                    type.SelectedValue = variableType;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(type, new object[] { EventArgs.Empty });
                    Application.DoEvents();
                };
                choose(VariableType.DateTime);
                Assert.Equal("yyyyMMddHHmmss", DialogSteps.Get<ComboBox>(form, "cbxDateFormat").Text);
                choose(VariableType.ExcelFile);
                Assert.Empty(dialogs.Closed);
                Assert.Equal("Demographics1", DialogSteps.Get<ComboBox>(form, "cboWorksheet").Text);
                Assert.False(DialogSteps.Get<Control>(form, "panMappingColumns").Visible);
                Assert.False(DialogSteps.Get<Control>(form, "flpRowMinMax").Visible);

                List<string> names = Generate(rules, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John||19800101|U\r", 3)
                    .Select(m => m.Split('\r').Single(segment => segment.StartsWith("PID|")).Split('|')[8]).ToList();
                Assert.Equal(3, names.Count);
                Assert.DoesNotContain(names, name => name == "U" || string.IsNullOrEmpty(name));
            }
        }

        /// <summary>
        /// The library's profile picked in the generator's Tools > Options and kept with OK is the generator's profile:
        /// its rules take it with no error, its Data Types tab asks for no reference profile and offers the profile's data types.
        /// </summary>
        [Fact]
        public void Options_ReferenceProfilePicked_MakesTheDataTypesTabAvailable()
        {
            using (var library = new ProfileLibrary())
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            using (var dialogs = new DialogWatcher(p => p == form || p is Almevan.Shared.UI.GenericDialog))
            {
                ShowWithOptionsReferenceProfile(form);
                DialogSteps.Get<Almevan.Shared.UI.TabControl>(form, "tabControlFields").SelectedIndex = 1;
                Application.DoEvents();
                Assert.Empty(dialogs.Closed);
                Assert.False(DialogSteps.Get<LinkLabel>(form, "lblReferenceProfileNeeded").Visible);
                var column = (Telerik.WinControls.UI.GridViewComboBoxColumn)DialogSteps.Get<Almevan.Shared.UI.CxGridView>(form, "grdDataTypes").Columns["DataType"];
                Assert.Subset(new HashSet<string>(((IEnumerable<KeyValuePair<string, string>>)column.DataSource).Select(p => p.Key)), new HashSet<string> { "MSG", "ST", "XPN" });
            }
        }

        /// <summary>
        /// With the profile picked in Options, a Data Types rule added shows no component ("-"); its component picked by
        /// its name in the grid's list is the rule's component, beside the default XPN.2 rule (no duplicate), and the cells show
        /// the profile's names; the rule gives the patient a new family name.
        /// </summary>
        [Fact]
        public void DataTypesRule_ComponentPickedByName_IsKeptAndGeneratesThatComponent()
        {
            using (var library = new ProfileLibrary())
            using (var form = new Form { Size = new System.Drawing.Size(1400, 900) })
            using (var dialogs = new DialogWatcher(p => p == form || p is Almevan.Shared.UI.GenericDialog))
            {
                MessageGeneratorRulesControl rules = ShowWithOptionsReferenceProfile(form);
                DialogSteps.Get<Almevan.Shared.UI.TabControl>(form, "tabControlFields").SelectedIndex = 1;
                var grid = DialogSteps.Get<Almevan.Shared.UI.CxGridView>(form, "grdDataTypes");
                typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
                Telerik.WinControls.UI.GridViewRowInfo row = grid.Rows.Last();
                Assert.Equal("-", row.Cells["Component"].Value);
                row.Cells["DataType"].Value = "XPN";
                grid.CurrentRow = row;
                grid.CurrentColumn = grid.Columns["Component"];
                ComboBox components = null;
                grid.CellEditorInitialized += (sender, e) => components = (ComboBox)((Telerik.WinControls.UI.RadDropDownListEditorElement)e.ActiveEditor.EditorElement).HostedControl;
                Assert.True(grid.BeginEdit());
                components.SelectedIndex = components.Items.Cast<object>().Select(p => components.GetItemText(p)).ToList().IndexOf("1 - Family Name");
                grid.EndEdit();
                Application.DoEvents();

                Assert.Empty(dialogs.Closed);
                Assert.Equal(1, ((DataTypeGeneratorModel)row.DataBoundItem).ComponentValue);
                Assert.Equal(new[] { "2 - Given Name", "1 - Family Name" }, grid.Rows.Where(p => ((DataTypeGeneratorModel)p.DataBoundItem).DataType == "XPN").Select(p => p.Cells["Component"].Value).ToArray());
                string name = Generate(rules, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||DOE^JOHN\r", 1).Single()
                    .Split('\r').Single(segment => segment.StartsWith("PID|")).Split('|')[5];
                Assert.NotEqual("DOE", name.Split('^')[0]);
            }
        }

        /// <summary>
        /// The message count box emptied (Ctrl+A, BackSpace), then a number typed, by the keys in the program's
        /// message loop, with the program's exception handler: no box, the generator stays open, and its count takes the number.
        /// </summary>
        [Fact]
        public void MessageCountEmptiedThenANumberTyped_NoErrorBoxAndTheCountTakesTheNumber()
        {
            using (var form = new Form { Size = new System.Drawing.Size(1024, 768), StartPosition = FormStartPosition.Manual })
            using (var dialogs = new DialogWatcher(p => p == form))
            {
                MessageGeneratorControl generator = Show(form);
                var count = DialogSteps.Get<TextBox>(form, "txtMessageCount");
                System.Drawing.Point point = count.PointToScreen(new System.Drawing.Point(count.Width / 2, count.Height / 2));
                // The click and the keys through X in the loop, which ends a second and a half later.
                DialogWatcher.XdotoolInLoop("mousemove " + point.X + " " + point.Y + " click 1 key ctrl+a BackSpace 7", 3);

                Assert.Empty(dialogs.Closed);
                Assert.True(form.Visible, "the generator closed");
                Assert.Equal(7, generator.MessageGenerator.GenerationNumber);
            }
        }

        /// <summary>
        /// Shows the message generator as Workgroup's HL7 Messaging menu does.
        /// </summary>
        private static MessageGeneratorControl Show(Form form)
        {
            // As Workgroup, whose HL7 Messaging menu opens the message generator, starts: the library's profiles are read
            // through their providers.
            DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
            Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
            var presenter = new MessageGeneratorControlPresenter();
            var generator = new MessageGeneratorControl(presenter) { Dock = DockStyle.Fill };
            form.Controls.Add(generator);
            form.Show();
            presenter.DisplayData(null);
            return generator;
        }

        /// <summary>
        /// Shows the message generator as Workgroup's HL7 Messaging menu does, and picks the library's profile in its Tools > Options.
        /// </summary>
        private static MessageGeneratorRulesControl ShowWithOptionsReferenceProfile(Form form)
        {
            Show(form);
            ToolStripItem options = DialogWatcher.MenuItems(DialogWatcher.Descendants(form).OfType<MenuStrip>().Single().Items).Single(p => p.Name == "mnuMenuToolsOptions");
            DialogSteps.Run<Almevan.Shared.UI.GenericDialog>(options.PerformClick, dialog =>
            {
                TreeView tree = DialogWatcher.Descendants(dialog).OfType<TreeView>().SingleOrDefault();
                if (tree == null || tree.Nodes.Count == 0)
                {
                    return false;
                }
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
                DialogSteps.Click(dialog, "btnOK");
                return true;
            });
            return DialogWatcher.Descendants(form).OfType<MessageGeneratorRulesControl>().Single();
        }

        /// <summary>
        /// The messages the rules of the rules control generate from one template with its profile, each as written.
        /// </summary>
        private static List<string> Generate(MessageGeneratorRulesControl rules, string template, int count)
        {
            var generated = new List<string>();
            var configuration = new HL7MessageGeneratorConfiguration { GenerationNumber = count, MessageGenerationOptions = Context.Instance.MessageGenerationOptions, SpecificationDefinition = rules.MessageGeneratorRules.SpecificationDefinition };
            new HL7MessageGenerator().GenerateMessages(rules.MessageGeneratorRules.ToMessageGeneratorRules(true), Message.CreateMessagesFromString(template), configuration,
                results => generated.AddRange(results.Select(x => HL7MessageWriter.WriteHL7Message(x.GeneratedMessage))));
            return generated;
        }
    }
}

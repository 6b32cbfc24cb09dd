using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using WorkgroupContext = Almevan.Workgroup.Presentation.Context;

namespace Almevan.Tests
{
    /// <summary>
    /// The Workgroup's Options dialog keeps its settings under the names the tools read them by; the Test tool's
    /// options are kept for its next start.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class OptionTests
    {
        [Fact]
        public void TestToolOptionsSavedWithOk_AreStillSetAtTheNextStart()
        {
            AppSettings before = ResetTestToolSettings();
            string logFolder = Path.Combine(Path.GetTempPath(), "executions_" + Guid.NewGuid().ToString("N"));
            using (var form = new Form())
            using (var watcher = new DialogWatcher(shown => shown == form || shown is Option))
            {
                ToolStripMenuItem options = ShowScenarioEditor(form);
                try
                {
                    // Tools > Options: the execution log folder typed, the certificate verification unticked, OK.
                    DialogSteps.Run<Option>(options.PerformClick, dialog =>
                    {
                        DialogWatcher.Descendants(dialog).OfType<TextBox>().First().Text = logFolder;
                        DialogWatcher.Descendants(dialog).OfType<CheckBox>().First().Checked = false;
                        ((Button)dialog.AcceptButton).PerformClick();
                        return true;
                    });

                    // The settings read again from the file, as the next start does, and shown by the options.
                    ApplicationContext.Instance.ResetAppSettings();
                    string shownFolder = null;
                    bool? verified = null;
                    DialogSteps.Run<Option>(options.PerformClick, dialog =>
                    {
                        shownFolder = DialogWatcher.Descendants(dialog).OfType<TextBox>().First().Text;
                        verified = DialogWatcher.Descendants(dialog).OfType<CheckBox>().First().Checked;
                        dialog.Close();
                        return true;
                    });

                    Assert.Equal(logFolder, shownFolder);
                    Assert.False(verified);
                    Assert.Empty(watcher.Closed);
                }
                finally
                {
                    ApplicationContext.Instance.AppSettings = before;
                }
            }
        }

        /// <summary>
        /// The Test tool's Options on a new machine, with the mouse: its HL7 and XML reference panes show "Use a reference
        /// specification" ticked, as the tools read it; unticked in the HL7 pane it shows unticked in the XML one, ticked there
        /// it shows ticked in the HL7 one, and both trees answer at once: the profile clicked in each is kept on OK.
        /// </summary>
        [Fact]
        public void TestToolOptions_TickSharedByTheReferencePanes_BothProfilesPickedAreKept()
        {
            AppSettings before = ResetTestToolSettings();
            // The profiles' tree tag, as the Test tool's start registers it.
            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            using (var library = new ProfileLibrary())
            using (var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
            {
                LibraryDocument xmlProfile = library.AddXmlProfile("order.cxpx");
                ToolStripMenuItem options = ShowScenarioEditor(form);
                List<Almevan.Shared.UI.ReferenceSpecificationConfigurationControl> panes = null;
                var shown = new List<bool>();
                // A click on the control (the tree's profile node), the pane scrolled into view first.
                Action<int, Control> click = (pane, target) =>
                {
                    ((ScrollableControl)panes[pane].Parent).ScrollControlIntoView(panes[pane]);
                    System.Drawing.Rectangle bounds = target is TreeView ? ((TreeView)target).Nodes[0].Nodes[0].Bounds : target.ClientRectangle;
                    System.Drawing.Point point = target.PointToScreen(new System.Drawing.Point(bounds.X + 8, bounds.Y + bounds.Height / 2));
                    Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 1").WaitForExit();
                };
                Func<int, CheckBox> box = pane => DialogWatcher.Descendants(panes[pane]).OfType<CheckBox>().Single();
                Func<int, TreeView> tree = pane => DialogWatcher.Descendants(panes[pane]).OfType<TreeView>().Single();
                try
                {
                    DialogSteps.Run<Option>(options.PerformClick,
                        dialog =>
                        {
                            panes = DialogWatcher.Descendants(dialog).OfType<Almevan.Shared.UI.ReferenceSpecificationConfigurationControl>().ToList();
                            if (panes.Count < 2 || tree(0).Nodes.Count == 0 || tree(1).Nodes.Count == 0)
                            {
                                return false;
                            }
                            shown.AddRange(new[] { box(0).Checked, box(1).Checked });
                            return true;
                        },
                        dialog =>
                        {
                            click(0, box(0));
                            return true;
                        },
                        dialog =>
                        {
                            shown.Add(box(1).Checked);
                            click(1, box(1));
                            return true;
                        },
                        dialog =>
                        {
                            shown.Add(box(0).Checked);
                            tree(1).ExpandAll();
                            click(1, tree(1));
                            return true;
                        },
                        dialog =>
                        {
                            tree(0).ExpandAll();
                            click(0, tree(0));
                            return true;
                        },
                        dialog =>
                        {
                            if (tree(0).SelectedNode == null || tree(1).SelectedNode == null)
                            {
                                return false;
                            }
                            ((Button)dialog.AcceptButton).PerformClick();
                            return true;
                        });

                    Assert.Equal(new[] { true, true, false, true }, shown);
                    Assert.Equal(library.Document.Id, ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId));
                    Assert.Equal(xmlProfile.Id, ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationXmlId));
                }
                finally
                {
                    ApplicationContext.Instance.AppSettings = before;
                }
            }
        }

        [Fact]
        public void OptionsSavedWithOk_AreTheSettingsTheToolsRead()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanOptions_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppSettingsUtil.SetFilePath(Path.Combine(folder, "Workgroup.config"));
            try
            {
                // The settings as the program keeps them (both on, or never named: on by default); the dialog unchecked,
                // then kept as OptionPresenter's OK does.
                foreach (bool named in new[] { true, false })
                {
                    ApplicationContext.Instance.AppSettings = new AppSettings();
                    if (named)
                    {
                        ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.CheckForUpdate, true);
                        ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ShowDidYouKnow, true);
                    }
                    Assert.True(Almevan.Shared.UI.Presentation.Context.Instance.CheckForUpdate);
                    Assert.True(ApplicationContext.Instance.ShowDidYouKnow);
                    var config = WorkgroupContext.Instance.Config;
                    config.CheckForUpdate = false;
                    config.ShowDidYouKnow = false;
                    WorkgroupContext.Instance.Config = config;

                    Assert.False(Almevan.Shared.UI.Presentation.Context.Instance.CheckForUpdate);
                    Assert.False(ApplicationContext.Instance.ShowDidYouKnow);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Reads the Test tool's settings file, in its folder of the common data folder (none on a new machine); gives a copy
        /// of the settings read, to put back.
        /// </summary>
        private static AppSettings ResetTestToolSettings()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            AppSettingsUtil.SetFilePath(Path.Combine(ApplicationContext.Instance.AppFilePath, ApplicationContext.Instance.ApplicationCodeValue + ".config"));
            ApplicationContext.Instance.ResetAppSettings();
            return new AppSettings(ApplicationContext.Instance.AppSettings);
        }

        /// <summary>
        /// Shows the scenario editor in the form as the Test tool's main presenter shows it; gives its Tools > Options.
        /// </summary>
        private static ToolStripMenuItem ShowScenarioEditor(Form form)
        {
            ScenarioEditorControl editor = null;
            Almevan.Test.Shared.NavigationManager.Instance.ShowScenarioEditorControl(control => form.Controls.Add(editor = control)).CreateNewSuite(null);
            form.Show();
            return DialogWatcher.Descendants(editor).OfType<MenuStrip>().SelectMany(strip => DialogWatcher.MenuItems(strip.Items)).OfType<ToolStripMenuItem>().Single(item => item.Name == "mnuMenuToolsOptions");
        }
    }
}

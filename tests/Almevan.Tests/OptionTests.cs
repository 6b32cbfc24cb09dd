using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.Shared;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using WorkgroupContext = Almevan.Workgroup.Presentation.Context;

namespace Almevan.Tests
{
    /// <summary>
    /// W26: the Workgroup's Options dialog keeps its settings under the names the tools read them by; the Test tool's
    /// options are kept for its next start.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class OptionTests
    {
        [Fact]
        public void TestToolOptionsSavedWithOk_AreStillSetAtTheNextStart()
        {
            // The Test tool's settings file, in its folder of the common data folder (none on a new machine).
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            AppSettingsUtil.SetFilePath(Path.Combine(ApplicationContext.Instance.AppFilePath, ApplicationContext.Instance.ApplicationCodeValue + ".config"));
            ApplicationContext.Instance.ResetAppSettings();
            var before = new AppSettings(ApplicationContext.Instance.AppSettings);
            string logFolder = Path.Combine(Path.GetTempPath(), "executions_" + Guid.NewGuid().ToString("N"));
            using (var form = new Form())
            using (var watcher = new DialogWatcher(shown => shown == form || shown is Option))
            {
                // The scenario editor as the Test tool's main presenter shows it.
                ScenarioEditorControl editor = null;
                Almevan.Test.Shared.NavigationManager.Instance.ShowScenarioEditorControl(control => form.Controls.Add(editor = control)).CreateNewSuite(null);
                form.Show();
                ToolStripMenuItem options = DialogWatcher.Descendants(editor).OfType<MenuStrip>().SelectMany(strip => DialogWatcher.MenuItems(strip.Items)).OfType<ToolStripMenuItem>().Single(item => item.Name == "mnuMenuToolsOptions");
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
    }
}

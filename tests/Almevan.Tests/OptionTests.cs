using System;
using System.IO;
using Almevan.Shared;
using Almevan.Shared.Util;
using Xunit;
using WorkgroupContext = Almevan.Workgroup.Presentation.Context;

namespace Almevan.Tests
{
    /// <summary>
    /// W26: the Workgroup's Options dialog keeps its settings under the names the tools read them by.
    /// </summary>
    public class OptionTests
    {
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

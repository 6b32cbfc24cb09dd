using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.ApplicationUpdater;
using Almevan.Shared;
using Xunit;

namespace Almevan.Tests
{
    public class ApplicationUpdaterTests
    {
        [Fact]
        public void Main_DownloadsTheApplicationUpdateIntoTheUpdaterTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanUpdates_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string setup = Path.Combine(folder, "WorkgroupSetup_" + Guid.NewGuid().ToString("N") + ".msi");
            File.WriteAllText(setup, "installer 9.9");
            string downloaded = Path.Combine(Path.GetTempPath(), "Almevan Application Updater", Path.GetFileName(setup));
            try
            {
                // As Updater.CheckForUpdate does for a newer version of the application.
                var update = new CheckForUpdateEntry("Workgroup", "9.9", new Uri(setup).AbsoluteUri, null, DateTime.Today);
                using (var form = new Main("1.0", update))
                {
                    form.Show();
                    var buttons = form.Controls.Find("btnDownload", true).Concat(form.Controls.Find("btnInstall", true)).Cast<Button>().ToArray();
                    buttons[0].PerformClick();

                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!buttons[1].Visible && DateTime.Now < end)
                    {
                        Application.DoEvents();
                    }

                    Assert.True(buttons[1].Visible);
                    Assert.Equal("installer 9.9", File.ReadAllText(downloaded));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(downloaded);
            }
        }
    }
}

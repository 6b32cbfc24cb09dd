/*
 * Tests for the application updater, run in the test's own process. The first starts the updater's
 * entry point against a server holding two releases and clicks through its window from a timer.
 * The second builds the update window from an update entry whose installer is a local file URI,
 * then pumps messages until the download ends. The third clicks Workgroup's Help menu item and
 * looks for the updater's process under /proc by its command line. The download tests read the
 * installer from the updater's folder under the system temp path and delete it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.ApplicationUpdater;
using Almevan.Shared;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    public class ApplicationUpdaterTests
    {
        [Fact]
        public void Start_FindsTheNewerReleaseOnTheServer_AndDownloadsIt()
        {
            using (var server = new LibraryServer())
            {
                // The releases the server keeps: an older one and a newer one than the version started with.
                foreach (string version in new[] { "7.5", "9.9.1" })
                {
                    // Releases are laid out as releases/<application code>/<version>/<installer>.
                    // Each installer's text names its own version, so the final assertion can tell
                    // which release was fetched.
                    Directory.CreateDirectory(Path.Combine(server.DataFolder, "releases", "Workgroup", version));
                    File.WriteAllText(Path.Combine(server.DataFolder, "releases", "Workgroup", version, "WorkgroupSetup.msi"), "installer " + version);
                }
                string downloaded = Path.Combine(Path.GetTempPath(), "Almevan Application Updater", "WorkgroupSetup.msi");
                // Deleted first so a file left by an earlier run cannot satisfy the assertion.
                // File.Delete does nothing when the file is absent.
                File.Delete(downloaded);

                // ApplicationUpdater.exe Workgroup 8.0 true (Help > Check for updates): the update window, Download, then closed.
                bool downloading = false;
                // The updater's Main runs its own message loop and returns only once its window
                // closes. The clicks therefore come from a WinForms timer, whose ticks run inside
                // that loop.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        // Until the updater has shown its window, a tick does nothing and the
                        // timer simply fires again.
                        Main form = Application.OpenForms.OfType<Main>().FirstOrDefault(p => p.Visible);
                        if (form == null)
                        {
                            return;
                        }
                        // Concat puts the Download button first and the Install button second, so
                        // buttons[0] is Download and buttons[1] is Install whatever their order on
                        // the form.
                        Button[] buttons = form.Controls.Find("btnDownload", true).Concat(form.Controls.Find("btnInstall", true)).Cast<Button>().ToArray();
                        // The first tick that finds the window clicks Download once. Later ticks
                        // wait for Install to become visible, which marks the end of the download,
                        // then close the window so Main returns.
                        if (!downloading)
                        {
                            downloading = true;
                            buttons[0].PerformClick();
                        }
                        else if (buttons[1].Visible)
                        {
                            form.Close();
                        }
                    };
                    timer.Start();
                    // Program.Main is static and non-public, so it is reached by reflection. Its
                    // arguments are the application code, the running version and the forced-check
                    // flag. 8.0 lies between the two releases, and Invoke blocks until the window
                    // is closed.
                    typeof(Main).Assembly.GetType("Almevan.ApplicationUpdater.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "Workgroup", "8.0", "true" } });
                }

                // Only 9.9.1 is newer than the 8.0 the updater was started with, so its installer,
                // not 7.5's, must be the one downloaded.
                Assert.Equal("installer 9.9.1", File.ReadAllText(downloaded));
                File.Delete(downloaded);
            }
        }

        [Fact]
        public void Main_DownloadsTheApplicationUpdateIntoTheUpdaterTempFolder()
        {
            // A GUID in the folder name keeps repeated or parallel runs from sharing source files.
            string folder = Path.Combine(Path.GetTempPath(), "AlmevanUpdates_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The installer's own name is made unique as well. The downloaded copy keeps this file
            // name in the shared updater folder built on the next line.
            string setup = Path.Combine(folder, "WorkgroupSetup_" + Guid.NewGuid().ToString("N") + ".msi");
            File.WriteAllText(setup, "installer 9.9");
            string downloaded = Path.Combine(Path.GetTempPath(), "Almevan Application Updater", Path.GetFileName(setup));
            try
            {
                // As Updater.CheckForUpdate does for a newer version of the application.
                var update = new CheckForUpdateEntry("Workgroup", "9.9", new Uri(setup).AbsoluteUri, null, DateTime.Today);
                // The window is built straight from the update entry with running version 1.0, so
                // no server is involved. The installer is fetched from its file URI.
                using (var form = new Main("1.0", update))
                {
                    form.Show();
                    var buttons = form.Controls.Find("btnDownload", true).Concat(form.Controls.Find("btnInstall", true)).Cast<Button>().ToArray();
                    // Download is clicked once. Install, hidden until the download completes, is
                    // what the loop below waits for.
                    buttons[0].PerformClick();

                    DateTime end = DateTime.Now.AddSeconds(20);
                    // Messages are pumped so the download can report back to the form. The loop
                    // ends when Install shows or after 20 seconds, and the assertion that follows
                    // tells which happened.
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
                // Both the source folder and the downloaded copy are removed, even when an
                // assertion failed.
                Directory.Delete(folder, true);
                File.Delete(downloaded);
            }
        }

        /// <summary>
        /// Workgroup's Help > Check for update: the updater is started beside the program, with the program's code, its
        /// version and a forced check.
        /// </summary>
        [Fact]
        public void WorkgroupHelpCheckForUpdate_StartsTheUpdater()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                // Workgroup is shown inside a plain form against the test server, so its menu is
                // available to search.
                ServerLibraryTests.ShowWorkgroup(main, server);
                MenuStrip menu = DialogWatcher.Descendants(main).OfType<MenuStrip>().First();
                DialogWatcher.MenuItems(menu.Items).Single(item => item.Name == "mnuMenuHelpCheckForUpdate").PerformClick();

                // The updater's process, found by its command line; then ended.
                string expected = string.Join(" ", "ApplicationUpdater.exe", "Workgroup", Almevan.Shared.ApplicationContext.Instance.ApplicationVersion, "True");
                // 0 stands for "not found yet". Non-numeric /proc entries also map to 0 and are
                // dropped by the filter. The expected text ends with True because a true bool is
                // written that way.
                int updater = 0;
                DateTime end = DateTime.Now.AddSeconds(20);
                while (updater == 0 && DateTime.Now < end)
                {
                    System.Threading.Thread.Sleep(100);
                    // Each numeric directory under /proc is a running process's id. Every pass
                    // lists them again and keeps the first whose command line contains the
                    // expected text; the search gives up after 20 seconds.
                    updater = Directory.GetDirectories("/proc").Select(dir => int.TryParse(Path.GetFileName(dir), out int id) ? id : 0)
                        .FirstOrDefault(id => id != 0 && CommandLine(id).Contains(expected));
                }
                Assert.NotEqual(0, updater);
                // The updater is ended so it does not outlive the test.
                System.Diagnostics.Process.GetProcessById(updater).Kill();
            }
        }

        /// <summary>
        /// The command line of a process, its program's file name first ("" once it has ended).
        /// </summary>
        private static string CommandLine(int id)
        {
            try
            {
                // cmdline separates arguments with NUL and ends with one, so the split leaves a
                // trailing empty entry and the joined text ends in a space. Path.GetFileName
                // strips directories, for example /opt/x/ApplicationUpdater.exe becomes
                // ApplicationUpdater.exe, and leaves plain arguments unchanged. Any program named
                // before the updater stays in front, and Contains still matches.
                return string.Join(" ", File.ReadAllText("/proc/" + id + "/cmdline").Split('\0').Select(Path.GetFileName));
            }
            catch (IOException)
            {
                // A process that ends between the listing and the read makes the file missing;
                // DirectoryNotFoundException and FileNotFoundException both derive from
                // IOException. It then counts as no match.
                return string.Empty;
            }
        }
    }
}

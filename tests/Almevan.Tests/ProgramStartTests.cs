/*
 * Starts each program with no licence and checks its registration dialog. Each test sets the
 * application code, plus empty start arguments for the programs started through a
 * NavigationManager, then builds the main form. RunUntilRegistrationCancelled runs that form in
 * Application.Run with a WinForms timer ticking every 200 ms. On the first tick that finds a
 * visible Registration dialog, it records layout and field problems and closes the dialog. The
 * tests then expect the main form to have been disposed and, for Message Player and Message Maker,
 * no tool control on it. Problems and timeouts are gathered during the run and asserted only after
 * Application.Run returns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The programs started as Program starts them, with no licence: each stops at its registration step, a dialog the
    /// user can read and fill.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ProgramStartTests
    {
        [Fact]
        public void MessagePlayer_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.MessagePlayer;
            var form = new Almevan.MessagePlayer.Main(new Almevan.MessagePlayer.Presentation.MainPresenter());

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
            // OfType checks only the form's direct child controls: none of them may be the player
            // control once registration is cancelled.
            Assert.Empty(form.Controls.OfType<Almevan.Shared.HL7.UI.HL7MessagePlayerControl>());
        }

        [Fact]
        public void MessageMaker_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.MessageMaker;
            var form = new Almevan.MessageMaker.Main(new Almevan.MessageMaker.Presentation.MainPresenter());

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
            Assert.Empty(form.Controls.OfType<Almevan.Shared.HL7.UI.MessageGeneratorControl>());
        }

        [Fact]
        public void Test_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            // Cleared because the arguments live on the shared ApplicationContext and other tests
            // set them.
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Form form = Almevan.Test.NavigationManager.Instance.ShowMain();

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Conformance_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Conformance_Editor;
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Form form = Almevan.Conformance.NavigationManager.Instance.ShowMain();

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Reader_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Reader;
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Form form = Almevan.Reader.NavigationManager.Instance.ShowMain();

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Workgroup_WithoutLicence_StopsAtRegistrationAndCloses()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Workgroup;
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Form form = Almevan.Workgroup.NavigationManager.Instance.ShowMain();

            Assert.True(RunUntilRegistrationCancelled(form));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Runs the main form as Program does; the user cancels the registration dialog when it opens, after checking
        /// that it shows its texts, fields and buttons apart, filled by its presenter (the machine id) and with
        /// Activate disabled while the e-mail is empty. Returns whether the dialog opened.
        /// </summary>
        private static bool RunUntilRegistrationCancelled(Form form)
        {
            bool registrationShown = false;
            string timedOut = null;
            var problems = new System.Collections.Generic.List<string>();
            // The 30 second limit is measured from before the form is run.
            DateTime end = DateTime.Now.AddSeconds(30);
            // A System.Windows.Forms timer raises Tick on the UI thread from the message loop that
            // Application.Run starts below.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Registration registration = Application.OpenForms.OfType<Registration>().FirstOrDefault();
                    // registrationShown makes the checks run once, on the first tick that finds
                    // the dialog visible; later ticks only watch the time limit.
                    if (registration != null && registration.Visible && !registrationShown)
                    {
                        registrationShown = true;
                        // The true argument is passed through to FormLayout.Problems for this
                        // dialog.
                        problems.AddRange(FormLayout.Problems(registration, true));
                        // Find searches all nested controls, and Single requires exactly one
                        // control of that name.
                        if (registration.Controls.Find("btnActivate", true).Single().Enabled)
                        {
                            problems.Add("Activate is enabled while the e-mail is empty");
                        }
                        if (string.IsNullOrEmpty(registration.Controls.Find("txtLocalMachineId", true).Single().Text))
                        {
                            problems.Add("the dialog shows no machine id: its presenter did not register");
                        }
                        // Closing is the user's cancel; the callers then expect the program to
                        // have disposed its main form.
                        registration.Close();
                    }
                    else if (DateTime.Now > end)
                    {
                        // No registration step: fail instead of waiting on whatever window is open.
                        string open = string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'"));
                        // ToList takes a snapshot before disposing. Disposing the form passed to
                        // Application.Run ends that loop, so the test fails with the list of
                        // windows instead of waiting.
                        foreach (Form other in Application.OpenForms.Cast<Form>().ToList())
                        {
                            other.Dispose();
                        }
                        timedOut = "No registration step; open windows: " + open;
                    }
                };
                timer.Start();
                // Blocks until the main form closes; the timer's ticks run inside this loop.
                Application.Run(form);
            }
            // Checked before the problems, so a missing registration step is reported as a
            // timeout.
            Assert.True(timedOut == null, timedOut);
            Assert.True(problems.Count == 0, string.Join(Environment.NewLine, problems));
            // The callers assert this too, separately from the timeout check above.
            return registrationShown;
        }
    }
}

/*
 * Checks that a failed licence activation reports its error, keeps the registration dialog open
 * and leaves no licence that validates, in three settings: a fake view with nothing answering, a
 * fake view while a LibraryServer runs and refuses, and the Reader's real main window and
 * registration dialog in a running message loop. The fake view lets a test raise Activate_Clicked
 * itself and records whether the presenter closed it as a success. RegisterView has to bind
 * presenter and view before any field is set or any click is raised. In the last test
 * Application.Run blocks the thread, so a timer tick does the typing and clicking, and locals
 * carry the results to the asserts after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Activation of a licence from the registration dialog, with no licence service answering.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class RegistrationPresenterTests
    {
        [Fact]
        public void Activate_WithoutLicenceService_ShowsTheErrorAndDoesNotCloseTheDialog()
        {
            var view = new RegistrationView();
            var presenter = new RegistrationPresenter(false, RegistrationErrorType.LicenseNotFound);
            // RegisterView attaches the presenter to the fake's events and gives the view its
            // model; until it runs, Activate_Clicked has no handler and RegistrationData is null.
            // Here the resources are loaded by name from the assembly that holds PresenterBase.
            presenter.RegisterView(view, new ResourceManager("Almevan.Shared.UI.Presentation.Resources.Resource", typeof(PresenterBase).Assembly));
            // RegistrationData starts null in the fake, and RegisterView is the only call that has
            // reached the view so far, so these assignments rely on it having set the model.
            view.RegistrationData.Email = "user@example.org";
            view.RegistrationData.FirstName = "First";
            view.RegistrationData.LastName = "Last";
            view.RegistrationData.Organization = "Organization";

            // Raises the event the dialog's Activate button raises; the asserts below read what
            // the presenter did in answer.
            view.ClickActivate();

            // Assert.Single fails on no error as well as on two or more, so the presenter must
            // report the failure exactly once.
            Assert.Single(view.Errors);
            Assert.False(view.ClosedOk);
            // Reads the stored licence state: the failed activation must not have left a licence
            // that validates.
            Assert.False(RegistrationUtil.ValidateLicenseInfo());
        }

        [Fact]
        public void Activate_RefusedByTheLicenceService_ShowsTheRefusalAndStaysUnregistered()
        {
            // The server is up only for the body of the using, so the activation below meets it
            // and it is disposed when the test ends.
            using (new LibraryServer())
            {
                var view = new RegistrationView();
                var presenter = new RegistrationPresenter(false, RegistrationErrorType.LicenseNotFound);
                // This is the same ResourceManager the expected text is read from below, so the
                // presenter's message and the comparison come from one source.
                presenter.RegisterView(view, Almevan.Shared.UI.Resources.Resource.ResourceManager);
                view.RegistrationData.Email = "user@example.org";
                view.RegistrationData.FirstName = "First";
                view.RegistrationData.LastName = "Last";
                view.RegistrationData.Organization = "Organization";

                view.ClickActivate();

                // The licence service's refusal (not "unreachable"), in the dialog's own words.
                ErrorMessage error = view.Errors.Single();
                // Worked example: the format gets the typed e-mail as {0} and an empty string as
                // {1}, and the error's message must equal the result character for character.
                Assert.Equal(string.Format(Almevan.Shared.UI.Resources.Resource.ResourceManager.GetString("lblRegistrationActivateInvalidRequest"), "user@example.org", string.Empty), error.Message);
                // The service's own words travel in the exception attached to the error, not in
                // its message.
                Assert.Contains("No licence is issued", error.Exception.Message);
                Assert.False(view.ClosedOk);
                Assert.False(RegistrationUtil.ValidateLicenseInfo());
            }
        }

        /// <summary>
        /// The Reader started as its Program starts it, without a licence: Activate with a made-up e-mail, refused by the
        /// licence service, shows its error while the wait icon goes; after the box the dialog takes input again.
        /// </summary>
        [Fact]
        public void Reader_Activate_TheDialogTakesInputAgainAfterTheErrorBox()
        {
            // The shared ApplicationContext is set the way the Reader sets it, with an empty
            // argument list, before ShowMain builds the main window.
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Reader;
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Form main = Almevan.Reader.NavigationManager.Instance.ShowMain();
            // Written by the tick handler inside the loop and asserted only after Application.Run
            // returns.
            bool enabled = false;
            // The watcher is given the forms the test expects, the main window and any
            // Registration; its Closed list is searched for the error boxes after the loop.
            using (new LibraryServer())
            using (var watcher = new DialogWatcher(p => p == main || p is Registration))
            using (var timer = new Timer { Interval = 200 })
            {
                // Application.Run below holds this thread in the main window's loop, so the tick
                // handler is where the test acts as the user once the dialog is up.
                timer.Tick += (sender, e) =>
                {
                    // Only a visible dialog counts, so ticks that come before it appears do
                    // nothing.
                    Registration registration = Application.OpenForms.OfType<Registration>().FirstOrDefault(p => p.Visible);
                    // The Enabled check and the immediate Stop let only the first tick that finds
                    // the dialog run the steps, even if another tick arrives during the nested
                    // loops of the error boxes.
                    if (registration != null && timer.Enabled)
                    {
                        timer.Stop();
                        DialogSteps.Type(registration, "txtEmail1", "made.up@example.org");
                        DialogSteps.Type(registration, "txtFirstName", "Ann");
                        DialogSteps.Type(registration, "txtLastName", "Lee");
                        DialogSteps.Type(registration, "txtOrganization", "Acme");
                        // Activate, the error box; once it is closed the user tries again: the dialog takes the click.
                        for (int attempt = 0; attempt < 3; attempt++)
                        {
                            // Each of the three clicks must bring up its own error box; the count
                            // after the loop expects one "Invalid request" box per attempt.
                            DialogSteps.Click(registration, "btnActivate");
                            // The function given to WaitFor yields null while any WaitIcon form is
                            // open and yields the dialog once none is, so the next attempt starts
                            // only after the wait icon has gone.
                            DialogWatcher.WaitFor(() => Application.OpenForms.OfType<WaitIcon>().Any() ? null : registration);
                        }
                        // Read while the dialog still exists and before it is cancelled.
                        enabled = registration.Enabled;
                        // Closed as the dialog it is, enabled or not.
                        registration.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                // Returns once the main window's loop ends; until then the tick handler is the
                // only test code that runs.
                Application.Run(main);
                // Three, one per click: a dialog that ignored the clicks after the first box would
                // give fewer.
                Assert.Equal(3, watcher.Closed.Count(p => p.StartsWith("Invalid request")));
            }
            Assert.True(enabled, "the registration dialog stayed disabled after the error box");
            Assert.False(RegistrationUtil.ValidateLicenseInfo());
        }

        /// <summary>
        /// Stands in for the registration dialog behind IRegistrationView: its properties hold what
        /// the presenter sets, and the test drives it through ClickActivate.
        /// </summary>
        private class RegistrationView : FakeBaseView, IRegistrationView
        {
            /// <summary>
            /// Set only by CloseRegistrationOK, so it stays false unless the presenter ends the
            /// dialog as a success.
            /// </summary>
            public bool ClosedOk;

            /// <summary>
            /// Only Activate_Clicked is raised in these tests; the other three events never fire.
            /// </summary>
            public event EventHandler<EventArgs> Registration_DataChanged;
            public event EventHandler<EventArgs> EnterLicenseKey_Clicked;
            public event EventHandler<EventArgs> Activate_Clicked;
            public event EventHandler<EventArgs> ValidateKey_Clicked;

            public bool RegistrationEnabled { get; set; }
            public bool EnterLicenseKeyEnabled { get; set; }
            public bool ValidateKeyEnabled { get; set; }
            public bool ActivateEnabled { get; set; }
            public RegistrationModel RegistrationData { get; set; }

            public void ClickActivate()
            {
                // Raised without a null check, so it throws if RegisterView has not attached a
                // handler.
                Activate_Clicked(this, EventArgs.Empty);
            }

            /// <summary>
            /// Does nothing, so a plain close leaves no trace; only the successful close is
            /// recorded.
            /// </summary>
            public void CloseRegistration()
            {
            }

            public void CloseRegistrationOK()
            {
                ClosedOk = true;
            }
        }
    }
}

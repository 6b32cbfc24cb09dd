using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Activation of a licence from the registration dialog, with no licence service answering.
    /// </summary>
    public class RegistrationPresenterTests
    {
        [Fact]
        public void Activate_WithoutLicenceService_ShowsTheErrorAndDoesNotCloseTheDialog()
        {
            var view = new RegistrationView();
            var presenter = new RegistrationPresenter(false, RegistrationErrorType.LicenseNotFound);
            presenter.RegisterView(view, new ResourceManager("Almevan.Shared.UI.Presentation.Resources.Resource", typeof(PresenterBase).Assembly));
            view.RegistrationData.Email = "user@example.org";
            view.RegistrationData.FirstName = "First";
            view.RegistrationData.LastName = "Last";
            view.RegistrationData.Organization = "Organization";

            view.ClickActivate();

            Assert.Single(view.Errors);
            Assert.False(view.ClosedOk);
            Assert.False(RegistrationUtil.ValidateLicenseInfo());
        }

        [Fact]
        public void Activate_RefusedByTheLicenceService_ShowsTheRefusalAndStaysUnregistered()
        {
            using (new LibraryServer())
            {
                var view = new RegistrationView();
                var presenter = new RegistrationPresenter(false, RegistrationErrorType.LicenseNotFound);
                presenter.RegisterView(view, Almevan.Shared.UI.Resources.Resource.ResourceManager);
                view.RegistrationData.Email = "user@example.org";
                view.RegistrationData.FirstName = "First";
                view.RegistrationData.LastName = "Last";
                view.RegistrationData.Organization = "Organization";

                view.ClickActivate();

                // The licence service's refusal (not "unreachable"), in the dialog's own words.
                ErrorMessage error = view.Errors.Single();
                Assert.Equal(string.Format(Almevan.Shared.UI.Resources.Resource.ResourceManager.GetString("lblRegistrationActivateInvalidRequest"), "user@example.org", string.Empty), error.Message);
                Assert.Contains("No licence is issued", error.Exception.Message);
                Assert.False(view.ClosedOk);
                Assert.False(RegistrationUtil.ValidateLicenseInfo());
            }
        }

        private class RegistrationView : FakeBaseView, IRegistrationView
        {
            public bool ClosedOk;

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
                Activate_Clicked(this, EventArgs.Empty);
            }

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

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The licence gate of the shared presentation: a program's main view registered with the licence check.
    /// </summary>
    public class PresenterBaseLicenceTests
    {
        [Fact]
        public void RegisterView_WithLicenceCheck_WithoutLicence_AsksRegistrationAndClosesTheForm()
        {
            var view = new FormView();
            var presenter = new LicensedPresenter();

            bool registered = presenter.Register(view);

            Assert.False(registered);
            Assert.Equal(RegistrationErrorType.LicenseNotFound, Assert.Single(view.RegistrationErrors));
            Assert.True(view.Closed);
        }

        /// <summary>A main presenter: registers its view with the licence check, as the programs' main presenters do.</summary>
        private class LicensedPresenter : PresenterBase
        {
            public bool Register(IBaseView view)
            {
                return RegisterView(view, null, true);
            }
        }

        /// <summary>A form whose registration dialog is cancelled by the user.</summary>
        private class FormView : FakeBaseView
        {
            public List<RegistrationErrorType> RegistrationErrors = new List<RegistrationErrorType>();
            public bool Closed;

            public override bool ShowRegistration(RegistrationErrorType registrationErrorType) { RegistrationErrors.Add(registrationErrorType); return false; }
            public override void CloseForm() { Closed = true; }
        }
    }
}

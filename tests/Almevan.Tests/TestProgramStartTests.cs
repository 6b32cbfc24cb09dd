using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The start of the Test program: its main form and main presenter, as Program starts them.
    /// </summary>
    [Collection("Forms")]
    public class TestProgramStartTests
    {
        [Fact]
        public void Main_WithoutLicence_StopsAtTheRegistrationStepAndCloses()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = new string[0];

            Form main = Almevan.Test.NavigationManager.Instance.ShowMain();
            bool registrationShown = false;

            // The user cancels the registration dialog as soon as it is shown.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Registration registration in Application.OpenForms.OfType<Registration>().ToList())
                {
                    registrationShown = true;
                    registration.DialogResult = DialogResult.Cancel;
                    registration.Close();
                }
            };
            timer.Start();

            Application.Run(main);
            timer.Dispose();

            Assert.True(registrationShown);
            Assert.True(main.IsDisposed);
        }
    }
}

/*
 * Checks HL7 message validation three ways. It goes through the validation form on a log file
 * written to a temporary path, calls HL7MessageValidator.ValidateMessage directly with field
 * validation rules, and drives the Configure web service dialog against a local service object
 * whose Lines record each call. For the form tests, a ProfileLibrary becomes the reference profile
 * through Context.Instance before NavigationManager opens the form. Background work is awaited by
 * polling, either with Application.DoEvents and a deadline or with DialogWatcher.WaitFor. The form
 * is disposed in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;
using CxGridView = Almevan.Shared.UI.CxGridView;
using GridViewSelectionType = Almevan.Shared.UI.Presentation.GridViewSelectionType;

namespace Almevan.Tests
{
    /// <summary>
    /// HL7 message validation reports the non-conformances of a message log against the reference profile.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class HL7MessageValidationTests
    {
        [Fact]
        public void OpenedLog_ReportsTheMessageMissingARequiredField()
        {
            string log = Path.Combine(Path.GetTempPath(), "validation_" + Guid.NewGuid().ToString("N") + ".hl7");
            // The log holds two messages, one per \r\n line. The second has PID|1||||, so its
            // PID-3 is empty while the first has 123; only MSG0002 should lack the required field.
            File.WriteAllText(log,
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123||Doe^John\r\n" +
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||||Roe^Jane\r\n");
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageValidation))
            {
                // The profile the user chose as reference profile.
                Context.Instance.UseReferenceSpecification = true;
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageValidationPresenter presenter = NavigationManager.Instance.ShowHL7MessageValidation(null);
                HL7MessageValidation form = Application.OpenForms.OfType<HL7MessageValidation>().Single();
                try
                {
                    Assert.Empty(dialogs.Closed);
                    HL7MessageValidationControl control = DialogWatcher.Descendants(form).OfType<HL7MessageValidationControl>().Single();
                    // The log is opened as a library entry built from the file name.
                    presenter.OpenLogFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(log));

                    // The form stays open until the validating thread that reports the errors is done.
                    object controlPresenter = typeof(HL7MessageValidationPresenter).GetField("_hl7MessageValidationControlPresenter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(presenter);
                    FieldInfo validatingThread = typeof(HL7MessageValidationControlPresenter).GetField("_validatingThread", BindingFlags.Instance | BindingFlags.NonPublic);
                    DateTime end = DateTime.Now.AddSeconds(20);
                    // The loop polls every 20 ms for up to 20 seconds, until at least one error is
                    // reported and the thread has ended. DoEvents lets results posted to the form
                    // arrive. On timeout the loop simply stops, and the assertions below fail.
                    while ((control.HL7MessageValidation.ValidationErrors.Count == 0 || ((Thread)validatingThread.GetValue(controlPresenter)).IsAlive) && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }

                    Assert.Empty(dialogs.Closed);
                    Assert.Equal(2, control.HL7MessageValidation.Messages.Count);
                    Assert.NotEmpty(control.HL7MessageValidation.ValidationErrors);
                    // Every error must belong to MSG0002, and at least one must be of type
                    // MinField.
                    Assert.All(control.HL7MessageValidation.ValidationErrors, error => Assert.Equal("MSG0002", error.MessageControlId));
                    Assert.Contains(control.HL7MessageValidation.ValidationErrors, error => error.ValidationError.Type == ValidationErrorType.MinField);

                    // The Summary tab lists the error on opening (no grouping chosen), then grouped by Trigger Events, then again without.
                    CxGridView summary = DialogWatcher.Descendants(DialogWatcher.Descendants(form).OfType<MessageConformanceSummaryControl>().Single()).OfType<CxGridView>().Single();
                    // The Position column uses segment.field form, and the summary must hold
                    // exactly one row, PID.3.
                    Assert.Equal("PID.3", Assert.Single(summary.Rows).Cells["Position"].Value);
                    for (int i = 0; i < 2; i++)
                    {
                        // ShowCtxActions is non-public, so it is invoked by reflection as a
                        // right-click on the first row would be. The menu is closed before its
                        // Trigger Events item is clicked.
                        typeof(CxGridView).GetMethod("ShowCtxActions", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(summary, new object[] { GridViewSelectionType.Row, null, summary.Rows[0].DataBoundItem });
                        summary.ContextMenuStrip.Close();
                        DialogWatcher.MenuItems(summary.ContextMenuStrip.Items).Single(item => item.Text == "Trigger Events").PerformClick();
                        // Rows without a DataBoundItem are skipped, so the one data row is found
                        // whether or not the grouping added other rows. On the first pass grouping
                        // is turned on, and on the second it is turned off again.
                        Assert.Equal("PID.3", summary.Rows.Single(row => row.DataBoundItem != null).Cells["Position"].Value);
                    }
                }
                finally
                {
                    form.Dispose();
                    File.Delete(log);
                }
            }
        }

        /// <summary>
        /// PID-3's validation rules "is 123 or (is 9 and is 8)": PID-3 is 123, so no validation rule error is reported.
        /// </summary>
        [Fact]
        public void ValidationRules_OrAFailingGroup_ReportNoErrorWhenTheFirstRuleHolds()
        {
            var profile = ProfileLibrary.CreateProfile();
            // FieldReferences[2] holds PID-3's rules, and they read 123 or (9 and 8). PID-3 is
            // 123, so the first rule holds and the group that fails must not produce an error. The
            // first rule has no rule before it to join.
            profile.GetSegment("PID").FieldReferences[2].ValidationRules = new List<HL7FieldValidationRule>
            {
                new HL7FieldValidationRule { Enabled = true, Criteria = "123" },
                new HL7FieldValidationRule { Enabled = true, OperatorType = Almevan.Shared.OperatorType.Or, OpeningParentheses = "(", Criteria = "9" },
                new HL7FieldValidationRule { Enabled = true, OperatorType = Almevan.Shared.OperatorType.And, Criteria = "8", ClosingParentheses = ")" }
            };
            var errors = new List<HL7MessageValidationErrorEventArgs>();

            // CreateMessagesFromString returns a list, and [0] is the only message in the string.
            // ValidateMessage adds what it finds to the errors list passed in.
            HL7MessageValidator.ValidateMessage(Almevan.Shared.HL7.Message.Message.CreateMessagesFromString("MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123||Doe^John\r")[0], profile, null, errors);

            // Only ValidationRule errors are checked, so other error types from the profile do not
            // fail the test.
            Assert.DoesNotContain(errors, error => error.Type == ValidationErrorType.ValidationRule);
        }

        /// <summary>
        /// File > Configure web service...: the reference profile exported is what the HL7 validation service holds until
        /// reset; its statistics show the calls counted; its licence is refused; once stopped, the dialog's own error.
        /// </summary>
        [Fact]
        public void ConfigureWebService_ExportsTheReferenceProfileResetsAndShowsTheCallsCounted()
        {
            using (var library = new ProfileLibrary())
            using (var service = new WebServicesStandIn())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageValidation || form is ConfigureWebService || form is WebServiceStatistics || form is ManageWebServiceLicense))
            {
                Context.Instance.UseReferenceSpecification = true;
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                NavigationManager.Instance.ShowHL7MessageValidation(null);
                HL7MessageValidation form = Application.OpenForms.OfType<HL7MessageValidation>().Single();
                try
                {
                    DialogWatcher.MenuItems(form.MainMenuStrip.Items).Single(item => item.Text == "Configure web service...").PerformClick();
                    ConfigureWebService configure = Application.OpenForms.OfType<ConfigureWebService>().Single();
                    // A button clicks once the wait icon of the call before is gone and the dialog enabled again.
                    Func<string, Button> button = text => DialogWatcher.WaitFor(() => DialogWatcher.Descendants(configure).OfType<Button>().SingleOrDefault(b => b.Text == text && b.CanSelect));
                    // The dialog's URL box is pointed at the local service before any call is
                    // made.
                    DialogWatcher.Descendants(configure).OfType<TextBox>().Single().Text = service.HL7ServiceUrl;
                    button("Export").PerformClick();
                    button("Reset to default").PerformClick();
                    button("Statistics").PerformClick();
                    WebServiceStatistics statistics = Application.OpenForms.OfType<WebServiceStatistics>().Single();
                    // After Export, Reset to default and Statistics, the statistics dialog must
                    // show 3 calls.
                    Assert.Equal(3, statistics.WebServiceStatisticsData.NbCalls);
                    statistics.Close();
                    button("License").PerformClick();
                    // License: the server's id (no key yet); a key typed, Validate: the service's refusal; the dialog closes.
                    ManageWebServiceLicense license = DialogWatcher.WaitFor(() => Application.OpenForms.OfType<ManageWebServiceLicense>().SingleOrDefault(p => p.ServiceLicense != null));
                    // The expected server id starts with the machine name in code page 1252,
                    // encoded as Base64, then the service's port, each followed by a dash.
                    Assert.StartsWith(Convert.ToBase64String(System.Text.Encoding.GetEncoding(1252).GetBytes(Environment.MachineName)) + "-" + new Uri(service.HL7ServiceUrl).Port + "-",
                        DialogWatcher.Descendants(license).OfType<TextBox>().Single(p => p.Name == "txtServerId").Text);
                    DialogWatcher.Descendants(license).OfType<TextBox>().Single(p => p.Name == "txtNewKey").Text = "ABCD-EFGH";
                    DialogWatcher.WaitFor(() => DialogWatcher.Descendants(license).OfType<Button>().SingleOrDefault(b => b.Name == "btnValidate" && b.Enabled)).PerformClick();
                    // The refusal appears as a closed dialog's text. It is cleared afterwards, so
                    // the later Assert.Empty checks only new dialogs.
                    Assert.Contains("This service accepts no licence key.", DialogWatcher.WaitFor(() => dialogs.Closed.FirstOrDefault()));
                    dialogs.Closed.Clear();
                    DialogWatcher.WaitFor(() => DialogWatcher.Descendants(license).OfType<Button>().SingleOrDefault(b => b.Name == "btnClose" && b.CanSelect)).PerformClick();
                    // WaitFor needs a result that is not null, so IsDisposed is turned into a
                    // string.
                    Assert.True(DialogWatcher.WaitFor(() => license.IsDisposed ? "closed" : null) != null);

                    List<string> lines = service.Lines;
                    // Export sent the reference profile as call 1, and Reset sent no profile as
                    // call 2.
                    Assert.Contains(lines, line => line.StartsWith("HL7 SetReferenceSpecificationDefinition: call 1, profile HL7 2.5 "));
                    Assert.Contains(lines, line => line.StartsWith("HL7 ResetToDefault: call 2, profile none"));
                    Assert.Empty(dialogs.Closed);

                    // Once the service is disposed, Reset to default cannot connect. The one
                    // collected dialog must start with "Cannot connect:".
                    service.Dispose();
                    button("Reset to default").PerformClick();
                    DialogWatcher.WaitFor(() => dialogs.Closed.FirstOrDefault());
                    Assert.StartsWith("Cannot connect:", Assert.Single(dialogs.Closed));
                    configure.Close();
                }
                finally
                {
                    form.Dispose();
                }
            }
        }
    }
}

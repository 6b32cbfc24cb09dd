using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Xunit;
using MessageBox = Almevan.Shared.UI.MessageBox;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The forms and controls that lay themselves out from their resources (besides the registration dialog, which the
    /// program start tests check), opened as their navigation managers open them.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ResourceLayoutTests
    {
        [Fact]
        public void FormsLaidOutFromResources_ShowEveryControlWithASizeInsideTheForm()
        {
            using (var service = new WebServicesStandIn())
            using (new ProfileLibrary())
            {
                AssertLaidOut(service);
            }
        }

        private static void AssertLaidOut(WebServicesStandIn service)
        {
            // Factories rather than instances, so each form is built only when its turn comes,
            // after the previous one has been closed and disposed.
            var views = new List<Func<Form>>
            {
                () => new SendFeedback(new SendFeedbackPresenter()),
                () => new DidYouKnow(new DidYouKnowPresenter(null)),
                () => new ServerUserAccount(new ServerUserAccountPresenter()),
                () => new ServerChangePassword(new ServerChangePasswordPresenter()),
                () => new ErrorList("Import", "The file could not be imported.", "Line 3: no MSH segment."),
                () => new AboutBox(new AboutBoxPresenter(new AboutBoxModel("About", "Workgroup", "1.0", "Copyright"))),
                () => new CustomTemplateSelector(new CustomTemplateSelectorPresenter(new CustomTemplateModel())),
                () => new NetworkConnectionEditor(new NetworkConnectionEditorPresenter(null)),
                () => new ManageWebServiceLicense(new ManageWebServiceLicensePresenter(new ConfigureWebServiceModel(service.HL7ServiceUrl))),
                // The log selector with Mirth's channels, as the engine's provider adds them when its connection is chosen.
                () => Host(Configured(new LogReferenceSelectorControl(new LogReferenceSelectorControlPresenter()))),
                () => new ServerLogin(new ServerLoginPresenter(false)),
                () => new ManageLibrary(new ManageLibraryPresenter(new ManageLibraryModel())),
                () => new DatabaseConnectionEditor(new DatabaseConnectionEditorPresenter(new DatabaseConnectionEditorModel())),
                () => new QueryBuilder(new QueryBuilderPresenter(new QueryBuilderModel())),
                () => new ExtraContentImport(new ExtraContentImportPresenter(new CustomControlValueGrid("Table"))),
                () => new ProgressIcon(),
                () => new GapAnalysis(new GapAnalysisPresenter(new GapAnalysisModel(LogReferenceSelectionType.ProfileComparison))),
                () => new ReverseEngineeringDataTypeCreator(new ReverseEngineeringDataTypeCreatorPresenter()),
                () => new ReverseEngineeringNonCompliantMessage(new ReverseEngineeringNonCompliantMessagePresenter()),
                () => Host(new LogDeIdentifierControl(new LogDeIdentifierControlPresenter())),
                () => Host(new LogFilterSelectorControl(new LogFilterSelectorControlPresenter())),
                () => Host(new GeneratorSettingsDateTimeControl(new GeneratorSettingsDateTimeControlPresenter())),
                () => Host(new GeneratorSettingsNumericControl(new GeneratorSettingsNumericControlPresenter())),
                () => Host(new GeneratorSettingsSQLQueryControl(new GeneratorSettingsSQLQueryControlPresenter())),
                () => new LibraryElementSelector(new LibraryElementSelectorPresenter(new LibraryElementSelectorModel())),
                () => new TableImport(new TableImportPresenter()),
                // The validation's profile picker, with its check box, as its BrowseProfiles fills it, without the breadcrumb (as outside Workgroup).
                () => LibraryOpenDialog(new OpenSaveLibraryItemModel
                {
                    Type = OpenSaveLibraryItemType.Open,
                    Filter = DocumentPackageType.Specification,
                    OpenType = OpenDialogType.Open,
                    CustomProperty1 = new CustomProperty { DisplayName = Almevan.Shared.HL7.UI.Resources.Resource.lblHL7MessageValidationUseAsReferenceProfile, Value = true }
                }),
            };

            // Problems from every form are gathered so that one bad view does not hide the others;
            // the single assert at the end prints them all.
            var problems = new List<string>();
            // Filled as each form is built; the watcher's predicate is this set's Contains, so a
            // form counts as expected from the moment it is added.
            var opened = new HashSet<Form>();
            using (new DialogWatcher(opened.Contains))
            {
                foreach (Func<Form> open in views)
                {
                    Form form = open();
                    // Added before Show, so the form is already in the set when its window
                    // appears.
                    opened.Add(form);
                    form.Show();
                    // Waits until the form is visible and has a handle, and in any case at least
                    // half a second; see Pump for the limits.
                    Pump(() => form.Visible && form.IsHandleCreated);
                    problems.AddRange(FormLayout.Problems(form, false));
                    // Closed and disposed before the next factory runs, so the listed forms are
                    // never open together.
                    form.Close();
                    form.Dispose();
                }
            }

            // An error box, as every presenter shows one.
            using (var timer = new Timer { Interval = 300 })
            {
                // MessageBox.Show below is modal and does not return until the box closes; the
                // timer ticks inside its loop, checks the box once it is visible and closes it,
                // which lets Show return.
                timer.Tick += (sender, e) =>
                {
                    // Only a visible box is checked, since a tick can come before the box is on
                    // screen.
                    MessageBox box = Application.OpenForms.OfType<MessageBox>().FirstOrDefault(f => f.Visible);
                    if (box != null)
                    {
                        // Stopped first, so a tick during the checks cannot check or close the box
                        // a second time.
                        timer.Stop();
                        problems.AddRange(FormLayout.Problems(box, true));
                        box.Close();
                    }
                };
                timer.Start();
                MessageBox.Show(null, "Validation failed. The licence key could not be validated because the last validation of this computer with the licence service happened too long ago. Connect this computer to the Internet and try again.", "Activate error", MessageBoxIcon.Error, MessageBoxButton.OK);
            }

            // An empty list passes; otherwise the failure message holds every problem, one per
            // line.
            Assert.True(problems.Count == 0, string.Join(Environment.NewLine, problems));
        }

        /// <summary>
        /// Returns the same selector once the connector's navigation manager has set it up, so the
        /// call can be nested inside Host in the factory list.
        /// </summary>
        private static LogReferenceSelectorControl Configured(LogReferenceSelectorControl selector)
        {
            Almevan.Connectors.Mirth.UI.NavigationManager.Instance.ShowDataImporterConfigurationControl(selector);
            return selector;
        }

        /// <summary>
        /// The library open dialog, as FormUtil.ShowLibraryOpenDialog makes it.
        /// </summary>
        private static Form LibraryOpenDialog(OpenSaveLibraryItemModel model)
        {
            // The presenter is built first and handed to the dialog, and only then given the model
            // with its filter and check-box property.
            var presenter = new OpenSaveLibraryItemPresenter();
            var dialog = new OpenSaveLibraryItem(presenter);
            presenter.DisplayData(model);
            return dialog;
        }

        /// <summary>
        /// A window holding a control as its host does (filled).
        /// </summary>
        private static Form Host(Control control)
        {
            // A fixed 1000 by 700 client area, so each filled control is laid out at one known
            // size.
            var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            return form;
        }

        /// <summary>
        /// Runs the message loop, idle time included (some views register with their presenter then), until the
        /// condition holds, then half a second more for what the views do when shown.
        /// </summary>
        private static void Pump(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // The loop goes on while the condition is false or less than 500 ms have passed, and
            // stops in any case after 20 s: a condition true at 120 ms still pumps until 500 ms,
            // and one never true pumps for 20 s and returns without failing.
            while ((!condition() || watch.ElapsedMilliseconds < 500) && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                // Idle is raised explicitly on each round, so views that register with their
                // presenter on Idle do so during the wait.
                Application.RaiseIdle(EventArgs.Empty);
                // 20 ms per round, so the minimum half second is at most about 25 rounds.
                Thread.Sleep(20);
            }
        }
    }
}

/*
 * Creates each options, selector, login or de-identification view together with its presenter,
 * then either shows the view as a dialog or hands it to a host form that places it, and returns
 * the presenter to the caller. The dialog methods take an owner form, while the embedding methods
 * take the host and pass it the new control through that host's own method. A single instance,
 * created lazily and shared through Instance, serves all callers. OptionPreferences carries which
 * optional preference controls the options dialog should show.
 */
using System.Drawing;
using System.Windows.Forms;

using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Cloak.Shared
{
    public class NavigationManager
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every later call.
        /// </summary>
        private static NavigationManager _instance;
        /// <summary>
        /// Lock object that serialises the first creation, so two threads reading Instance at the
        /// same moment still end up with one object.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Protected so callers go through Instance, while a subclass can still construct one.
        /// </summary>
        protected NavigationManager()
        {
        }

        public static NavigationManager Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops a
                // thread that waited on the lock from creating a second object.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// All three preference flags follow one test: they are true only when the running
        /// application code is Cloak. For any other code all are false, Any is false, and
        /// SetControlsVisibility removes the whole preferences tab.
        /// </summary>
        public OptionPresenter ShowToolOptionDialog(Form owner)
        {
            var p = new OptionPresenter();
            var view = new Option(p);
            var isCloakApplicationCode = Almevan.Shared.ApplicationContext.Instance.ApplicationCode == ApplicationCode.Cloak;
            var preferences = new OptionPreferences(isCloakApplicationCode, isCloakApplicationCode, isCloakApplicationCode);
            view.SetControlsVisibility(preferences);
            view.ShowModal(owner);
            return p;
        }

        /// <summary>
        /// The presenter is built around the caller's selection model before the view, so the view
        /// receives a presenter that already holds the data.
        /// </summary>
        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data, Form owner)
        {
            var p = new HL7ReferenceSelectorPresenter
            (
                data
            );
            var view = new HL7ReferenceSelector(p);
            view.ShowModal(owner);
            return p;
        }

        /// <summary>
        /// Opens no window: the new control is swapped into the given selector dialog through
        /// ChangeControl, and the caller keeps the returned presenter.
        /// </summary>
        public LogReferenceSelectorControlPresenter ShowLogReferenceSelector(HL7ReferenceSelector master)
        {
            var p = new LogReferenceSelectorControlPresenter();
            var view = new LogReferenceSelectorControl(p);
            master.ChangeControl(view);
            return p;
        }

        /// <summary>
        /// Same embed-and-return pattern, targeting a de-identification control as the host.
        /// </summary>
        public LogDeIdentifierControlPresenter ShowLogDeIdentifierControl(DeIdentificationControl master)
        {
            var p = new LogDeIdentifierControlPresenter();
            var view = new LogDeIdentifierControl(p);
            master.ChangeControl(view);
            return p;
        }

        public ServerLoginPresenter ShowServerLogin(Form owner)
        {
            var p = new ServerLoginPresenter();
            var view = new ServerLogin(p);
            view.ShowModal(owner);
            return p;
        }

        public ServerChangePasswordPresenter ShowServerChangePassword(Form owner)
        {
            var p = new ServerChangePasswordPresenter();

            var view = new ServerChangePassword(p);

            view.ShowModal(owner);
            return p;
        }

        /// <summary>
        /// Unlike the other dialogs, this opens a modeless, resizable window that hosts a
        /// de-identification control with its menu hidden. It starts at 1024 by 768, cannot shrink
        /// below 800 by 600, and the presenter is returned while the window is still open.
        /// </summary>
        public DeIdentificationControlPresenter ShowDeIdentificationControl(Form owner, string title)
        {
            var presenter = new DeIdentificationControlPresenter();
            var deIdentificationControl = new DeIdentificationControl(presenter, title);
            deIdentificationControl.SetMenuVisibility(false);
            var form = new GenericDialog
            {
                MaximizeBox = true,
                MinimizeBox = true,
                Text = title,
                Size = new Size(1024, 768),
                MinimumSize = new Size(800, 600)
            };
            form.AddControl(deIdentificationControl);
            // With an owner the window stays tied to it; without one it is shown as a top-level
            // window.
            if (owner != null)
            {
                form.Show(owner);
            }
            else
            {
                form.Show();
            }
            return presenter;
        }

        /// <summary>
        /// Called from Option.ShowMessageDelimitersOption; the new control replaces whatever the
        /// delimiters tab held before.
        /// </summary>
        internal MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption(Option view)
        {
            var p = new MessageDelimitersOptionControlPresenter();
            var c = new MessageDelimitersOptionControl(p);
            view.AddMessageDelimitersOption(c);
            return p;
        }

        internal DeIdentificationConfigurationControlPresenter ShowDeIdentificationConfiguration(Option view)
        {
            var p = new DeIdentificationConfigurationControlPresenter();
            var c = new DeIdentificationConfigurationControl(p);
            view.AddDeIdentificationConfiguration(c);
            return p;
        }
    }

    /// <summary>
    /// Flags for the optional controls of the options dialog; the parameterless constructor leaves
    /// all three false.
    /// </summary>
    public class OptionPreferences
    {
        public OptionPreferences()
        {

        }

        public OptionPreferences(bool checkForUpdate, bool showTips, bool showDidYouKnow)
        {
            CheckForUpdate = checkForUpdate;
            ShowTips = showTips;
            ShowDidYouKnow = showDidYouKnow;
        }

        public bool CheckForUpdate { get; set; }
        public bool ShowTips { get; set; }
        public bool ShowDidYouKnow { get; set; }

        /// <summary>
        /// True when at least one flag is set, for example (false, false, true) gives true, while
        /// all false gives false and hides the preferences tab.
        /// </summary>
        public bool Any
        {
            get { return CheckForUpdate || ShowTips || ShowDidYouKnow; }
        }

    }
}

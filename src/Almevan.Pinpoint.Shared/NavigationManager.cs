/*
 * Builds each dialog or embedded control together with a new presenter, connects the two through
 * the view's constructor, displays the view and hands the presenter back so the caller can read
 * results or keep driving it. Views are shown in three ways: through their own ShowModal call,
 * through a modeless WinForms Show, or by being placed inside an existing host control or option
 * dialog. One shared instance is created on first read of Instance and kept for the life of the
 * process.
 */
using System.Windows.Forms;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Pinpoint.Shared
{
    public class NavigationManager
    {
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock on every read after the
        /// first, and the inner test stops two threads that both passed the outer test from each
        /// constructing an instance.
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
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
        /// Used to show a version of option attached to an owner
        /// </summary>
        public OptionPresenter ShowToolOptionDialog(Form owner)
        {
            OptionPresenter optionPresenter = new OptionPresenter();
            Option option = new Option(optionPresenter);
            //set visibility of the option
            bool prismfulOption = (Almevan.Shared.ApplicationContext.Instance.ApplicationCode == ApplicationCode.PRISM_FUL);
            var preference = new OptionPreferences(prismfulOption, prismfulOption, prismfulOption, true, true);
            option.SetControlsVisibility(preference);
            option.ShowModal(owner);
            return optionPresenter;
        }

        /// <summary>
        /// The caller's selection model goes into the presenter, so the presenter that comes back
        /// is the place to read what was chosen.
        /// </summary>
        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data, Form owner)
        {
            HL7ReferenceSelectorPresenter hl7ReferenceSelectorPresenter = new HL7ReferenceSelectorPresenter(data);
            HL7ReferenceSelector selector = new HL7ReferenceSelector(hl7ReferenceSelectorPresenter);
            selector.ShowModal(owner);
            return hl7ReferenceSelectorPresenter;
        }

        /// <summary>
        /// No window is opened here; the selector replaces the content of the given host through
        /// ChangeControl, with both display flags set before the swap.
        /// </summary>
        public LogFilterSelectorControlPresenter ShowLogFilterSelector(SearchAndFilterControl master)
        {
            LogFilterSelectorControlPresenter logFilterSelectorControlPresenter = new LogFilterSelectorControlPresenter();
            LogFilterSelectorControl selector = new LogFilterSelectorControl(logFilterSelectorControlPresenter);
            selector.SaveResultVisible = true;
            selector.ShowDataDistribution = true;
            master.ChangeControl(selector);
            return logFilterSelectorControlPresenter;
        }

        /// <summary>
        /// Same in-place swap as ShowLogFilterSelector, but the host is an HL7ReferenceSelector
        /// dialog and no display flags are changed.
        /// </summary>
        public LogReferenceSelectorControlPresenter ShowLogReferenceSelector(HL7ReferenceSelector master)
        {
            LogReferenceSelectorControlPresenter logReferenceSelectorControlPresenter = new LogReferenceSelectorControlPresenter();
            LogReferenceSelectorControl selector = new LogReferenceSelectorControl(logReferenceSelectorControlPresenter);
            master.ChangeControl(selector);
            return logReferenceSelectorControlPresenter;
        }

        public ServerLoginPresenter ShowServerLogin(Form owner)
        {
            ServerLoginPresenter serverLoginPresenter = new ServerLoginPresenter();
            ServerLogin selector = new ServerLogin(serverLoginPresenter);
            selector.ShowModal(owner);
            return serverLoginPresenter;
        }

        public ServerChangePasswordPresenter ShowServerChangePassword(Form owner)
        {
            ServerChangePasswordPresenter serverChangePasswordPresenter = new ServerChangePasswordPresenter();
            ServerChangePassword selector = new ServerChangePassword(serverChangePasswordPresenter);
            selector.ShowModal(owner);
            return serverChangePasswordPresenter;
        }

        public SearchAndFilterControlPresenter ShowSearchAndFilterControl(Form owner, string title)
        {
            SearchAndFilterControlPresenter searchAndFilterControlPresenter = new SearchAndFilterControlPresenter();
            var control = new SearchAndFilterControl(searchAndFilterControlPresenter);
            // All three menu flags are false, so this standalone window shows the control without
            // those menus.
            control.SetMenuVisibility(false, false, false);
            // Opens at 1024 by 768 and cannot be shrunk below 800 by 600.
            var dialog = new GenericDialog()
            {
                MaximizeBox = true,
                MinimizeBox = true,
                Text = title,
                Size = new System.Drawing.Size(1024, 768),
                MinimumSize = new System.Drawing.Size(800, 600),
            };
            dialog.AddControl(control);

            // Show is modeless, so the presenter is returned while the window is still open. With
            // an owner, the window is owned by that form; with a null owner it opens as an unowned
            // top-level window.
            if (owner != null)
            {
                dialog.Show(owner);
            }
            else
            {
                dialog.Show();
            }
            return searchAndFilterControlPresenter;
        }

        /// <summary>
        /// Called with an Option dialog that already exists: the new control is added to that
        /// dialog, and no window is created here.
        /// </summary>
        internal MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption(Option view)
        {
            MessageDelimitersOptionControlPresenter messageDelimitersOptionControlPresenter =
                new MessageDelimitersOptionControlPresenter();
            MessageDelimitersOptionControl selector = new MessageDelimitersOptionControl(
                messageDelimitersOptionControlPresenter);
            view.AddMessageDelimitersOption(selector);
            return messageDelimitersOptionControlPresenter;
        }

        /// <summary>
        /// Follows the same pattern as ShowMessageDelimitersOption, this time adding the
        /// search-and-filter configuration control to the given Option dialog.
        /// </summary>
        internal SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration(Option view)
        {
            SearchAndFilterConfigurationControlPresenter logFilterOptionControlPresenter =
                new SearchAndFilterConfigurationControlPresenter();
            SearchAndFilterConfigurationControl selector = new SearchAndFilterConfigurationControl(
                logFilterOptionControlPresenter);
            view.AddSearchAndFilterConfiguration(selector);

            return logFilterOptionControlPresenter;
        }

        /// <summary>
        /// Used to make sure that the access to this object is thread safe
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Stays null until the first read of Instance, and is only assigned inside the lock.
        /// </summary>
        private static NavigationManager _instance;

        /// <summary>
        /// Being protected stops outside code from calling new, though a derived class can still
        /// construct its own separate instances.
        /// </summary>
        protected NavigationManager()
        {
        }
    }
}

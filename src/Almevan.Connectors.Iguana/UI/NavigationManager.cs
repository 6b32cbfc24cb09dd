/*
 * Creates each channel settings view together with its presenter and gives the presenter back to
 * the caller. One shared instance holds these factory methods. Each channel method builds a new
 * presenter, builds a view around it, and places the view into the caller's tab section of a
 * ChannelControl. The caller then drives the view through the returned presenter. The translator
 * method instead shows its view in a new dialog that does not block the caller.
 */
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    public class NavigationManager
    {
        /// <summary>
        /// Every thread locks this same static object, so only one of them can create the instance.
        /// </summary>
        private static readonly object padlock = new object();
        private static NavigationManager _instance = null;

        /// <summary>
        /// The constructor is protected, so outside code must go through Instance while derived
        /// classes can still construct.
        /// </summary>
        protected NavigationManager() { }

        public static NavigationManager Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists.
                // The inner check stops a second instance when two threads both pass the outer
                // check.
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

        #region Presentation

        internal ChannelSummaryControlPresenter ShowChannelSummaryControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            // The view is built around the presenter. Nothing here gives the presenter data, so
            // the caller sets it up through the returned reference.
            var presenter = new ChannelSummaryControlPresenter();
            var view = new ChannelSummaryControl(presenter);

            // Where the view goes within the chosen section is decided by AddControlToTab.
            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal ChannelDatabaseControlPresenter ShowChannelDatabaseControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            var presenter = new ChannelDatabaseControlPresenter();
            var view = new ChannelDatabaseControl(presenter);

            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal ChannelFileControlPresenter ShowChannelFileControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            var presenter = new ChannelFileControlPresenter();
            var view = new ChannelFileControl(presenter);

            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal ChannelLLPListenerControlPresenter ShowChannelLLPListenerControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            var presenter = new ChannelLLPListenerControlPresenter();
            var view = new ChannelLLPListenerControl(presenter);

            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal ChannelChannelControlPresenter ShowChannelChannelControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            var presenter = new ChannelChannelControlPresenter();
            var view = new ChannelChannelControl(presenter);

            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal ChannelFilterControlPresenter ShowChannelFilterControl(ChannelControl parentControl,
            TabChannelSection section)
        {
            var presenter = new ChannelFilterControlPresenter();
            var view = new ChannelFilterControl(presenter);

            parentControl.AddControlToTab(view, section);

            return presenter;
        }

        internal TranslatorControlPresenter ShowTranslatorControl(System.Windows.Forms.Form parentForm, string title)
        {
            var presenter = new TranslatorControlPresenter();
            var view = new TranslatorControl(presenter);

            // The dialog has a fixed 800 by 600 size and the caller's title.
            var dialog = new GenericDialog
            {
                Size = new System.Drawing.Size(800, 600),
                Text = title
            };

            dialog.AddControl(view);
            // Show returns at once, unlike ShowDialog, so the presenter reaches the caller while
            // the dialog stays open.
            dialog.Show();

            return presenter;
        }
        #endregion
    }
}

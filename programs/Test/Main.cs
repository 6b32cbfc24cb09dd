/*
 * Main window of the test tool: a fill panel holds the scenario editor and a strip docked at the
 * bottom holds the server status control. After the form is first shown it registers with its
 * presenter. Both Show methods delegate to navigation managers and pass callbacks that put the
 * created control into the right panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Presentation;
using Almevan.Test.Shared;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Resources;

namespace Almevan.Test
{
    /// <summary>
    /// The main form of the Test tool: it hosts the scenario editor and, when the settings ask for it, the server status.
    /// </summary>
    public class Main : BaseForm, IMainView
    {
        #region Fields

        private readonly MainPresenter _presenter;
        private readonly Panel _panMain;
        private readonly Panel _panAlmevanServerStatus;

        #endregion

        #region Ctor

        public Main(MainPresenter presenter)
        {
            _presenter = presenter;

            Text = ResourceUtil.GetResource(Resource.ResourceManager, "ttlMain");
            Size = new Size(1024, 768);
            StartPosition = FormStartPosition.CenterScreen;
            // The fill panel is added before the bottom strip because WinForms docks the
            // later-added control first, so the strip takes its height and the fill panel gets the
            // rest.
            _panMain = new Panel { Dock = DockStyle.Fill };
            _panAlmevanServerStatus = new Panel { Dock = DockStyle.Bottom, AutoSize = true };
            Controls.Add(_panMain);
            Controls.Add(_panAlmevanServerStatus);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Registers the form with its presenter once it is shown (the licence check comes first).
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // base.OnShown runs first, so handlers of the Shown event are raised before the
            // presenter takes over the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region IMainView Members

        public ScenarioEditorControlPresenter ShowScenarioEditor()
        {
            // AddScenarioEditorControl is the callback through which the shared navigation manager
            // places each editor it creates.
            return Almevan.Test.Shared.NavigationManager.Instance.ShowScenarioEditorControl(AddScenarioEditorControl);
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
            // Passes true, where the de-identification program passes false, and adds the status
            // control to the bottom strip through the callback.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(true, control => _panAlmevanServerStatus.Controls.Add(control));
        }

        #endregion

        #region Internal Methods

        internal void AddScenarioEditorControl(ScenarioEditorControl newControl)
        {
            // Clearing first keeps just one editor in the fill panel each time a new one is handed
            // over.
            _panMain.Controls.Clear();
            newControl.Dock = DockStyle.Fill;
            _panMain.Controls.Add(newControl);
        }

        #endregion
    }
}

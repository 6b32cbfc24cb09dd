/*
 * Main window of the HL7 message player program. It takes its title from the shared display name,
 * registers with its presenter on the first Shown event, and offers ShowHL7MessagePlayerControl so
 * the presenter can fill the client area with a player control. That control is kept so that it
 * can cancel closing and be told when the window has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.MessagePlayer.Presentation;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Resource = Almevan.Shared.HL7.UI.Resources.Resource;

namespace Almevan.MessagePlayer
{
    /// <summary>
    /// Main window of the HL7 Message Player: it hosts the message player control.
    /// </summary>
    public class Main : BaseForm, IMainView
    {
        #region Member Variables

        private readonly MainPresenter _presenter;
        private GenericDialogControl _content;

        #endregion

        #region Constructors

        public Main(MainPresenter presenter)
        {
            _presenter = presenter;

            Text = Almevan.Shared.ApplicationContext.Instance.ApplicationDisplayName;
            Size = DefaultWindowSize;
            MinimumSize = new Size(800, 600);

            Shown += Main_Shown;
            FormClosing += Main_FormClosing;
            FormClosed += Main_FormClosed;
        }

        #endregion

        #region Events handlers

        private void Main_Shown(object sender, EventArgs e)
        {
            // Unsubscribing first means RegisterView runs only for the first Shown, after the
            // window is already visible.
            Shown -= Main_Shown;

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // _content is null until the player control has been shown, and in that case closing
            // is not checked.
            if (_content != null)
            {
                e.Cancel = !_content.Closing();
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_content != null)
            {
                _content.Closed();
            }
        }

        #endregion

        #region IMainView Members

        public HL7MessagePlayerControlPresenter ShowHL7MessagePlayerControl()
        {
            // The player presenter gets a new model of its own; the control built on it becomes
            // _content, which both closing handlers consult.
            var presenter = new HL7MessagePlayerControlPresenter(new HL7MessagePlayerModel());
            _content = new HL7MessagePlayerControl(presenter) { Dock = DockStyle.Fill };
            Controls.Add(_content);
            return presenter;
        }

        #endregion
    }
}

/*
 * Shows statistics in a label that fills the form, with a Close button along the bottom. The
 * button's click is raised again as Close_Clicked for the presenter, which can close the dialog
 * through CloseWebServiceStatistics. The presenter pushes a WebServiceStatisticsModel into
 * WebServiceStatisticsData, and each set rewrites the label text.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Dialog showing the statistics of the HL7 web service.
    /// </summary>
    public class WebServiceStatistics : BaseForm, IWebServiceStatisticsView
    {
        #region Members

        private readonly WebServiceStatisticsPresenter _presenter;
        private readonly Label _lblStatistics;
        private WebServiceStatisticsModel _webServiceStatisticsData;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Close_Clicked;

        #endregion

        #region Constructors

        public WebServiceStatistics(WebServiceStatisticsPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(360, 220);
            _lblStatistics = new Label { Dock = DockStyle.Fill };
            var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom };
            // The Fill label is added first, so it is docked last and takes the space above the
            // bottom button.
            Controls.Add(_lblStatistics);
            Controls.Add(btnClose);
            btnClose.Click += (sender, e) => Close_Clicked?.Invoke(this, EventArgs.Empty);

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public WebServiceStatisticsModel WebServiceStatisticsData
        {
            get { return _webServiceStatisticsData; }
            set
            {
                _webServiceStatisticsData = value;
                // Null empties the label. Otherwise argument 5 is the line break, giving five
                // lines; for example NbCalls 12 and NbMessageReceived 10 begin "Calls: 12", then
                // "Messages received: 10".
                _lblStatistics.Text = value == null ? string.Empty : string.Format(
                    "Calls: {0}{5}Messages received: {1}{5}Messages in error: {2}{5}Distinct identifiers: {3}{5}Started: {4}",
                    value.NbCalls, value.NbMessageReceived, value.NbMessageError, value.NbDistinctIds, value.StartTime, Environment.NewLine);
            }
        }

        #endregion

        #region Methods

        public void CloseWebServiceStatistics()
        {
            Close();
        }

        #endregion
    }
}

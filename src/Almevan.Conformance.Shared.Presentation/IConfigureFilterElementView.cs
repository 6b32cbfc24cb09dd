using System;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IConfigureFilterElementView : IBaseView
    {
        #region Events
        /// <summary>
        /// When Ok has been clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> Ok_Clicked;
        /// <summary>
        /// When Cancel has been clicked
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;
        #endregion

        #region Properties
        /// <summary>
        /// Contains the current options
        /// </summary>
        GapAnalysisOptions GapAnalysisOptions { get; set; }
        #endregion
    }

}

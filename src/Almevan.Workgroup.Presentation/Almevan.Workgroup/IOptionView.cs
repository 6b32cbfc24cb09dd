using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Workgroup
{
    /// <summary>
    /// Interface for managing the option view.
    /// </summary>
    public interface IOptionView : IBaseView
    {
        /// <summary>
        /// OK button has been clicked.
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// Cancel button has been clicked.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Reset tips button has been clicked.
        /// </summary>
        event EventHandler<EventArgs> ResetHiddenTips_Clicked;

        /// <summary>
        /// Configuration model
        /// </summary>
        ConfigModel Config { get; set; }

        /// <summary>
        /// Close the Option view.
        /// </summary>
        void CloseOption();
    }
}

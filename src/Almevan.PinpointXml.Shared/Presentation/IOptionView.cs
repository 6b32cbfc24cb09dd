using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.PinpointXml.Shared.Presentation
{
    /// <summary>
    /// View of the options of the XML search and filter.
    /// </summary>
    public interface IOptionView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;

        #region Getter/Setter Methods

        ConfigModel Config { get; set; }

        #endregion

        void CloseOption();
        ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration();
    }
}

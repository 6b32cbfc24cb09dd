using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract holding a DataAccessConnectionInformationModel. It raises an event with
    /// PropertyChangedEventArgs, which carry the changed property's name.
    /// </summary>
    public interface IDataAccessConnectionInformationControlView : IBaseView
    {
        DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }

        event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
    }
}

/*
 * View contract exposing an editable data access connection information model, with events for
 * changes to its properties and for a browse click.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public interface IDataAccessConnectionInformationControlView : IBaseView {

        event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        event EventHandler<EventArgs> Browse_Clicked;

        DataAccessConnectionInformationModel DataAccessConnectionInformation {
            get;
            set;
        }

    }
}

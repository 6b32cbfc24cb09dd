using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Interface for a view that displays SchematronDetails.
    /// </summary>
    public interface ISchematronDetailControlView : IBaseView
    {
        /// <summary>
        /// Called before the properties of the SchematronDetail are about to change.
        /// </summary>
        event EventHandler<PropertyChangingEventArgs> SchematronDetail_PropertyChanging;
        /// <summary>
        /// Called after the properties of the SchematronDetail are changed.
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> SchematronDetail_PropertyChanged;
        /// <summary>
        /// Gets/sets the SchematronDetail to display in the view.
        /// </summary>
        SchematronDetailModel SchematronDetail { get; set; }
        /// <summary>
        /// Gets/sets whether the view is readonly.
        /// </summary>
        bool IsReadOnly { get; set; }
    }
}

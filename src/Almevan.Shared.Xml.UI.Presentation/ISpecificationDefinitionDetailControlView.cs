using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Interface for a view that displays SpecificationDefinition (Profile or Version) information.
    /// </summary>
    public interface ISpecificationDefinitionDetailControlView : IBaseView
    {
        /// <summary>
        /// Called when an attribute is to be added to the SpecificationDefinition.
        /// </summary>
        event EventHandler<EventArgs> AddAttribute_Clicked;
        /// <summary>
        /// Called when an attribute is to be deleted from the SpecificationDefinition.
        /// </summary>
        event EventHandler<ObjectEventArgs> DeleteAttribute_Clicked;
        /// <summary>
        /// Called when all attributes are to be deleted from the SpecificationDefinition.
        /// </summary>
        event EventHandler<EventArgs> DeleteAttributes_Clicked;
        /// <summary>
        /// Called when ItemHierarchy is shown/hidden.
        /// </summary>
        event EventHandler<ObjectEventArgs> ViewType_Clicked;
        /// <summary>
        /// Called when ItemHierarchy is shown/hidden.
        /// </summary>
        event EventHandler<ObjectEventArgs> ViewHierarchy_Clicked;
        /// <summary>
        /// Called before the properties of the SpecificationDefinition are about to change.
        /// </summary>
        event EventHandler<PropertyChangingEventArgs> SpecificationDefinitionDetail_PropertyChanging;
        /// <summary>
        /// Called after the properties of the SpecificationDefinition are changed.
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> SpecificationDefinitionDetail_PropertyChanged;
        /// <summary>
        /// Called before the properties of the AttributeEntries of the SpecificationDefinition are about to change.
        /// </summary>
        event EventHandler<PropertyChangingEventArgs> AttributeEntries_PropertyChanging;
        /// <summary>
        /// Called after the properties of the AttributeEntries of the SpecificationDefinition are changed.
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> AttributeEntries_PropertyChanged;
        /// <summary>
        /// Gets/sets the SpecificationDefinition to display in the view.
        /// </summary>
        SpecificationDefinitionDetailModel SpecificationDefinitionDetail { get; set; }
        /// <summary>
        /// Gets/sets the AttributeEntries associated with the SpecificationDefinition to display in the view.
        /// </summary>
        AttributeEntriesModel AttributeEntries { get; set; }
        /// <summary>
        /// Gets/sets whether the view is readonly.
        /// </summary>
        bool IsReadOnly { get; set; }
        /// <summary>
        /// Makes visible and returns the ItemHierarchy associated with the SpecificationDefinition.
        /// </summary>
        /// <returns>The ItemHierarchyControlPresenter associated with the ItemHierarchyControlView.</returns>
        ItemHierarchyControlPresenter ShowItemHierarchy();
    }
}

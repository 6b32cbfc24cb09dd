/*
 * Declares the message editor view. It raises file commands (new, open, save, save as, recent
 * files), profile browsing, view-type and attribute events, and paired changing and changed events
 * on the message element. It holds the specification, its name, the message element and the
 * variables, and opens message list, validation and profile editor controls, returning their
 * presenters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IMessageEditorControlView : IBaseView {
        event EventHandler<CancelEventArgs> ParentForm_Closing;

        event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;

        event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> Open_Clicked;
        event EventHandler<EventArgs> Save_Clicked;
        event EventHandler<EventArgs> SaveAs_Clicked;

        event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        event EventHandler<EventArgs> BrowseProfile_Clicked;

        event EventHandler<ObjectEventArgs> ViewType_Clicked;
        event EventHandler<EventArgs> AddAttribute_Clicked;
        event EventHandler<ObjectEventArgs> DeleteAttribute_Clicked;
        event EventHandler<EventArgs> DeleteAttributes_Clicked;

        /// <summary>
        /// Following the standard ComponentModel pair, changing is raised before a property of the
        /// message element changes and changed is raised after it.
        /// </summary>
        event EventHandler<PropertyChangingEventArgs> MessageElement_PropertyChanging;
        event EventHandler<PropertyChangedEventArgs> MessageElement_PropertyChanged;


        #region Getter/Setter Methods
        SpecificationDefinitionXml SpecificationDefinition { get; set; }

        String SpecificationName { get; set; }

        MessageElementModel MessageElement { get; set; }

        Boolean FileManagementAvailable { get; }

        List<String> Variables { get; set; }
        #endregion

        MessageListControlPresenter ShowMessageList();
        MessageValidationControlPresenter ShowMessageValidation();
        ProfileEditorControlPresenter ShowProfileEditor();
    }
}

/*
 * Defines the contract between the diagram canvas view and its presenter. Events carry the user's
 * actions on items and dataflows: property edits, double-clicks, moves, inserts, creating,
 * starting and joining dataflows, hovering over segments and segment items, breadcrumb navigation
 * and opening the table view. Members go the other way, so the presenter can set the diagram, add,
 * remove, rename or move items, add, refresh or remove dataflows, and save or cancel the dataflow
 * being drawn. Each Show method takes a model and returns a presenter typed for the view it opens,
 * which covers export, segment information and editing, and the table view. Selection and
 * edition-mode state can only be read from the view, and the selected dataflow is changed through
 * SetSelectedDataflow.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IDiagramControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        /// <summary>
        /// The Changing and Changed pair uses the standard System.ComponentModel argument types, so
        /// a handler can see a property both before and after it changes.
        /// </summary>
        event EventHandler<PropertyChangingEventArgs> DiagramItem_PropertyChanging;

        event EventHandler<PropertyChangedEventArgs> DiagramItem_PropertyChanged;

        event EventHandler<ObjectEventArgs> Diagram_Item_Added;

        event EventHandler<ObjectEventArgs> DiagramItem_DoubleClick;

        event EventHandler<ObjectEventArgs> Move_DiagramItems;

        event EventHandler<InsertItemInDataflowEventArgs> Insert_DiagramItem;

        /// <summary>
        /// BeforeClick and Clicked take the same AddDataflowEventArgs, so both steps of adding a
        /// dataflow get the same kind of data.
        /// </summary>
        event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_BeforeClick;

        event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_Clicked;

        event EventHandler<CreateDataflowEventArgs> Diagram_CreateDataflow_Clicked;

        event EventHandler<ObjectEventArgs> Diagram_NewDataflow_Clicked;
        
        event EventHandler<ObjectEventArgs> Diagram_JoinDataflow_Clicked;

        event EventHandler<EventArgs> Drawings_Dataflow_MouseEnter;

        event EventHandler<EventArgs> Drawings_Dataflow_MouseLeave;

        event EventHandler<ObjectEventArgs> DataflowSegment_MouseHover;

        event EventHandler<EventArgs> DataflowSegment_MouseLeave;

        event EventHandler<ObjectEventArgs> DataflowSegmentItem_MouseHover;

        event EventHandler<EventArgs> DataflowSegmentItem_MouseLeave;

        event EventHandler<DiagramActionsNeededEventArgs> Actions_Needed;

        event EventHandler<ObjectEventArgs> NavigationBar_Breadcrumb_Clicked;

        event EventHandler<System.EventArgs> OpenTableView_Clicked;
                
        #endregion

        DiagramModel Diagram { get; set; }

        /// <summary>
        /// Read-only here; SetSelectedDataflow is the only member that changes it.
        /// </summary>
        DataflowModel SelectedDataflow { get; }

        List<DiagramItemModel> SelectedDiagramItemsModels { get; }

        bool DataflowEditionMode { get; }

        ExportInterfaceSelectorPresenter ShowExportDataflowSelector(ExportInterfaceSelectorModel data);

        DataflowSegmentInformationPresenter ShowDataflowSegmentInformation(DataflowSegmentInformationModel data);

        EditDataflowSegmentPresenter ShowEditDataflowSegment(DataflowSegmentInformationModel data);

        DataflowSegmentItemInformationPresenter ShowDataflowSegmentItemInformation(DataflowSegmentItemInformationModel data);

        EditDataflowSegmentItemPresenter ShowEditDataflowSegmentItem(DataflowSegmentItemInformationModel data);

        void Reset();

        /// <summary>
        /// The fromAddDevice flag tells the view whether the item comes from an add-device action.
        /// </summary>
        void AddDiagramItem(DiagramItemModel diagramItem, bool fromAddDevice);

        void AddDataflow(DataflowModel dataflow);

        void RemoveDiagramItem(DiagramItemModel diagramItem);

        void RemoveDataflow(DataflowModel dataflow);

        void RefreshDataflow(DataflowModel dataflow);

        void StartNewDataflow(DiagramItemModel diagramItem, DataflowModel dataflow);

        void BrowseInGroup(DiagramItemModel diagram);

        void SaveDataflow();

        void CancelDataflow();

        void RenameDiagramItem(DiagramItemModel diagramItem);

        void SetSelectedDataflow(DataflowModel dataflow);

        /// <summary>
        /// Both overloads return a free rectangle. This one needs only a size, while the other one
        /// places a given item in a group and takes a flag for paste actions.
        /// </summary>
        Rectangle GetAvailableSpace(Size neededSize);

        Rectangle GetAvailableSpace(DiagramItemModel itemModel, DiagramItemModel groupModel, bool pasteAction);

        /// <summary>
        /// fromCut marks a move that comes from a cut-and-paste rather than a drag.
        /// </summary>
        void MoveDiagramItemInGroup(DiagramItemModel itemModel, Point location, DiagramItemModel groupModel, bool fromCut);

        void ManageCanCreateDataflow(bool canCreateDataflow);

        TableViewControlPresenter ShowTableView(TableViewModel tableView);
       
        Image GetImage();
    }
}

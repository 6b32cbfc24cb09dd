/*
 * Contract for the library editor, which edits a segment library and a data type library in
 * separate tabs. Each library has its own context actions, tree events and write-only enable
 * flags, and the presenter turns each action on or off through its flag while reading the selected
 * node back from the view. The view also hosts detail, children and table-detail panels at a given
 * position, search results for each library, and several child editors, each returned as its
 * presenter.
 */
using System;
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ILibraryEditorView : IBaseView
	{
		/// <summary>
		/// ImportElement_Clicked carries ImportElementEventArgs; every other action click carries
		/// plain EventArgs.
		/// </summary>
		event EventHandler<ImportElementEventArgs> ImportElement_Clicked;
		/// <summary>
		/// AddSegment has no data type counterpart: data types offer only field, component and
		/// subcomponent additions.
		/// </summary>
		event EventHandler<EventArgs> Segment_AddSegment_Clicked;
		event EventHandler<EventArgs> Segment_AddField_Clicked;
		event EventHandler<EventArgs> Segment_AddComponent_Clicked;
		event EventHandler<EventArgs> Segment_AddSubComponent_Clicked;
		event EventHandler<EventArgs> Segment_Copy_Clicked;
		event EventHandler<EventArgs> Segment_Paste_Clicked;
		event EventHandler<EventArgs> Segment_Rename_Clicked;
		event EventHandler<EventArgs> Segment_Delete_Clicked;

		event EventHandler<EventArgs> DataType_AddField_Clicked;
		event EventHandler<EventArgs> DataType_AddComponent_Clicked;
		event EventHandler<EventArgs> DataType_AddSubComponent_Clicked;
		event EventHandler<EventArgs> DataType_Copy_Clicked;
		event EventHandler<EventArgs> DataType_Paste_Clicked;
		event EventHandler<EventArgs> DataType_Rename_Clicked;
		event EventHandler<EventArgs> DataType_Delete_Clicked;

		/// <summary>
		/// Tree events pass the WinForms argument types through unchanged. A handler can set Cancel
		/// on TreeViewCancelEventArgs to stop an expansion, or set CancelEdit on
		/// NodeLabelEditEventArgs to reject a rename.
		/// </summary>
		event EventHandler<TreeViewCancelEventArgs> Segment_BeforeExpand;
		event EventHandler<TreeViewCancelEventArgs> DataType_BefroreExpand;
		event EventHandler<TreeNodeMouseClickEventArgs> Segment_NodeMouseClicked;
		event EventHandler<TreeNodeMouseClickEventArgs> DataType_NodeMouseClicked;
		event EventHandler<NodeLabelEditEventArgs> Segment_AfterLabelEdit;
		event EventHandler<NodeLabelEditEventArgs> DataType_AfterLabelEdit;

		event EventHandler<EventArgs> TabLibrary_SelectedIndexChanged;
		event EventHandler<EventArgs> OpenTableEditor_Clicked;
		event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;
		event EventHandler<EventArgs> Find_Clicked;
		event EventHandler<EventArgs> Replace_Clicked;
		event EventHandler<EventArgs> Ok_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> Quit_Clicked;
		event EventHandler<EventArgs> Form_Closed;
		event EventHandler<EventArgs> SearchSegments_Closed;
		/// <summary>
		/// Search clicks carry the search string in SearchStringEventArgs, while the matching
		/// Closed events carry nothing.
		/// </summary>
		event EventHandler<SearchStringEventArgs> SearchSegments_Clicked;
		event EventHandler<EventArgs> SearchDataTypes_Closed;
		event EventHandler<SearchStringEventArgs> SearchDataTypes_Clicked;

		/// <summary>
		/// Enable flags are write-only, so the view never reports them back; any check of whether
		/// an action is allowed has to rely on state the caller keeps.
		/// </summary>
		bool ImportElementEnabled { set; }
		bool Segment_AddSegmentEnabled { set; }
		bool Segment_AddFieldEnabled { set; }
		bool Segment_AddComponentEnabled { set; }
		bool Segment_AddSubComponentEnabled { set; }
		bool Segment_DataTableEnabled { set; }
		bool Segment_OpenCustomTemplateEditorEnabled { set; }
		bool Segment_FindEnabled { set; }
		bool Segment_ReplaceEnabled { set; }
		bool Segment_CopyEnabled { set; }
		bool Segment_PasteEnabled { set; }
		bool Segment_RenameEnabled { set; }
		bool Segment_DeleteEnabled { set; }
		/// <summary>
		/// The data type flags match the segment flags one for one, except that only segments have
		/// AddSegment.
		/// </summary>
		bool DataType_AddFieldEnabled { set; }
		bool DataType_AddComponentEnabled { set; }
		bool DataType_AddSubComponentEnabled { set; }
		bool DataType_DataTableEnabled { set; }
		bool DataType_OpenCustomTemplateEditorEnabled { set; }
		bool DataType_FindEnabled { set; }
		bool DataType_ReplaceEnabled { set; }
		bool DataType_CopyEnabled { set; }
		bool DataType_PasteEnabled { set; }
		bool DataType_RenameEnabled { set; }
		bool DataType_DeleteEnabled { set; }

		/// <summary>
		/// LibraryEditorData can be replaced, but both tree models are get-only: callers can reach
		/// them but cannot swap them out.
		/// </summary>
		LibraryEditorModel LibraryEditorData { get; set; }
		SegmentLibraryTreeModel SegmentLibraryTree { get; }
		DataTypeLibraryTreeModel DataTypeLibraryTree { get; }
		/// <summary>
		/// Selected nodes and tabs are both readable and writable, so the presenter can follow the
		/// selection and also move it.
		/// </summary>
		TreeNode SelectedSegmentNode { get; set; }
		TreeNode SelectedDataTypeNode { get; set; }
		TabLibrary SelectedTabLibrary { get; set; }
		TabDetail SelectedTabDetail { get; set; }
		bool ShowSearchSegmentsResults { set; }
		bool ShowSearchDataTypesResults { set; }

		void SuspendDisplay();
		void ResumeDisplay();
		void CloseLibraryEditor();
		SpecificationFilterSelectorPresenter ShowSpecificationFilterSelector();
		LibraryElementSelectorPresenter ShowLibraryElementSelector(LibraryElementSelectorModel data);
		CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data);
		FindAndReplacePresenter ShowFindAndReplace(FindAndReplaceModel data);
		void UpdateSpecificationNameHeader(string name, bool isReadOnly);
		void HideConfigurationTabDetail();
		void ShowConfigurationTabDetail();
		void HideElementDetailControl();
		void HideElementChildrenControl();
		void HideElementTableDetailControl();
		/// <summary>
		/// position places the panel; the matching Hide methods take no position.
		/// </summary>
		ElementDetailControlPresenter ShowElementDetailControl(int position);
		ElementChildrenControlPresenter ShowElementChildrenControl(int position);
		ElementTableDetailControlPresenter ShowElementTableDetailControl(int position);
		TableEditorPresenter ShowTableEditor();
		void InitializeResources();

		SearchResultsControlPresenter ShowSearchSegments();
		SearchResultsControlPresenter ShowSearchDataTypes();

		/// <summary>
		/// These take any WinForms Control, unlike the Show methods, which return presenters.
		/// </summary>
		void SearchSegmentsControl(Control control);
		void SearchDataTypesControl(Control control);

		void ResetSearchSegmentState();
		void ResetSearchDataTypeState();
		ImportFieldsControlPresenter ShowImportFields();
	}
}

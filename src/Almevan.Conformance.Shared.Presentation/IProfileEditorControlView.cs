/*
 * Contract for the profile editor, combining the editor, document selection, base and generic
 * dialog view interfaces. It raises file commands, action requests, drag-and-drop events and
 * specification tree events. The specification definition tree is read-only, while recent files
 * and New, Save and Save As enablement are write-only. Detail, children, custom detail and
 * table-detail panels are shown at an int position and hidden without one, and other editors and
 * selectors open through Show methods that return their presenters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IProfileEditorControlView : IBaseEditorControlView, IBaseDocumentSelectionControlView, IBaseView, IGenericDialogControlView
	{
		event EventHandler<EventArgs> New_Clicked;
		event EventHandler<EventArgs> Open_Clicked;
		event EventHandler<EventArgs> Save_Clicked;
		event EventHandler<EventArgs> SaveAs_Clicked;
		/// <summary>
		/// Has a counterpart in the write-only RecentFiles setter, since the view cannot read the
		/// list itself.
		/// </summary>
		event EventHandler<EventArgs> RecentFiles_Needed;
		event EventHandler<ObjectEventArgs> RecentFile_Clicked;
		event EventHandler<ActionsNeededEventArgs> Actions_Needed;
		/// <summary>
		/// Item_Drag and Drag_Over carry DataObjectEventArgs, while Drag_Drop passes the WinForms
		/// DragEventArgs, whose Data holds the dropped payload.
		/// </summary>
		event EventHandler<DataObjectEventArgs> Item_Drag;
		event EventHandler<DataObjectEventArgs> Drag_Over;
		event EventHandler<DragEventArgs> Drag_Drop;
		event EventHandler<TreeViewCancelEventArgs> Specification_BeforeExpand;
		event EventHandler<TreeNodeMouseClickEventArgs> Specification_NodeMouseClick;
		event EventHandler<NodeLabelEditEventArgs> Specification_AfterLabelEdit;
		/// <summary>
		/// Raised through DrawTreeNodeEventArgs; a handler can set DrawDefault to fall back to the
		/// standard node drawing.
		/// </summary>
		event EventHandler<DrawTreeNodeEventArgs> Specification_DrawNode;

		SpecificationDefinitionTreeModel SpecificationDefinitionTree { get; }
		List<String> RecentFiles { set; }
		bool NewEnabled { set; }
		bool SaveEnabled { set; }
		bool SaveAsEnabled { set; }

		ElementChildrenControlPresenter ShowElementChildrenControl(int position);
		CustomDetailControlPresenter ShowCustomDetailControl(int position);
		ElementTableDetailControlPresenter ShowElementTableDetailControl(int position);
		LibraryEditorPresenter ShowLibraryEditor();
		TableEditorPresenter ShowTableEditor();
		LibraryElementSelectorPresenter ShowLibraryElementSelector(LibraryElementSelectorModel data);
		FindAndReplacePresenter ShowFindAndReplace(FindAndReplaceModel data);
		ElementDetailControlPresenter ShowElementDetailControl(int position);
		MessageFlowsPresenter ShowMessageFlows();
		ImportTablesFromFileSelectorControlPresenter ShowImportTablesFromFileSelector();
		void SuspendDisplay();
		void ResumeDisplay();
		void HideElementChildrenControl();
		void HideCustomDetailControl();
		void HideElementTableDetailControl();
		void BringToFront();
		void ShowConfigurationTab();
		void HideElementDetailControl();
		void HideConfigurationTab();

	}
}

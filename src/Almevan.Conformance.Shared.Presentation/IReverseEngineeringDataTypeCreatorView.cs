/*
 * Contract for the reverse engineering data type creator dialog. The user edits a generated
 * preview tree through node click, label edit, add new, add from specification, change, rename and
 * delete events, and picks from existing data types given as FieldDefinition objects. The
 * presenter sets which preview actions are enabled, and can open a library element selector or
 * expand the creation tree.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;


namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringDataTypeCreatorView : IBaseView
	{
		event EventHandler<EventArgs> Ok_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> ExistingDataType_SelectionChanged;
		event EventHandler<TreeNodeMouseClickEventArgs> GeneratedPreview_NodeMouseClick;
		event EventHandler<NodeLabelEditEventArgs> GeneratedPreview_AfterLabelEdit;
		event EventHandler<EventArgs> GeneratedPreview_AddNew;
		event EventHandler<EventArgs> GeneratedPreview_AddFromSpecification;
		event EventHandler<EventArgs> GeneratedPreview_Change;
		event EventHandler<EventArgs> GeneratedPreview_Rename;
		event EventHandler<EventArgs> GeneratedPreview_Delete;

		ReverseEngineeringDataTypeCreatorModel ReverseEngineeringDataTypeCreation { get; set; }
		/// <summary>
		/// Rename has an event but no enable flag here, unlike add new, add from specification,
		/// change and delete.
		/// </summary>
		bool GeneratedPreview_AddNewEnabled { set; }
		bool GeneratedPreview_AddFromSpecificationEnabled { set; }
		bool GeneratedPreview_ChangeEnabled { set; }
		bool GeneratedPreview_DeleteEnabled { set; }

		DataTypeCreationTreeModel DataTypeCreationTree { get; set; }
		TreeNode SelectedDataTypeCreationNode { get; set; }
		/// <summary>
		/// Both the list and the selected entry are read-write, and the selection is a
		/// FieldDefinition object rather than an index.
		/// </summary>
		List<FieldDefinition> ExistingDataTypes { get; set; }
		FieldDefinition SelectedExistingDataType { get; set; }

		void CloseReverseEngineeringDataTypeCreator();
		LibraryElementSelectorPresenter ShowLibraryElementSelector(LibraryElementSelectorModel data);
		void ExpendDataTypeCreationTree();
	}
}

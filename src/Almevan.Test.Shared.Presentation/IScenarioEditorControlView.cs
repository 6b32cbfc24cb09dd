/*
 * Declares the view of a scenario editor. Besides the base view, it also carries the generic
 * dialog view contract. Its events forward menu commands, tree-view drawing, mouse, label-edit and
 * drag-drop activity, tab changes, recent-file requests and environment selection to the
 * subscriber. Its properties expose the suite tree model, the selected tree node, the command
 * enable flags, the selected tab and the environment list. Its methods refresh and expand the
 * tree, open dialogs, and show or hide the detail control that belongs to each tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
	public interface IScenarioEditorControlView : Almevan.Shared.UI.Presentation.IBaseView, Almevan.Shared.UI.Presentation.IGenericDialogControlView
	{
		#region Events
		event EventHandler<System.EventArgs> Menu_Activated;
		/// <summary>
		/// This event carries RecentFilesNeededEventArgs, which the handler receives whenever the
		/// view raises it.
		/// </summary>
		event EventHandler<RecentFilesNeededEventArgs> RecentScenarioSuite_Needed;

		event EventHandler<System.EventArgs> Open_Clicked;
		event EventHandler<System.EventArgs> Save_Clicked;
		event EventHandler<System.EventArgs> SaveAs_Clicked;
		event EventHandler<System.EventArgs> SaveReport_Clicked;
		event EventHandler<System.EventArgs> OpenOptions_Clicked;
		event EventHandler<System.EventArgs> OpenConformance_Clicked;
		event EventHandler<System.EventArgs> OpenHL7MessageMaker_Clicked;
		event EventHandler<System.EventArgs> OpenOnlineHelp_Clicked;
		event EventHandler<System.EventArgs> OpenSendFeedback_Clicked;
		event EventHandler<System.EventArgs> CheckForUpdate_Clicked;
		event EventHandler<System.EventArgs> OpenAboutBox_Clicked;
		event EventHandler<System.EventArgs> NewScenarioSuite_Clicked;

		/// <summary>
		/// The Windows Forms draw arguments are passed through unchanged, so a handler can return
		/// them to DrawNode together with a status.
		/// </summary>
		event EventHandler<System.Windows.Forms.DrawTreeNodeEventArgs> SuiteSource_DrawNode;
		event EventHandler<MouseEventArgs> SuiteSource_MouseDown;
		event EventHandler<System.Windows.Forms.NodeLabelEditEventArgs> SuiteSource_AfterLabelEdit;
		event EventHandler<ScenarioSuiteNodeDragEventArgs> SuiteSource_DragDrop;
		event EventHandler<EventArgs> TabDetail_SelectedIndexChanged;
		/// <summary>
		/// The ObjectEventArgs carries a value that identifies the recent file that was clicked.
		/// </summary>
		event EventHandler<Almevan.Shared.ObjectEventArgs> OpenRecentFile_Clicked;
		event EventHandler<ScenarioSuiteActionsNeededEventArgs> Actions_Needed;
		event EventHandler<EventArgs> EditVariable_Clicked;
        event EventHandler<EventArgs> EditEnvironments_Clicked;
		event EventHandler<Almevan.Shared.ObjectEventArgs> ActiveEnvironment_ValueChanged;
		#endregion

		#region Properties

		TreeViewModel ScenarioSuiteTree { get; set; }
		/// <summary>
		/// This property exposes the Windows Forms TreeNode itself, not an entry of the
		/// ScenarioSuiteTree model, so callers work with the control's node.
		/// </summary>
		System.Windows.Forms.TreeNode SelectedSuiteSourceNode { get; set; }

		/// <summary>
		/// ConformanceEnabled is set-only, while the Save, SaveAs and Report flags can also be read
		/// back.
		/// </summary>
		bool ConformanceEnabled { set; }

		bool SaveEnabled { get; set; }
		bool SaveAsEnabled { get; set; }
		bool ReportEnabled { get; set; }

		ScenarioEditorTabPage SelectedTabDetail { get; set; }

		List<Almevan.Shared.Entity.DevelopmentEnvironment> Environments { get; set; }

        #endregion

        #region Methods
        void CloseTest();
        void ExpandSuite();
        void FocusSuite();
        void ExpandAllSuiteSourceNodes();
        void RefreshSuiteSource();

        OptionPresenter ShowOptions();

        GeneratorsDetailPresenter ShowVariablesDetail(GeneratorsDetailModel data);

        Almevan.Shared.UI.Presentation.EnvironmentEditorControlPresenter ShowEnvironmentEditorControl();

        Almevan.Shared.UI.Presentation.DestinationSelectorPresenter ShowDestinationSelectorControl();

		Almevan.Shared.HL7.UI.Presentation.HL7MessageMakerPresenter ShowMessageMakerDialog(Almevan.Shared.HL7.UI.Presentation.HL7MessageMakerModel data);

        void UpdateScenarioSuiteChangeStatus();

        #region Detail Control
        /// <summary>
        /// Six detail controls can be shown, but only five have a matching Hide method;
        /// ShowTaskTypeControl has no Hide counterpart in this interface.
        /// </summary>
        DocumentationDetailControlPresenter ShowDocumentationDetailControl();
        ConfigurationDetailControlPresenter ShowConfigurationDetailControl();
        FakeExecutionDetailControlPresenter ShowFakeExecutionDetailControl();
        ValidationDetailControlPresenter ShowValidationDetailControl();
        ExecutionDetailControlPresenter ShowExecutionDetailControl();
        TaskTypeControlPresenter ShowTaskTypeControl();

        void HideDocumentationDetailControl();
        void HideConfigurationDetailControl();
        void HideFakeExecutionDetailControl();
        void HideValidationDetailControl();
        void HideExecutionDetailControl();


		#endregion

        #endregion

        #region Methods

        /// <summary>
        /// This method takes the Windows Forms draw arguments together with a RunningStatus and
        /// tooltip text, so the subscriber chooses the status and the view does the painting.
        /// </summary>
        void DrawNode(System.Windows.Forms.DrawTreeNodeEventArgs e, RunningStatus runningStatus, string toolTipText);

        /// <summary>
        /// The ManualTaskExecution object passed in is the one the checklist dialog is shown for.
        /// </summary>
        void ShowCheckListValidationDialog(Almevan.Test.BusinessObject.ManualTaskExecution manualTaskExecution);

        #endregion
    }
}

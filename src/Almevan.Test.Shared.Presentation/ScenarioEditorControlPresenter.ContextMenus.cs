/*
 * Fills the context menu of a scenario-editor tree node and routes the node's data to the detail
 * panel of the selected tab. Each of the four Manage*ActionsNeeded methods handles one kind of
 * selection: suite, scenario, action or task. Each fills e.Actions with MenuEntry objects that
 * pair a resource-lookup label with a handler and a Value, usually the selected TreeNode. While
 * IsRunning is true, every one of them offers a single Stop entry and returns. The clipboard
 * object and the selected definition's execution and fake flags decide which entries appear or are
 * enabled. The remaining methods open the HL7 message maker as a wizard and detach the event
 * handlers of the detail presenters held in fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Report.ScenarioSuite;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
   public partial class ScenarioEditorControlPresenter : PresenterBase
   {
      /// <summary>
      /// Opens the HL7 message maker as a wizard whose header wording depends on the destination,
      /// then listens for its OK event.
      /// </summary>
      private void ShowMessageMaker(DestinationType destination)
      {
         // The destination is kept in a field before the dialog opens, so the presenter holds it
         // after this method returns.
         _newScenarioMessagesCurrentDestination = destination;

         string containsMessageTypeText;

         // Picks the resource that finishes the header sentence. The destination decides whether
         // the text speaks of sending, receiving or both.
         switch (destination)
         {
            case DestinationType.HL7SendNode:
               containsMessageTypeText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorHeaderTextSend");
               break;

            case DestinationType.HL7ReceiveNode:
               containsMessageTypeText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorHeaderTextReceive");
               break;

            // Any destination other than HL7SendNode or HL7ReceiveNode, including values added to
            // the enum later, falls back to the send-and-receive wording.
            default:
               containsMessageTypeText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorHeaderTextSendAndReceive");
               break;
         }

         var windowText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorWindowText");

         // The header is the base header resource with the destination suffix appended directly.
         // No separator is inserted, so any spacing must already be in the resource strings.
         var headerText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorHeaderText")
 + containsMessageTypeText;

         var okButtonText = ResourceUtil.GetResource(_resourceManager, "lblDestinationSelectorOKButton");

         // UseAsWizard together with the custom window, header and OK texts turns the general
         // message maker into a selection step for a new scenario.
         var hl7MessageMakerModel = new HL7MessageMakerModel
         {
            UseAsWizard = true,
            WindowText = windowText,
            HeaderText = headerText,
            OKButtonText = okButtonText
         };

         // The dialog returns its presenter, and this class keeps it in a field, so the OK
         // subscription below targets that instance.
         _HL7MessageMakerPresenter = _view.ShowMessageMakerDialog(hl7MessageMakerModel);
         // The handler is attached to the presenter returned for this call. Each call to
         // ShowMessageMaker subscribes on whatever presenter the view hands back.
         _HL7MessageMakerPresenter.OK_Clicked += HL7MessageMakerPresenter_OK_Clicked;
      }

      /// <summary>
      /// Maps a tree node to its element type through the object stored in its Tag. A missing node
      /// gives null rather than an exception.
      /// </summary>
      private static TestElementType? GetElementType(TreeNode node)
      {
         // With no node selected there is no Tag to read, so the nullable result signals that no
         // type applies.
         if (node == null)
         {
            return null;
         }

         // The type comes from the Tag object, not from the node's text or position, so a node
         // whose Tag was never set is classified by whatever TestElementTypeUtil does with null.
         return TestElementTypeUtil.GetTestElementTypeFromObject(node.Tag);
      }

      /// <summary>
      /// Builds the context menu for a scenario suite node. It offers New Scenario (blank or from a
      /// message flow), Paste, Rename, an optional Clear execution entry, a fake-execution toggle
      /// and Run. It adds no Cut, Copy or Delete entries.
      /// </summary>
      private void ManageScenarioSuiteActionsNeeded(ScenarioSuiteActionsNeededEventArgs e)
      {
         // While a run is in progress, the Stop entry is the only one offered, so nothing can be
         // edited or started during execution.
         if (this.IsRunning)
         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_StopExecution");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 1,
               EventHandler = StopExecution
            });

            // Returning here keeps every editing entry below out of the menu while running.
            return;
         }

         {
            // Each braced block scopes its own actionName local, which lets the same variable name
            // be reused for every entry in the method.
            var scenarioActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewScenario");
            // The New Scenario parent has no EventHandler or Value. It only groups the two child
            // entries, and each child carries the selected node itself.
            var scenarioMenuEntry = new MenuEntry
            {
               DisplayName = scenarioActionName,
               GroupID = 1,
            };

            e.Actions.Add(scenarioMenuEntry);

            var scenarioBlankActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewScenarioBlank");
            scenarioMenuEntry.MenuEntries.Add(new MenuEntry
            {
               DisplayName = scenarioBlankActionName,
               Value = e.SelectedNode,
               EventHandler = NewScenarioBlank
            });

            var scenarioFromMessageActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewScenarioFromMessageFlow");
            scenarioMenuEntry.MenuEntries.Add(new MenuEntry
            {
               DisplayName = scenarioFromMessageActionName,
               Value = e.SelectedNode,
               EventHandler = NewScenarioFromMessageFlow
            });
         }

         // The clipboard is read once per menu build. Its content type decides whether Paste is
         // enabled, and the object travels to the handler inside PasteArgs.
         object clipboardTestObject = GetObjectFromClipboard();

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Paste");

            // At suite level, Paste is enabled only for a ScenarioDefinition. The entry is still
            // added but disabled for any other clipboard object, including null.
            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               Enabled = clipboardTestObject is ScenarioDefinition,
               ShortcutKeys = Keys.Control | Keys.V,
               Value = new PasteArgs(e.SelectedNode, clipboardTestObject),
               EventHandler = Paste
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Rename");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 3,
               ShortcutKeys = Keys.F2,
               Value = e.SelectedNode,
               EventHandler = Rename
            });
         }

         // Clear execution information appears only when the suite holds execution results. A null
         // node or a non-suite Tag skips it.
         if (e.SelectedNode != null && e.SelectedNode.Tag is ScenarioSuiteDefinition)
         {
            var scenarioSuiteDefinition = (ScenarioSuiteDefinition) e.SelectedNode.Tag;
            if (scenarioSuiteDefinition.ContainsScenarioSuiteExecution)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ClearExecutionInformation");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = e.SelectedNode,
                  EventHandler = ClearExecutionInformation
               });
            }
         }

         // Null-conditional access covers both a null node and a Tag of another type. The
         // fake-execution toggle is then omitted.
         var scenarioSuiteDefinitionSelected = e.SelectedNode?.Tag as ScenarioSuiteDefinition;
         if (scenarioSuiteDefinitionSelected != null)
         {
            // One faking task anywhere in the suite is enough to offer Turn off. For example, with
            // three tasks of which one fakes, Any is true and Off is shown. With none faking, On
            // is shown. The toggle's Value is the suite definition itself, not the tree node.
            if (scenarioSuiteDefinitionSelected.GetAllTasks().Any(x => x.ShouldFakeTaskExecution))
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOff");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = scenarioSuiteDefinitionSelected,
                  EventHandler = TurnFakeExecutionOff
               });
            }
            else
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOn");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = scenarioSuiteDefinitionSelected,
                  EventHandler = TurnFakeExecutionOn
               });
            }
         }

         {
            // Run is always added when not running, even with no node selected, in which case its
            // Value is null.
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Run");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 5,
               Value = e.SelectedNode,
               EventHandler = Run
            });
         }
      }

      /// <summary>
      /// Builds the context menu for a scenario node. It offers New action, Cut, Copy, Paste,
      /// Delete, Rename, an optional Clear execution entry, a fake-execution toggle and Run.
      /// </summary>
      private void ManageScenarioActionsNeeded(ScenarioSuiteActionsNeededEventArgs e)
      {
         // As for suites, a running execution reduces the menu to the Stop entry alone.
         if (this.IsRunning)
         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_StopExecution");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 1,
               EventHandler = StopExecution
            });

            return;
         }

         {
            // New action receives the selected scenario node as its Value, so the handler knows
            // which scenario to add to.
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewAction");
            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 1,
               Value = e.SelectedNode,
               EventHandler = NewAction
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Cut");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               ShortcutKeys = Keys.Control | Keys.X,
               Value = e.SelectedNode,
               EventHandler = Cut
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Copy");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               ShortcutKeys = Keys.Control | Keys.C,
               Value = e.SelectedNode,
               EventHandler = Copy
            });
         }

         // The clipboard is read fresh for each menu, so Paste reflects the latest Cut or Copy.
         var clipboardTestObject = GetObjectFromClipboard();

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Paste");

            // On a scenario, Paste accepts either a ScenarioDefinition or an ActionDefinition. Any
            // other clipboard object leaves the entry visible but disabled.
            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               Enabled = clipboardTestObject is ScenarioDefinition || clipboardTestObject is ActionDefinition,
               ShortcutKeys = Keys.Control | Keys.V,
               Value = new PasteArgs(e.SelectedNode, clipboardTestObject),
               EventHandler = Paste
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Delete");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 3,
               ShortcutKeys = Keys.Delete,
               Value = e.SelectedNode,
               EventHandler = Delete
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Rename");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 3,
               ShortcutKeys = Keys.F2,
               Value = e.SelectedNode,
               EventHandler = Rename
            });
         }

         // Clear execution information is shown only when this scenario already carries execution
         // data.
         if (e.SelectedNode != null && e.SelectedNode.Tag is ScenarioDefinition)
         {
            var scenarioDefinition = (ScenarioDefinition) e.SelectedNode.Tag;
            if (scenarioDefinition.ContainsScenarioExecution)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ClearExecutionInformation");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = e.SelectedNode,
                  EventHandler = ClearExecutionInformation
               });
            }
         }

         // The `as` cast yields null for a null node or a non-scenario Tag, and the toggle below
         // is then skipped.
         var scenarioDefinitionSelected = e.SelectedNode?.Tag as ScenarioDefinition;

         if (scenarioDefinitionSelected != null)
         {
            // As for suites, the scenario's tasks come from GetAllTasks, and a single faking task
            // selects the Off entry. The handler receives the ScenarioDefinition rather than the
            // node.
            if (scenarioDefinitionSelected.GetAllTasks().Any(x => x.ShouldFakeTaskExecution))
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOff");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = scenarioDefinitionSelected,
                  EventHandler = TurnFakeExecutionOff
               });
            }
            else
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOn");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = scenarioDefinitionSelected,
                  EventHandler = TurnFakeExecutionOn
               });
            }
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Run");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 5,
               Value = e.SelectedNode,
               EventHandler = Run
            });
         }
      }

      /// <summary>
      /// Builds the context menu for an action node. It offers a New task submenu of task kinds,
      /// Cut, Copy, Paste, Delete, Rename, an optional Clear execution entry, a fake-execution
      /// toggle and Run.
      /// </summary>
      private void ManageActionActionsNeeded(ScenarioSuiteActionsNeededEventArgs e)
      {
         // Running executions again limit the menu to Stop.
         if (this.IsRunning)
         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_StopExecution");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 1,
               EventHandler = StopExecution
            });

            return;
         }

         {
            var newTaskActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTask");
            // The New task parent has no handler. Its children use GroupIDs 1 to 3 among
            // themselves: the two outbound HL7 kinds, then the inbound and file-reader kinds, then
            // the SQL, web service, command line, manual and JavaScript kinds.
            var newTaskMenuEntry = new MenuEntry
            {
               DisplayName = newTaskActionName,
               GroupID = 1,
            };
            e.Actions.Add(newTaskMenuEntry);

            {
               var outboundHL7MessageActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskOutboundHL7");

               // Every child entry passes the selected action node as Value, so each task-creation
               // handler knows where to insert the new task.
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = outboundHL7MessageActionName,
                  GroupID = 1,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskOutboundHL7
               });
            }

            {
               var outboundHl7MessageFileActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskOutboundHL7File");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = outboundHl7MessageFileActionName,
                  GroupID = 1,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskOutboundHL7File
               });
            }

            {
               // Inbound HL7 and the HL7 file reader share GroupID 2 within the submenu.
               var inboundHL7MessageActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskInboundHL7");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = inboundHL7MessageActionName,
                  GroupID = 2,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskInboundHL7
               });
            }

            {
               var hl7FileReaderActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskHL7FileReader");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = hl7FileReaderActionName,
                  GroupID = 2,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskHL7FileReader
               });
            }

            {
               // The SQL query entry and the four entries after it share GroupID 3 within the
               // submenu.
               var sqlQueryActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskSQLQuery");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = sqlQueryActionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskSQLQuery
               });
            }

            {
               var webServiceActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskWebService");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = webServiceActionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskWebService
               });
            }
            {
               var webServiceActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskCommandLine");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = webServiceActionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskCommandLine
               });
            }

            {
               var webServiceActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskManual");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = webServiceActionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskManual
               });
            }

            {
               var webServiceActionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_NewTaskJavascript");
               newTaskMenuEntry.MenuEntries.Add(new MenuEntry
               {
                  DisplayName = webServiceActionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = NewTaskJavascript
               });
            }
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Cut");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               ShortcutKeys = Keys.Control | Keys.X,
               Value = e.SelectedNode,
               EventHandler = Cut
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Copy");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               ShortcutKeys = Keys.Control | Keys.C,
               Value = e.SelectedNode,
               EventHandler = Copy
            });
         }

         // As in the other menus, the clipboard object is fetched once and reused for both the
         // Enabled test and the PasteArgs value.
         var clipboardTestObject = GetObjectFromClipboard();

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Paste");

            // Paste on an action accepts an ActionDefinition or any BaseTaskDefinition. Other
            // clipboard objects leave the entry disabled.
            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 2,
               Enabled = clipboardTestObject is ActionDefinition || clipboardTestObject is BaseTaskDefinition,
               ShortcutKeys = Keys.Control | Keys.V,
               Value = new PasteArgs(e.SelectedNode, clipboardTestObject),
               EventHandler = Paste
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Delete");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 3,
               ShortcutKeys = Keys.Delete,
               Value = e.SelectedNode,
               EventHandler = Delete
            });
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Rename");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 3,
               ShortcutKeys = Keys.F2,
               Value = e.SelectedNode,
               EventHandler = Rename
            });
         }

         // Clear execution information is offered only when the action already holds execution
         // data.
         if (e.SelectedNode != null && e.SelectedNode.Tag is ActionDefinition)
         {
            var actionDefinition = (ActionDefinition) e.SelectedNode.Tag;
            if (actionDefinition.ContainsActionExecution)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ClearExecutionInformation");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = e.SelectedNode,
                  EventHandler = ClearExecutionInformation
               });
            }
         }

         // A null node or a non-action Tag gives null here, and no fake-execution toggle is added.
         var actionDefinitionSelected = e.SelectedNode?.Tag as ActionDefinition;

         if (actionDefinitionSelected != null)
         {
            // This check looks only at the action's own Tasks collection, where suites and
            // scenarios go through GetAllTasks. Any faking task shows Off, none shows On.
            if (actionDefinitionSelected.Tasks.Any(x => x.ShouldFakeTaskExecution))
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOff");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = actionDefinitionSelected,
                  EventHandler = TurnFakeExecutionOff
               });
            }
            else
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOn");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 5,
                  Value = actionDefinitionSelected,
                  EventHandler = TurnFakeExecutionOn
               });
            }
         }

         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Run");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 5,
               Value = e.SelectedNode,
               EventHandler = Run
            });
         }
      }

      /// <summary>
      /// Builds the context menu for a task node. Every entry except Stop is conditional on the
      /// node's Tag being a BaseTaskDefinition, so another Tag yields an empty menu when not
      /// running.
      /// </summary>
      private void ManageTaskActionsNeeded(ScenarioSuiteActionsNeededEventArgs e)
      {
         // Running executions reduce the menu to the Stop entry, just as in the other three
         // builders.
         if (this.IsRunning)
         {
            var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_StopExecution");

            e.Actions.Add(new MenuEntry
            {
               DisplayName = actionName,
               GroupID = 1,
               EventHandler = StopExecution
            });

            return;
         }

         // A missing node or a Tag that is not a task both give null, and then no entries are
         // added at all.
         var baseTaskDefinition = e.SelectedNode != null ? e.SelectedNode.Tag as Almevan.Test.BusinessObject.BaseTaskDefinition : null;

         // All of the task entries sit inside this check, which lets later lines read the task's
         // Type and flags without further null tests.
         if (baseTaskDefinition != null)
         {
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Cut");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 1,
                  ShortcutKeys = Keys.Control | Keys.X,
                  Value = e.SelectedNode,
                  EventHandler = Cut
               });
            }

            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Copy");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 1,
                  ShortcutKeys = Keys.Control | Keys.C,
                  Value = e.SelectedNode,
                  EventHandler = Copy
               });
            }

            // The clipboard is read only after a task is confirmed, so an empty menu never touches
            // it.
            object clipboardTestObject = GetObjectFromClipboard();

            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Paste");

               // A task accepts only another BaseTaskDefinition from the clipboard for Paste.
               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 1,
                  Enabled = clipboardTestObject is BaseTaskDefinition,
                  ShortcutKeys = Keys.Control | Keys.V,
                  Value = new PasteArgs(e.SelectedNode, clipboardTestObject),
                  EventHandler = Paste
               });
            }

            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Delete");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 2,
                  ShortcutKeys = Keys.Delete,
                  Value = e.SelectedNode,
                  EventHandler = Delete
               });
            }

            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Rename");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 2,
                  ShortcutKeys = Keys.F2,
                  Value = e.SelectedNode,
                  EventHandler = Rename
               });
            }

            // Export messages appears only for outbound HL7 message tasks. Every other task type
            // skips it.
            if (baseTaskDefinition.Type == TestElementType.OutboundHL7Message)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ExportMessages");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = ExportMessages
               });
            }

            // Here Clear execution information uses GroupID 3, alongside Export messages, where
            // the other menus use 4.
            if (baseTaskDefinition.ContainsTaskExecution)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ClearExecutionInformation");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 3,
                  Value = e.SelectedNode,
                  EventHandler = ClearExecutionInformation
               });
            }

            // The toggle reads the task's own flag: a faking task offers Off and any other offers
            // On. In both cases the Value is the task definition, not the node.
            if (baseTaskDefinition.ShouldFakeTaskExecution)
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOff");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = baseTaskDefinition,
                  EventHandler = TurnFakeExecutionOff
               });
            }
            else
            {
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_TurnFakeExecutionOn");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = baseTaskDefinition,
                  EventHandler = TurnFakeExecutionOn
               });
            }

            {
               // Run for a task shares GroupID 4 with the fake-execution toggle.
               var actionName = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_Run");

               e.Actions.Add(new MenuEntry
               {
                  DisplayName = actionName,
                  GroupID = 4,
                  Value = e.SelectedNode,
                  EventHandler = Run
               });
            }
         }
      }

      /// <summary>
      /// Refreshes only the detail presenter of the tab being shown, building its model from the
      /// given node.
      /// </summary>
      private void DisplayScenarioEditorTabData(ScenarioEditorTabPage selectedTab, TreeNode selectedNode)
      {
         // Tabs not listed here fall through the switch, so nothing is refreshed for them.
         switch (selectedTab)
         {
            case ScenarioEditorTabPage.Documentation:
               // A model is built only when the tab's presenter exists, so no Get*ModelFromNode
               // call runs for a tab that has no presenter.
               if (_documentationDetailControlPresenter != null)
               {
                  var documentationDetailModel = GetDocumentationDetailModelFromNode(selectedNode);

                  _documentationDetailControlPresenter.DisplayData(documentationDetailModel);
               }
               break;

            // The Configuration tab drives two presenters, configuration detail and task type, and
            // each is updated independently when present.
            case ScenarioEditorTabPage.Configuration:
               if (_configurationDetailControlPresenter != null)
               {
                  var configurationDetailModel = GetConfigurationDetailModelFromNode(selectedNode);

                  _configurationDetailControlPresenter.DisplayData(configurationDetailModel);
               }

               // Task type data is fed even if the configuration presenter is null, because the
               // two checks do not depend on each other.
               if (_taskTypeControlPresenter != null)
               {
                  var taskTypeModel = GetTaskTypeModelFromNode(selectedNode);

                  _taskTypeControlPresenter.DisplayData(taskTypeModel);
               }

               break;

            case ScenarioEditorTabPage.FakeExecution:
               // The fake-execution panel receives a model built from the same node as the other
               // tabs.
               if (_fakeExecutionDetailPresenter != null)
               {
                  var fakeExecutionDetailModel = GetFakeExecutionDetailModelFromNode(selectedNode);

                  _fakeExecutionDetailPresenter.DisplayData(fakeExecutionDetailModel);
               }
               break;

            case ScenarioEditorTabPage.Validation:
               // The validation panel follows the same pattern: build its model only if the
               // presenter exists, then display it.
               if (_validationDetailPresenter != null)
               {
                  var validationDetailModel = GetValidationDetailModelFromNode(selectedNode);

                  _validationDetailPresenter.DisplayData(validationDetailModel);
               }
               break;

            case ScenarioEditorTabPage.Execution:
               // The execution panel follows the same pattern for execution details.
               if (_executionDetailPresenter != null)
               {
                  var executionDetailModel = GetExecutionDetailModelFromNode(selectedNode);

                  _executionDetailPresenter.DisplayData(executionDetailModel);
               }
               break;
         }
      }

      /// <summary>
      /// Detaches this class from the documentation detail presenter and drops the reference. A
      /// second call does nothing because the field is already null.
      /// </summary>
      private void UnregisterDocumentationDetailPresenter()
      {
         if (_documentationDetailControlPresenter != null)
         {
            // The handler is removed before the field is cleared. Otherwise the old presenter
            // would keep a delegate to this object and could still raise data changes into it.
            _documentationDetailControlPresenter.DocumentationDetail_DataChanged -= DocumentationDetailControlPresenter_DocumentationDetail_DataChanged;

            _documentationDetailControlPresenter = null;
         }
      }

      /// <summary>
      /// Same detach-then-null sequence for the configuration detail presenter.
      /// </summary>
      private void UnregisterConfigurationDetailPresenter()
      {
         if (_configurationDetailControlPresenter != null)
         {
            _configurationDetailControlPresenter.ConfigurationDetail_DataChanged -= ConfigurationDetailControlPresenter_ConfigurationDetail_DataChanged;

            _configurationDetailControlPresenter = null;
         }
      }

      /// <summary>
      /// Same detach-then-null sequence for the fake-execution presenter, whose event is named
      /// Data_Changed.
      /// </summary>
      private void UnregisterFakeExecutionDetailPresenter()
      {
         if (_fakeExecutionDetailPresenter != null)
         {
            _fakeExecutionDetailPresenter.Data_Changed -= FakeExecutionDetailPresenterDataChanged;

            _fakeExecutionDetailPresenter = null;
         }
      }

      /// <summary>
      /// The task type presenter has two subscriptions, data changes and the profile definition
      /// button, and both are removed before the field is cleared.
      /// </summary>
      private void UnregisterTaskTypePresenter()
      {
         if (_taskTypeControlPresenter != null)
         {
            _taskTypeControlPresenter.Task_DataChanged -= TaskTypeControlPresenter_Task_DataChanged;
            _taskTypeControlPresenter.ShowProfileDefinition_Clicked -= TaskTypeControlPresenter_ShowProfileDefinition_Clicked;

            _taskTypeControlPresenter = null;
         }
      }
   }
}

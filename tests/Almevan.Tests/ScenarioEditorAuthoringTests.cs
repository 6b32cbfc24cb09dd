/*
 * Works the scenario editor the way the Test tool's user does. One test builds a blank scenario,
 * an action and a JavaScript task under a saved suite through the Action menu, saves with File >
 * Save and reloads the file to check the task's type. The other opens the test criteria editor and
 * reads the criteria type list's data source. Menu entries are looked up by their localized text
 * from the editor assembly's resources and clicked in code; FindMenuItems and Flatten walk every
 * ToolStrip in the control tree, sub-menus included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Test.Shared;
using Almevan.Test.Shared.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Authoring a scenario suite (with the Test tool) in the scenario editor, through its Action and File menus.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ScenarioEditorAuthoringTests
    {
        /// <summary>
        /// Loaded from the editor's own assembly, so a key gives the same text the menu entries
        /// show.
        /// </summary>
        private static readonly ResourceManager EditorResources = new ResourceManager("Almevan.Test.Shared.Resources.Resource", typeof(ScenarioEditorControl).Assembly);

        [Fact]
        public void ScenarioEditor_AddScenarioActionAndTask_SavesThemInTheSuiteFile()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cxs");
            // The suite file exists before the editor opens it, and the reload after Save reads
            // that same path.
            ScenarioSuiteUtil.SaveScenarioSuite(path, new ScenarioSuiteDefinition { Name = "Suite" });

            try
            {
                var presenter = new ScenarioEditorControlPresenter();
                using (var form = new Form())
                {
                    var editor = new ScenarioEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    // OpenSuite runs after the form is shown, so the editor has a window when the
                    // suite's tree is filled.
                    presenter.OpenSuite(new OpenSaveEntry(path));

                    TreeNode suiteNode = editor.ScenarioSuiteTree.ScenarioSuiteMainNode;
                    ClickAction(editor, suiteNode, "lblScenarioEditorControl_MenuEntry_NewScenario", "lblScenarioEditorControl_MenuEntry_NewScenarioBlank");
                    // The node the menu just added is taken as the last child of the one it was
                    // added under.
                    TreeNode scenarioNode = suiteNode.Nodes.Cast<TreeNode>().Last();
                    ClickAction(editor, scenarioNode, "lblScenarioEditorControl_MenuEntry_NewAction");
                    TreeNode actionNode = scenarioNode.Nodes.Cast<TreeNode>().Last();
                    ClickAction(editor, actionNode, "lblScenarioEditorControl_MenuEntry_NewTask", "lblScenarioEditorControl_MenuEntry_NewTaskJavascript");
                    // Single fails if no menu item, or more than one, has this name.
                    FindMenuItems(editor).Single(item => item.Name == "mnuMenuFileSave").PerformClick();
                }

                ScenarioSuiteDefinition saved = ScenarioSuiteUtil.LoadScenarioSuite(path);
                // The last scenario and the last action, where the menu added them.
                BaseTaskDefinition task = saved.Scenarios.Last().Actions.Last().Tasks.Single();
                Assert.IsType<JavascriptTaskDefinition>(task);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CriteriaEditor_TypeList_OffersEachTestCriteriaTypeOnce()
        {
            using (var owner = new Form())
            using (var dialogs = new DialogWatcher(f => f == owner || f is TestCriteriaEditor))
            {
                owner.Show();
                // No Application.Run is active here, so RaiseIdle stands in for the idle point of
                // a running loop after the editor opens.
                NavigationManager.Instance.ShowCriteriaEditor(owner, new TestCriteriaEditorModel(false) { ScenarioSuiteDefinition = new ScenarioSuiteDefinition() });
                Application.RaiseIdle(EventArgs.Empty);
                // Single fails if none or several criteria editors are open; the using disposes
                // the editor when done.
                using (var editor = Application.OpenForms.OfType<TestCriteriaEditor>().Single())
                {
                    var types = (ComboBox)editor.Controls.Find("cboCriteriaType", true).Single();
                    // The data source is read as the key/value pairs it holds; comparing the keys
                    // checks their order and that no type is listed twice.
                    Assert.Equal(new[] { "HL7 Field", "XML Field", "JSON Field", "Data Set Field", "Value Field" }, ((IEnumerable<KeyValuePair<string, CriteriaType>>)types.DataSource).Select(entry => entry.Key));
                    // Nothing outside the watcher's predicate was recorded while the editor
                    // opened.
                    Assert.Empty(dialogs.Closed);
                }
            }
        }

        /// <summary>Selects a node of the suite and clicks an entry of the Action menu (through its sub-menus).</summary>
        private static void ClickAction(ScenarioEditorControl editor, TreeNode node, params string[] entryKeys)
        {
            // Selected first, because the Action menu acts on the node selected in the suite tree.
            editor.SelectedSuiteSourceNode = node;
            ToolStripMenuItem menu = FindMenuItems(editor).Single(entry => entry.Name == "mnuMenuAction");
            menu.ShowDropDown();
            ToolStripMenuItem item = menu;
            foreach (string key in entryKeys)
            {
                string text = EditorResources.GetString(key);
                // Each key goes one level down: for NewScenario then NewScenarioBlank, the first
                // finds the sub-menu under Action and the second the entry inside it; Single fails
                // on a missing or repeated text.
                item = item.DropDownItems.OfType<ToolStripMenuItem>().Single(entry => entry.Text == text);
            }
            item.PerformClick();
            // Closed again after the click, as a user's choice would close it.
            menu.HideDropDown();
        }

        private static IEnumerable<ToolStripMenuItem> FindMenuItems(Control root)
        {
            // Depth first: a ToolStrip's items come out before the controls nested under that
            // ToolStrip.
            foreach (Control control in root.Controls)
            {
                var strip = control as ToolStrip;
                if (strip != null)
                {
                    foreach (ToolStripMenuItem item in Flatten(strip.Items))
                    {
                        yield return item;
                    }
                }

                // Recurses into every child control, so strips at any depth are found.
                foreach (ToolStripMenuItem item in FindMenuItems(control))
                {
                    yield return item;
                }
            }
        }

        private static IEnumerable<ToolStripMenuItem> Flatten(ToolStripItemCollection items)
        {
            // Only ToolStripMenuItem entries are yielded and descended into; separators and other
            // item kinds are skipped with anything below them.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Flatten(item.DropDownItems))
                {
                    yield return child;
                }
            }
        }
    }
}

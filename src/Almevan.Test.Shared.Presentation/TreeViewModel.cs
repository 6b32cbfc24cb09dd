/*
 * Builds and searches the WinForms tree that shows a scenario suite. The tree has a single root
 * node for the suite, then scenario, action and task nodes beneath it. Each node stores its
 * definition in Tag, and the Is…Node helpers and FindNodeInTree rely on that to identify and
 * locate nodes. CreateTree fills the root through CreateScenarioSuiteNode and then recurses
 * through ProcessScenarioSuite, ProcessScenario and ProcessAction. Node images come from
 * TestTreeNodeImageIndex. The checked state follows each definition's Enabled flag, except on the
 * root, which is always checked.
 */
using System.Windows.Forms;
using Almevan.Test.BusinessObject;
using Almevan.Server.Interface;

namespace Almevan.Test.Shared.Presentation
{
    public class TreeViewModel
    {
        private TreeNode _scenarioSuiteMainNode;

        public TreeViewModel()
        {
        }

        public TreeViewModel(TreeNode scenarioSuiteMainNode)
        {
            _scenarioSuiteMainNode = scenarioSuiteMainNode;
        }

        /// <summary>
        /// The root node does not exist yet here; the ScenarioSuiteMainNode getter creates it
        /// during CreateTree.
        /// </summary>
        public TreeViewModel(ScenarioSuiteDefinition scenarioSuite)
        {
            CreateTree(scenarioSuite);
        }

        public bool IsScenarioSuiteChanged { get; set; }

        /// <summary>
        /// Null when the root's Tag is not a suite, for example after Clear or before CreateTree.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite
        {
            get
            {
                if (ScenarioSuiteMainNode != null)
                {
                    return ScenarioSuiteMainNode.Tag as ScenarioSuiteDefinition;
                }

                return null;
            }
        }

        /// <summary>
        /// Lazily creates an empty root, so the getter never returns null unless a caller assigns
        /// null through the setter.
        /// </summary>
        public TreeNode ScenarioSuiteMainNode
        {
            get
            {
                if (_scenarioSuiteMainNode == null)
                {
                    _scenarioSuiteMainNode = new TreeNode();
                }

                return _scenarioSuiteMainNode;
            }
            set { _scenarioSuiteMainNode = value; }
        }

        public static bool IsScenarioSuiteNode(TreeNode currentNode)
        {
            return currentNode != null && currentNode.Tag is ScenarioSuiteDefinition;
        }

        public static bool IsScenarioNode(TreeNode currentNode)
        {
            return currentNode != null && currentNode.Tag is ScenarioDefinition;
        }

        public static bool IsActionNode(TreeNode currentNode)
        {
            return currentNode != null && currentNode.Tag is ActionDefinition;
        }

        public static bool IsTaskNode(TreeNode currentNode)
        {
            return currentNode != null && currentNode.Tag is BaseTaskDefinition;
        }

        /// <summary>
        /// create whole tree
        /// </summary>
        public void CreateTree(ScenarioSuiteDefinition scenarioSuite)
        {
            IsScenarioSuiteChanged = false;
            CreateScenarioSuiteNode(scenarioSuite);
            // Child nodes are appended to whatever the root already holds, so rebuilding on the
            // same instance needs Clear first to avoid duplicate scenario nodes.
            ProcessScenarioSuite(ScenarioSuiteMainNode, scenarioSuite);
        }

        /// <summary>
        /// process all scenarios
        /// </summary>
        public void ProcessScenarioSuite(TreeNode currentNode, ScenarioSuiteDefinition scenarioSuite)
        {
            foreach (var scenario in scenarioSuite.Scenarios)
            {
                var scenarioNode = CreateScenarioNode(scenario);
                // The node is attached to its parent before its children are built; the order of
                // nodes in the tree follows the order of the definition collections.
                currentNode.Nodes.Add(scenarioNode);
                ProcessScenario(scenarioNode, scenario);
            }
        }

        public void ProcessScenario(TreeNode currentNode, ScenarioDefinition scenario)
        {
            foreach (var action in scenario.Actions)
            {
                var actionNode = CreateActionNode(action);
                currentNode.Nodes.Add(actionNode);
                ProcessAction(actionNode, action);
            }
        }

        public void ProcessAction(TreeNode currentNode, ActionDefinition action)
        {
            foreach (var task in action.Tasks)
            {
                var taskNode = CreateTaskNode(task);
                currentNode.Nodes.Add(taskNode);
            }
        }

        /// <summary>
        /// Resets the existing root in place instead of replacing it. Any TreeView holding this
        /// node keeps the same instance, now with no children, no Tag and the generic image.
        /// </summary>
        public void Clear()
        {
            IsScenarioSuiteChanged = false;
            ScenarioSuiteMainNode.Nodes.Clear();
            ScenarioSuiteMainNode.Text = string.Empty;
            ScenarioSuiteMainNode.Tag = null;
            ScenarioSuiteMainNode.ToolTipText = string.Empty;
            ScenarioSuiteMainNode.ImageIndex = (int) TestTreeNodeImageIndex.Generic;
            // -1 removes any state image from the root.
            ScenarioSuiteMainNode.StateImageIndex = -1;
            ScenarioSuiteMainNode.SelectedImageIndex = (int) TestTreeNodeImageIndex.Generic;
        }

        /// <summary>
        /// create the mainNode
        /// </summary>
        public void CreateScenarioSuiteNode(ScenarioSuiteDefinition scenarioSuite)
        {
            ScenarioSuiteMainNode.Text = scenarioSuite.Name;
            ScenarioSuiteMainNode.ImageIndex = (int) TestTreeNodeImageIndex.ScenarioSuite;
            ScenarioSuiteMainNode.SelectedImageIndex = (int) TestTreeNodeImageIndex.ScenarioSuite;
            ScenarioSuiteMainNode.ToolTipText = scenarioSuite.Description;
            // Unlike the child nodes, the root is always checked and does not read any Enabled
            // flag from the suite.
            ScenarioSuiteMainNode.Checked = true;
            ScenarioSuiteMainNode.Tag = scenarioSuite;
        }

        public static TreeNode CreateScenarioNode(ScenarioDefinition scenario)
        {
            return new TreeNode(scenario.Name)
            {
                ImageIndex = (int) TestTreeNodeImageIndex.Scenario,
                SelectedImageIndex = (int) TestTreeNodeImageIndex.Scenario,
                ToolTipText = scenario.Description,
                Checked = scenario.Enabled,
                Tag = scenario
            };
        }

        public static TreeNode CreateActionNode(ActionDefinition action)
        {
            return new TreeNode(action.Name)
            {
                ImageIndex = (int) TestTreeNodeImageIndex.Action,
                SelectedImageIndex = (int) TestTreeNodeImageIndex.Action,
                ToolTipText = action.Description,
                Checked = action.Enabled,
                Tag = action
            };
        }

        /// <summary>
        /// Maps each task type to its icon; a type not listed in the switch keeps -1, which shows
        /// no image.
        /// </summary>
        public static int GetTaskImageIndex(BaseTaskDefinition task)
        {
            var imageIndex = -1;
            switch (task.Type)
            {
                case TestElementType.BufferTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskBuffer;
                    break;
                case TestElementType.ReceptionTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskReception;
                    break;
                case TestElementType.SendingTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskSending;
                    break;
                case TestElementType.FTPTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskFtp;
                    break;
                case TestElementType.DicomTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskDicom;
                    break;
                case TestElementType.WebsocketTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskWebsocket;
                    break;
                case TestElementType.MLLPTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskMLLP;
                    break;
                case TestElementType.FTPSTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskFTPS;
                    break;
                case TestElementType.RestTask:
                    imageIndex = (int) TestTreeNodeImageIndex.TaskRest;
                    break;
            }

            return imageIndex;
        }

        public static TreeNode CreateTaskNode(BaseTaskDefinition task)
        {
            // task node
            var taskNode = new TreeNode(task.Name);

            var imageIndex = GetTaskImageIndex(task);

            taskNode.ImageIndex = imageIndex;
            taskNode.SelectedImageIndex = imageIndex;
            // The task tooltip shows the display name of the task type rather than a description,
            // unlike scenario and action nodes.
            taskNode.ToolTipText = task.Type.GetDisplayName();
            taskNode.Checked = task.Enabled;
            taskNode.Tag = task;
            return taskNode;
        }
        
        /// <summary>
        /// Searches the tree depth-first for the node whose Tag == objectToFind. T sets how deep
        /// the search goes: the search still checks nodes tagged with a T, but it does not descend
        /// into their children. For example, FindNodeInTree&lt;ScenarioDefinition&gt;(scenario)
        /// compares each scenario node but never walks their action or task nodes. If the root
        /// itself is tagged with a T, only the root is compared.
        /// </summary>
        public TreeNode FindNodeInTree<T>(object objectToFind) 
        {
            TreeNode nodeFound = null;
            if (ScenarioSuiteMainNode != null)
            {
                if (ScenarioSuiteMainNode.Tag == objectToFind)
                {
                    nodeFound = ScenarioSuiteMainNode;
                }
                else
                {
                    if (!(ScenarioSuiteMainNode.Tag is T))
                       nodeFound = this.FindNode<T>(ScenarioSuiteMainNode.Nodes, objectToFind);
                }
            }
            return nodeFound;
        }

        /// <summary>
        /// Returns the first match in collection order. A null result from a subtree lets the loop
        /// go on to the next sibling.
        /// </summary>
        private TreeNode FindNode<T>(TreeNodeCollection nodeToCompare, object objectToFind)
        {
            TreeNode nodeFound = null;            
            if (nodeToCompare != null)
            {
                foreach (TreeNode node in nodeToCompare)
                {
                    if (node.Tag == objectToFind)
                    {
                        nodeFound = node;
                    }
                    else
                    {
                        // A node tagged with a T is treated as a leaf, so an object placed below
                        // it, such as a task under an action when T is ActionDefinition, is never
                        // found.
                        if (!(node.Tag is T))
                            nodeFound = FindNode<T>(node.Nodes, objectToFind);
                    }
                    if (nodeFound != null)
                        return nodeFound;
                }
            }
            return null;
        }
    }
}

/*
 * Extends ActionsNeededEventArgs with a WinForms TreeNode. The constructor stores the node once,
 * after calling the base constructor with no arguments, and the node cannot be replaced afterward.
 */
using Almevan.Shared;
using System.Windows.Forms;

namespace Almevan.Test.Shared.Presentation
{
    public class ScenarioSuiteActionsNeededEventArgs : ActionsNeededEventArgs
    {
        public TreeNode SelectedNode { get; private set; }

        public ScenarioSuiteActionsNeededEventArgs(TreeNode selectedNode) : base()
        {
            SelectedNode = selectedNode;
        }
    }
}

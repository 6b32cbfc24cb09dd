using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// W21: the HL7 message maker makes a message from a trigger event, or the messages of a message flow, of the reference profile.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class HL7MessageMakerTests
    {
        [Fact]
        public void DoubleClickedTriggerEvent_MakesAMessageOfThatType()
        {
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageMaker))
            {
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageMakerPresenter presenter = NavigationManager.Instance.ShowHL7MessageMaker(null, new HL7MessageMakerModel());
                HL7MessageMaker form = Application.OpenForms.OfType<HL7MessageMaker>().Single();
                try
                {
                    TreeView triggerEvents = DialogWatcher.Descendants(form).OfType<TriggerEventListControl>().Single().Controls.OfType<TreeView>().Single();
                    TreeNode a01 = triggerEvents.Nodes.Cast<TreeNode>().Single(n => n.Text == "ADT").Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("A01"));
                    triggerEvents.SelectedNode = a01;
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(triggerEvents, new object[] { new TreeNodeMouseClickEventArgs(a01, MouseButtons.Left, 2, 0, 0) });
                    Application.DoEvents();

                    Assert.Empty(dialogs.Closed);
                    string message = HL7MessageWriter.WriteHL7Message(presenter.Messages.Single());
                    Assert.Equal("ADT^A01", message.Split('|')[8]);
                    Assert.Contains("\rPID|", message);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void DoubleClickedMessageFlow_MakesAMessageOfEachOfItsTypesInOrder()
        {
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageMaker))
            {
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageMakerPresenter presenter = NavigationManager.Instance.ShowHL7MessageMaker(null, new HL7MessageMakerModel());
                HL7MessageMaker form = Application.OpenForms.OfType<HL7MessageMaker>().Single();
                try
                {
                    // The flows panel lists the profile's flow; the user double-clicks it.
                    TreeView flows = DialogWatcher.Descendants(DialogWatcher.Descendants(form).OfType<MessageFlowsControl>().Single()).OfType<TreeView>().Single();
                    TreeNode flow = flows.Nodes.Cast<TreeNode>().Single();
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(flows, new object[] { new TreeNodeMouseClickEventArgs(flow, MouseButtons.Left, 2, 0, 0) });
                    Application.DoEvents();

                    Assert.Empty(dialogs.Closed);
                    Assert.Equal(new[] { "ADT^A04", "ADT^A01" }, presenter.Messages.Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[8]));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }
    }
}

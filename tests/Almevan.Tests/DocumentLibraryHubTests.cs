/*
 * Builds the Workgroup's work area in a bare form, checks that the hub sits inside its single
 * panel, then clicks HL7 Messaging > Message Player and expects exactly one GenericDialog owned by
 * the form, holding the HL7 message player. The ApplicationContext singleton is set before any
 * control is created.
 */
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.UI;
using Almevan.Workgroup;
using Almevan.Workgroup.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The document library hub opens the suite's tools: the Workgroup's work area, as its main form shows it
    /// after registration, with the hub (DocumentLibraryControl) inside.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class DocumentLibraryHubTests
    {
        [Fact]
        public void HL7MessagingMenu_MessagePlayer_OpensThePlayerInAWindowOfTheWorkgroup()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Workgroup;
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            using (var main = new Form())
            {
                var workArea = new DocumentLibraryAndInterfaceViewControl(new DocumentLibraryAndInterfaceViewControlPresenter()) { Dock = DockStyle.Fill };
                main.Controls.Add(workArea);
                main.Show();
                // Single throws unless the work area has exactly one Panel; Assert.Single then
                // requires exactly one hub control inside it.
                Assert.Single(workArea.Controls.OfType<Panel>().Single().Controls.OfType<Almevan.Conformance.Shared.DocumentLibraryControl>());

                MenuStrip menu = workArea.Controls.OfType<MenuStrip>().Single();
                // The menu items are looked up by name, so a renamed item yields null and the cast
                // or the click fails.
                var hl7Messaging = (ToolStripMenuItem)menu.Items["mnuMenuHL7Messaging"];
                hl7Messaging.DropDownItems["mnuMenuHL7MessagingMessagePlayer"].PerformClick();
                // Pumps pending messages before the form's owned forms are read.
                Application.DoEvents();

                GenericDialog player = main.OwnedForms.OfType<GenericDialog>().Single();
                Assert.IsType<HL7MessagePlayerControl>(player.GenericDialogContentControl);
                // The player is closed and disposed here, before the using block disposes the main
                // form.
                player.Close();
                player.Dispose();
            }
        }
    }
}

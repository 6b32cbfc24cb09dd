/*
 * Drives the server-status menu's User Account dialog against a local library server. The test
 * shows the Workgroup work area and the status control on one form and creates an account through
 * the login dialog. It then updates two name fields, changes the password, logs out and logs in
 * with the new password. The checks read both the server's users.xml and Adapter.Instance. The
 * watcher is given the forms the test expects, and its Closed list is checked at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Workgroup.Presentation;
using Xunit;
using Adapter = Almevan.ServerAdapter.Adapter;

namespace Almevan.Tests
{
    /// <summary>
    /// The server-status menu's User Account: the names and the password of the account on the library server stand-in.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ServerAccountTests
    {
        [Fact]
        public void UserAccount_UpdatesTheNames_AndChangesThePassword()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                // The status control is needed only for its context menu, which holds the User
                // Account item.
                var status = new AlmevanServerStatusControl(new AlmevanServerStatusControlPresenter()) { Dock = DockStyle.Top };
                main.Controls.Add(status);
                using (var watcher = new DialogWatcher(p => p == main || p is ServerLogin || p is ServerUserAccount || p is ServerChangePassword))
                {
                    // A plain login (no library opened): the account made in the login dialog.
                    ServerLibraryTests.CreateAccount(presenter.Login, server, "ann@example.org", "first-secret");
                    // The server-status icon's menu (shown on a click while connected).
                    var menu = (ContextMenuStrip)typeof(AlmevanServerStatusControl).GetField("mnuMenu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(status);
                    // The menu comes from the private field mnuMenu by reflection; the item is
                    // found by its control name, not its text.
                    ToolStripItem userAccount = menu.Items.Cast<ToolStripItem>().Single(p => p.Name == "mnuMenuUserAccount");

                    // User Account...: other names, Update.
                    DialogSteps.Run<ServerUserAccount>(userAccount.PerformClick,
                        dialog => dialog.User != null,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtFirstName", "Anne");
                            DialogSteps.Type(dialog, "txtOrganization", "Acme Health");
                            DialogSteps.Click(dialog, "btnUpdate");
                            return true;
                        });
                    // Single holds because only one account was created, so users.xml has one user
                    // element.
                    XElement user = XDocument.Load(Path.Combine(server.DataFolder, "users.xml")).Root.Elements().Single();
                    Assert.Equal("Anne", (string)user.Attribute("FirstName"));
                    Assert.Equal("Acme Health", (string)user.Attribute("Organization"));
                    // The adapter's cached user must reflect the update too, not only the server's
                    // file.
                    Assert.Equal("Anne", Adapter.Instance.Info.User.FirstName);

                    // User Account... > Change password: the old one, the new one twice, OK (its confirmation closed).
                    DialogSteps.Run<ServerChangePassword>(() =>
                        {
                            // The click opens User Account without returning a dialog, so the loop
                            // pumps messages for up to 10 seconds. It waits until a visible dialog
                            // with its User loaded appears. If none appears, account stays null
                            // when the link is clicked.
                            userAccount.PerformClick();
                            ServerUserAccount account = null;
                            DateTime end = DateTime.Now.AddSeconds(10);
                            while ((account == null || account.User == null) && DateTime.Now < end)
                            {
                                Application.DoEvents();
                                account = Application.OpenForms.OfType<ServerUserAccount>().FirstOrDefault(p => p.Visible);
                            }
                            DialogSteps.ClickLink(account, "lnkChangePassword");
                        },
                        dialog => dialog.ServerChangePasswordData != null,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtOldPassword", "first-secret");
                            DialogSteps.Type(dialog, "txtNewPassword", "second-secret");
                            DialogSteps.Type(dialog, "txtConfirmPassword", "second-secret");
                            DialogSteps.Click(dialog, "btnOk");
                            return true;
                        });
                    // ToList copies the forms first, because closing one changes OpenForms during
                    // enumeration.
                    foreach (ServerUserAccount dialog in Application.OpenForms.OfType<ServerUserAccount>().ToList())
                    {
                        dialog.Close();
                    }

                    // Logged out, the new password logs in again.
                    presenter.LogoutAndClose();
                    // Only the password is typed; the other login fields are left as the dialog
                    // shows them.
                    DialogSteps.Run<ServerLogin>(presenter.Login,
                        dialog => dialog.ServerLoginData != null,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtPassword", "second-secret");
                            DialogSteps.Click(dialog, "btnLogin");
                            return true;
                        });
                    Assert.True(Adapter.Instance.IsConnected);
                    // Apart from the no-library notice, exactly one dialog was closed, and it must
                    // be the password change's confirmation.
                    Assert.StartsWith("Change password", Assert.Single(watcher.Closed.Where(p => !p.StartsWith("Administration: No library"))));
                }
            }
        }
    }
}

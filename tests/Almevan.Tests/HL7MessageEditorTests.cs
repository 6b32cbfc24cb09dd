using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// W17: a message edited in the HL7 message editor is sent to an MLLP peer and its acknowledgement shown.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class HL7MessageEditorTests
    {
        [Fact]
        public void EditedMessage_SentFromTheEditor_ArrivesAtTheMllpPeer()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            new Thread(() => ReceiveAndAcknowledge(listener, received)) { IsBackground = true }.Start();
            // The network connection the user saved: the peer on this machine.
            var connection = new NetworkConnection("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 10) { Id = Guid.NewGuid().ToString(), Name = "Peer" };
            ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
            bool useReferenceSpecification = Context.Instance.UseReferenceSpecification;
            Context.Instance.UseReferenceSpecification = false;
            var forms = new List<Form>();
            try
            {
                using (var dialogs = new DialogWatcher(form => forms.Contains(form)))
                {
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();

                    // Open the file; the user changes the patient's name in the text.
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Doe^John"));
                    text.Text = text.Text.Replace("Doe^John", "Roe^Jane");
                    Application.DoEvents();

                    // Right click in the message: Send message opens the sender with it.
                    text.Select(text.Text.IndexOf("PID"), 0);
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(text.Parent);
                    ToolStripItem send = actions.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Send"));
                    actions.Close();
                    send.PerformClick();
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<HL7MessageSenderControl>().Any()));

                    // The sender: pick the peer, wait for its response, send all; the form stays open until the acknowledgement is shown.
                    HL7MessageSenderControl sender = DialogWatcher.Descendants(forms[1]).OfType<HL7MessageSenderControl>().Single();
                    DialogWatcher.Descendants(sender).OfType<ComboBox>().Single(c => c.Name == "cboNetworkConnection").SelectedValue = connection.Id;
                    DialogWatcher.Descendants(sender).OfType<CheckBox>().Single(c => c.Name == "ckWaitForResponse").Checked = true;
                    DialogWatcher.Descendants(sender).OfType<Button>().Single(b => b.Name == "btnSendAll").PerformClick();
                    HL7MessageComparisonEntry entry = sender.HL7MessageSender.MessageSenderEntries.Single().Callback as HL7MessageComparisonEntry;
                    PumpUntil(() => entry.Message2 != null);

                    Assert.Empty(dialogs.Closed);
                    Assert.Single(received);
                    Assert.Contains("PID|1||123^^^H||Roe^Jane", received[0]);
                    Assert.Contains("MSA|AA|1", HL7MessageWriter.WriteHL7Message(entry.Message2));
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
                Context.Instance.UseReferenceSpecification = useReferenceSpecification;
                listener.Stop();
                File.Delete(file);
            }
        }

        /// <summary>
        /// The MLLP peer: reads each framed message and answers an acknowledgement.
        /// </summary>
        private static void ReceiveAndAcknowledge(TcpListener listener, List<string> received)
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var message = new StringBuilder();
                        int b;
                        while ((b = stream.ReadByte()) != -1)
                        {
                            if (b == 0x1C)
                            {
                                stream.ReadByte();
                                lock (received)
                                {
                                    received.Add(message.ToString().TrimStart('\x0B'));
                                }
                                byte[] ack = Encoding.ASCII.GetBytes("\x0BMSH|^~\\&|RCV|RFAC|APP|FAC|||ACK|1|P|2.5\rMSA|AA|1\r\x1C\r");
                                stream.Write(ack, 0, ack.Length);
                                message.Clear();
                            }
                            else
                            {
                                message.Append((char)b);
                            }
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // The listener stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }
    }
}

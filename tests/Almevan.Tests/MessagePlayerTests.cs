using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// MP1: the HL7 message player plays a message file to an MLLP peer.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessagePlayerTests
    {
        [Fact]
        public void Play_SendsEachMessageOfTheFileToTheMllpPeer()
        {
            string file = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file,
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n" +
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||456^^^H||Roe^Jane\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            new Thread(() => ReceiveAndAcknowledge(listener, received)) { IsBackground = true }.Start();

            // The options the user saved: the peer, no option dialog before playing.
            var settings = ApplicationContext.Instance.AppSettings;
            settings.SetAppSettingsEntry(AppSettingType.DestinationAddress, "127.0.0.1");
            settings.SetAppSettingsEntry(AppSettingType.DestinationPort, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowPlayOption, false);
            try
            {
                var model = new HL7MessagePlayerModel();
                var presenter = new HL7MessagePlayerControlPresenter(model);
                using (var form = new GenericDialog())
                {
                    var control = new HL7MessagePlayerControl(presenter);
                    form.AddControl(control);
                    form.Show();
                    presenter.AddFilesToList(new List<OpenSaveEntry> { new OpenSaveEntry(file) });

                    control.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<System.Windows.Forms.Button>().Single(c => c.Text == "Play").PerformClick();

                    // The form stays open until the player is done: the sender thread reports to it.
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while ((ReceivedCount(received) < 2 || model.PlayerFilename != "Done playing!") && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }

                Assert.Equal("Done playing!", model.PlayerFilename);
                Assert.Equal(2, received.Count);
                Assert.Contains("|MSG0001|", received[0]);
                Assert.Contains("PID|1||456^^^H||Roe^Jane", received[1]);
            }
            finally
            {
                listener.Stop();
                File.Delete(file);
            }
        }

        private static int ReceivedCount(List<string> received)
        {
            lock (received)
            {
                return received.Count;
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
                                string text = message.ToString().TrimStart('\x0B');
                                lock (received)
                                {
                                    received.Add(text);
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
    }
}

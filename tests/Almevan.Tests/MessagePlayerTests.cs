/*
 * Drives the HL7 message player control end to end through real loopback sockets and a shown form.
 * A background MLLP peer stands in for the destination, and a client thread sends to the recorder.
 * Each test writes temporary message files, points the shared application settings at a loopback
 * port, and builds the model, presenter and control. It hosts them in a GenericDialog and clicks
 * buttons found by their text. Because the control's status comes through the form's message loop,
 * the tests pump it with PumpUntil while polling the peer's received list, which both threads
 * touch only under a lock. A ManualResetEvent lets a test hold the peer's acknowledgement so the
 * player is caught mid-play.
 */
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
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The HL7 message player plays message files to an MLLP peer, and records what a peer sends to a port.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class MessagePlayerTests
    {
        /// <summary>
        /// Plays two files holding three messages in all, twice in a row; the second run checks
        /// that the status count restarts at 0 instead of carrying 3/3 over from the first run.
        /// </summary>
        [Fact]
        public void PlayTwice_SendsEachMessageOfTheFilesToTheMllpPeerCountingThePlaylistFromZero()
        {
            // Random names under the temp folder keep repeated runs from sharing files; both are
            // deleted in the finally block.
            string file = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N") + ".hl7");
            string second = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N") + ".hl7");
            // Messages in a file are separated by "\r\n" while segments inside one are separated
            // by "\r", so this file holds two messages and the second file one, three in total.
            File.WriteAllText(file,
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n" +
                "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||456^^^H||Roe^Jane\r\n");
            File.WriteAllText(second, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120200||ADT^A01|MSG0003|P|2.5\rPID|1||789^^^H||Poe^Ann\r\n");
            // Port 0 lets the system pick a free loopback port; the destination port setting below
            // reads the chosen port back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            // Created signalled, so the peer's WaitOne returns at once and every message is
            // acknowledged immediately until the test calls Reset.
            var acknowledge = new ManualResetEvent(true);
            // As a background thread it does not keep the process alive; it ends when the listener
            // is stopped in the finally block.
            new Thread(() => ReceiveAndAcknowledge(listener, received, acknowledge)) { IsBackground = true }.Start();

            // The options the user saved: the peer, no option dialog before playing.
            var settings = ApplicationContext.Instance.AppSettings;
            // Settings come from the ApplicationContext singleton, so values persist into later
            // tests; each test writes its own address, port and option flag before building the
            // player.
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
                    // Added straight through the presenter rather than a dialog; the arrival order
                    // checked at the end expects the first file's messages before the second's.
                    presenter.AddFilesToList(new List<OpenSaveEntry> { new OpenSaveEntry(file), new OpenSaveEntry(second) });

                    // The form stays open until the player is done: the sender thread reports to it.
                    PlayerButton(control, "Play").PerformClick();
                    // Waits on both the peer's count and the model's final status, since the peer
                    // can hold all three messages before the player has handled the last
                    // acknowledgement.
                    PumpUntil(() => ReceivedCount(received) == 3 && model.PlayerFilename == "Done playing!");
                    // The status line says so, with the messages played of the playlist (as its progress bar).
                    Assert.Equal("Done playing! (3/3)", StatusLine(control));

                    // Played again, the count starts from 0 (the peer holds its first acknowledgement).
                    acknowledge.Reset();
                    PlayerButton(control, "Play").PerformClick();
                    // With the event reset, the peer records the fourth message (3 from the first
                    // run plus 1) and blocks before acknowledging it, so no message of this run is
                    // acknowledged yet and the status ends "(0/3)".
                    PumpUntil(() => ReceivedCount(received) == 4 && StatusLine(control).StartsWith("Playing: "));
                    Assert.EndsWith("(0/3)", StatusLine(control));
                    // Releasing the event lets the peer acknowledge the held message and every
                    // later one, so the run reaches 6 received.
                    acknowledge.Set();
                    PumpUntil(() => ReceivedCount(received) == 6 && model.PlayerFilename == "Done playing!");
                    // Checked apart from the model, because the status label is refreshed by a
                    // timer and can lag behind PlayerFilename.
                    PumpUntil(() => StatusLine(control) == "Done playing! (3/3)");
                }

                // Indexes follow arrival order: 0 to 2 are the first run and 3 to 5 the second, so
                // index 5 is the second file's only message.
                Assert.Contains("|MSG0001|", received[0]);
                Assert.Contains("PID|1||456^^^H||Roe^Jane", received[1]);
                Assert.Contains("|MSG0003|", received[5]);
            }
            finally
            {
                // Setting the event first frees a peer thread blocked in WaitOne, so stopping the
                // listener can end it even when an assertion failed mid-play.
                acknowledge.Set();
                listener.Stop();
                File.Delete(file);
                File.Delete(second);
            }
        }

        /// <summary>
        /// Picks both files in one pass of the open dialog, starts playing while the peer holds the
        /// first acknowledgement, then clicks Stop and checks the buttons return to their idle
        /// state.
        /// </summary>
        [Fact]
        public void AddTwoFilesAtOnce_PlayThenStop_StopsBeforeTheSecondFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.hl7"), "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n");
            File.WriteAllText(Path.Combine(folder, "b.hl7"), "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||456^^^H||Roe^Jane\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            // The peer holds its acknowledgement of the first message: the player is still playing when Stop is clicked.
            var acknowledge = new ManualResetEvent(false);
            new Thread(() => ReceiveAndAcknowledge(listener, received, acknowledge)) { IsBackground = true }.Start();
            var settings = ApplicationContext.Instance.AppSettings;
            settings.SetAppSettingsEntry(AppSettingType.DestinationAddress, "127.0.0.1");
            settings.SetAppSettingsEntry(AppSettingType.DestinationPort, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowPlayOption, false);
            try
            {
                var model = new HL7MessagePlayerModel();
                // The watcher's predicate matches the test form and the file dialog's own form;
                // the test ends by asserting its Closed list is empty.
                using (var form = new GenericDialog())
                using (var dialogs = new DialogWatcher(p => p == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                {
                    var control = new HL7MessagePlayerControl(new HL7MessagePlayerControlPresenter(model));
                    form.AddControl(control);
                    form.Show();

                    // Add files...: both files picked at once in the open dialog.
                    int ticks = 0;
                    // PerformClick below does not return while the modal open dialog is shown, and
                    // the timer's Tick still runs through that dialog's message loop, so the timer
                    // is what answers it.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // A dialog that does not take both names is cancelled.
                        timer.Tick += (sender, e) => { if (ticks < 30) XmlSearchAndFilterTests.AnswerOpenDialog(folder, "\"a.hl7\" \"b.hl7\"", ref ticks); else Application.OpenForms.Cast<Form>().Last().Close(); };
                        // AnswerOpenDialog advances ticks through its ref parameter; once it
                        // reaches 30 the handler closes the last open form instead, so an
                        // unanswered dialog cannot block the test.
                        timer.Start();
                        PlayerButton(control, "Add files...").PerformClick();
                    }
                    // The dialog does not fix the file order, so names are sorted before
                    // comparing.
                    Assert.Equal(new[] { "a.hl7", "b.hl7" }, model.Files.Select(f => Path.GetFileName(f.File.LocalFullName)).OrderBy(n => n));

                    // Play: Stop is offered while the first message waits for its acknowledgement; Stop ends the playing.
                    Assert.False(PlayerButton(control, "Stop").Enabled);
                    // The held acknowledgement leaves the first message unanswered, keeping the
                    // player in the playing state for the status and Stop checks.
                    PlayerButton(control, "Play").PerformClick();
                    PumpUntil(() => ReceivedCount(received) == 1);
                    // The status line names the file played (the timer updates it).
                    PumpUntil(() => StatusLine(control).StartsWith("Playing: "));
                    Assert.Contains("a.hl7", StatusLine(control));
                    Assert.True(PlayerButton(control, "Stop").Enabled);
                    // Clicked while the first acknowledgement is still held, so the stop comes
                    // before the player could reach b.hl7.
                    PlayerButton(control, "Stop").PerformClick();

                    Assert.False(PlayerButton(control, "Stop").Enabled);
                    Assert.True(PlayerButton(control, "Play").Enabled);
                    // After Stop, the model is expected to stay in message player mode.
                    Assert.Equal(HL7MessagePlayerType.MessagePlayer, model.Type);
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                acknowledge.Set();
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Closing the hosting form while a message waits for its acknowledgement must end the
        /// player, so releasing the acknowledgement afterwards sends nothing more.
        /// </summary>
        [Fact]
        public void PlayThenCloseTheForm_StopsBeforeTheSecondFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N") + ".hl7");
            string second = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n");
            File.WriteAllText(second, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||456^^^H||Roe^Jane\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            // The peer holds its acknowledgement of the first message: the player is still playing when the form closes.
            var acknowledge = new ManualResetEvent(false);
            new Thread(() => ReceiveAndAcknowledge(listener, received, acknowledge)) { IsBackground = true }.Start();
            var settings = ApplicationContext.Instance.AppSettings;
            settings.SetAppSettingsEntry(AppSettingType.DestinationAddress, "127.0.0.1");
            settings.SetAppSettingsEntry(AppSettingType.DestinationPort, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowPlayOption, false);
            try
            {
                var presenter = new HL7MessagePlayerControlPresenter(new HL7MessagePlayerModel());
                using (var form = new GenericDialog())
                using (var dialogs = new DialogWatcher(p => p == form))
                {
                    var control = new HL7MessagePlayerControl(presenter);
                    form.AddControl(control);
                    form.Show();
                    presenter.AddFilesToList(new List<OpenSaveEntry> { new OpenSaveEntry(file), new OpenSaveEntry(second) });
                    PlayerButton(control, "Play").PerformClick();
                    PumpUntil(() => ReceivedCount(received) == 1);

                    // The form closes; the peer then acknowledges: the second file is not sent.
                    form.Close();
                    // A form shown with Show is disposed by Close, so this checks that the close
                    // went through and was not cancelled.
                    Assert.True(form.IsDisposed);
                    acknowledge.Set();
                    // A fixed three-second pump instead of PumpUntil, because the check is that
                    // nothing more arrives; the window gives a still-running player time to send
                    // the second file.
                    DateTime end = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // Only MSG0001 arrived; a sent second file would make the count 2.
                    Assert.Equal(1, ReceivedCount(received));
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                acknowledge.Set();
                listener.Stop();
                File.Delete(file);
                File.Delete(second);
            }
        }

        /// <summary>
        /// Records a client's message into a file named in the save dialog, stops, and checks the
        /// file holds the message and that both the file and the port are released.
        /// </summary>
        [Fact]
        public void RecordOnAPort_ThenStop_WritesTheMessagesReceivedAndFreesThePort()
        {
            string folder = Path.Combine(Path.GetTempPath(), "player_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string recording = Path.Combine(folder, "recorded.hl7");
            // Binding port 0 and stopping at once yields a port number that was just free, for the
            // recorder to listen on.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var settings = ApplicationContext.Instance.AppSettings;
            settings.SetAppSettingsEntry(AppSettingType.ListeningAddress, "127.0.0.1");
            settings.SetAppSettingsEntry(AppSettingType.ListeningPort, port.ToString());
            // As for playing, no option dialog is to appear before recording; only the save dialog
            // is answered.
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowRecordOption, false);
            try
            {
                var model = new HL7MessagePlayerModel();
                using (var form = new GenericDialog())
                using (var dialogs = new DialogWatcher(p => p == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))
                {
                    var control = new HL7MessagePlayerControl(new HL7MessagePlayerControlPresenter(model));
                    form.AddControl(control);
                    form.Show();

                    // Record: the file to record into is named in the save dialog.
                    Assert.False(PlayerButton(control, "Stop").Enabled);
                    int ticks = 0;
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // AnswerSaveDialog acts on the tenth tick that finds the dialog shown,
                        // about two seconds at this interval, and does nothing on other ticks.
                        timer.Tick += (sender, e) => AnswerSaveDialog(recording, ref ticks);
                        timer.Start();
                        PlayerButton(control, "Record").PerformClick();
                    }

                    // A peer sends a message to the port and gets its acknowledgement.
                    string acknowledgement = null;
                    // Created here but started only once the model reports recording, so the
                    // client does not connect before the recorder listens; SendOverMllp also
                    // retries for up to ten seconds.
                    var peer = new Thread(() => acknowledgement = SendOverMllp(port, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r"));
                    PumpUntil(() => model.PlayerFilename != null && model.PlayerFilename.StartsWith("Recording"));
                    peer.Start();
                    // The thread ends once it has read the acknowledgement, and the model's
                    // message count confirms the recorder took the message.
                    PumpUntil(() => !peer.IsAlive && model.FileMessageCount == 1);
                    // MSA|AA is the HL7 application-accept acknowledgement.
                    Assert.Contains("MSA|AA", acknowledgement);
                    // The status line names the file recorded into.
                    PumpUntil(() => StatusLine(control).StartsWith("Recording: "));
                    Assert.Contains("recorded", StatusLine(control));

                    Assert.True(PlayerButton(control, "Stop").Enabled);
                    PlayerButton(control, "Stop").PerformClick();

                    Assert.False(PlayerButton(control, "Stop").Enabled);
                    Assert.Contains("PID|1||123^^^H||Doe^John", File.ReadAllText(recording));
                    // Opening with FileShare.None throws IOException while any other handle on the
                    // file is open, so reaching the empty block shows the recorder closed it.
                    using (File.Open(recording, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        // The recording file is no longer held.
                    }
                    // Start throws SocketException while the port is still bound, so binding it
                    // again shows Stop closed the recorder's listener.
                    var again = new TcpListener(IPAddress.Loopback, port);
                    again.Start();
                    again.Stop();
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// In the save dialog shown (Mono's own file dialog): goes to the file's folder, types its name and clicks Save.
        /// </summary>
        private static void AnswerSaveDialog(string path, ref int ticks)
        {
            // The dialog form's type is internal to System.Windows.Forms, so it is matched by its
            // full type name.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            // By short-circuiting, ticks advances only on ticks that find the dialog visible; it
            // acts when ticks becomes 10, after which ++ticks gives 11, 12 and so on, so the
            // dialog is answered once.
            if (dialog == null || !dialog.Visible || ++ticks != 10)
            {
                return;
            }
            // The non-public owner field leads from the dialog form to the FileDialog it shows,
            // whose private fields hold the file view, the name box and the Save button.
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            object fileView = typeof(FileDialog).GetField("mwfFileView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            // ChangeDirectory gets a null first argument and the recording's folder, moving the
            // view there before the name is typed.
            fileView.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(fileView, new object[] { null, Path.GetDirectoryName(path) });
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog)).Text = Path.GetFileName(path);
            var save = (System.Windows.Forms.Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            // Posting the click makes it run from the message loop after this Tick handler
            // returns, not from inside it.
            dialog.BeginInvoke((Action)save.PerformClick);
        }

        private static System.Windows.Forms.Button PlayerButton(HL7MessagePlayerControl control, string text)
        {
            // Single throws unless there is exactly one FlowLayoutPanel and exactly one button
            // with that exact caption, which fails the test.
            return control.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<System.Windows.Forms.Button>().Single(c => c.Text == text);
        }

        /// <summary>
        /// The player's status line, under the play list.
        /// </summary>
        private static string StatusLine(HL7MessagePlayerControl control)
        {
            // Takes the first Label among the control's direct children, so it is the status line
            // only while that label stays first.
            return control.Controls.OfType<System.Windows.Forms.Label>().First().Text;
        }

        private static void PumpUntil(Func<bool> condition)
        {
            // Pumps the message loop every 20 ms so timers and posted updates run; after 20
            // seconds the final Assert fails the test if the condition still does not hold.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Sends one message framed for MLLP, once the port listens, and reads the acknowledgement.
        /// </summary>
        private static string SendOverMllp(int port, string message)
        {
            TcpClient client = null;
            // Retries every 50 ms while nothing listens yet; the exception filter lets
            // SocketException escape once ten seconds have passed.
            for (DateTime end = DateTime.Now.AddSeconds(10); client == null;)
            {
                try
                {
                    client = new TcpClient("127.0.0.1", port);
                }
                catch (SocketException) when (DateTime.Now < end)
                {
                    Thread.Sleep(50);
                }
            }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                // MLLP framing: start byte 0x0B, the message, then end byte 0x1C and a carriage
                // return.
                byte[] framed = Encoding.ASCII.GetBytes("\x0B" + message + "\x1C\r");
                stream.Write(framed, 0, framed.Length);
                var acknowledgement = new StringBuilder();
                int b;
                // Reads until the end byte or a closed stream; the result keeps the leading 0x0B
                // but not the end byte or the carriage return after it.
                while ((b = stream.ReadByte()) != -1 && b != 0x1C)
                {
                    acknowledgement.Append((char)b);
                }
                return acknowledgement.ToString();
            }
        }

        private static int ReceivedCount(List<string> received)
        {
            // The peer thread adds to the same list under this lock.
            lock (received)
            {
                return received.Count;
            }
        }

        /// <summary>
        /// The MLLP peer: reads each framed message and answers an acknowledgement.
        /// </summary>
        private static void ReceiveAndAcknowledge(TcpListener listener, List<string> received, WaitHandle acknowledge = null)
        {
            try
            {
                // Accepts one connection at a time and reads every message on it before accepting
                // the next, until stopping the listener makes a catch below end the thread.
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var message = new StringBuilder();
                        int b;
                        // ReadByte returns -1 when the player closes the connection, which
                        // disposes the client and returns to AcceptTcpClient.
                        while ((b = stream.ReadByte()) != -1)
                        {
                            if (b == 0x1C)
                            {
                                // Consumes the carriage return after the end byte so it does not
                                // start the next message.
                                stream.ReadByte();
                                string text = message.ToString().TrimStart('\x0B');
                                lock (received)
                                {
                                    // Counted before WaitOne, so a test sees the message in
                                    // received while its acknowledgement is still held.
                                    received.Add(text);
                                }
                                // With no event, or a signalled one, the acknowledgement goes back
                                // at once.
                                acknowledge?.WaitOne();
                                // The same fixed accept acknowledgement answers every message,
                                // whatever its control ID.
                                byte[] ack = Encoding.ASCII.GetBytes("\x0BMSH|^~\\&|RCV|RFAC|APP|FAC|||ACK|1|P|2.5\rMSA|AA|1\r\x1C\r");
                                stream.Write(ack, 0, ack.Length);
                                // Clearing after each message lets one connection carry several
                                // messages.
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
            catch (InvalidOperationException)
            {
                // The listener stopped while the peer held an acknowledgement.
            }
        }
    }
}

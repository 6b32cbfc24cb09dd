/*
 * Sends a list of HL7 entries (message files or single message objects) to a network endpoint on a
 * worker thread, and reports progress, errors and completion through events. StartSending stores
 * the settings and starts SendMessages. SendMessages first counts the messages in files that lack
 * a count, to get a total, then walks the entries. Files are split by HL7MessageReader, which
 * calls back once per message through the reader handler; message entries are serialized and sent
 * directly. Every send goes through SendMessage, which raises Message_Sent with a running index.
 * All events are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

using Almevan.Shared.Resources;
using Almevan.Shared.Util;

using Resource = Almevan.Shared.Resources.Resource;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    public class HL7MessageSender
    {
        #region Internal

        #region Properties
        private List<HL7MessageSenderEntry> Entries { get; set; }
        private NetworkConnection NetworkConnection { get; set; }
        private Int32 ConnectionAttempt { get; set; }
        private Boolean WaitForResponse { get; set; }
        private Encoding DefaultEncoding { get; set; }

        /// <summary>
        /// Set before each entry is processed, so messages delivered by file callbacks are
        /// attributed to the right entry.
        /// </summary>
        private HL7MessageSenderEntry CurrentEntry { get; set; }
        /// <summary>
        /// Zero-based count of messages sent without error across all entries. It is reset at start
        /// and advanced only after a successful send.
        /// </summary>
        private Int32 CurrentMessageIndex { get; set; }
        /// <summary>
        /// Expected number of messages: file message counts plus one for each message entry.
        /// </summary>
        private Int32 TotalMessageCount { get; set; }
        #endregion
        #endregion

        #region Public
        public event EventHandler<HL7MessageSenderMessageEventArgs> Message_Sent;
        /// <summary>
        /// Stores the settings, resets progress and the stop flag, and starts a new thread for each
        /// call. A thread created this way is a foreground thread, so the process stays alive until
        /// sending ends.
        /// </summary>
        public void StartSending(List<HL7MessageSenderEntry> entries, NetworkConnection networkConnection,
            Int32 connectionAttempt, Boolean waitForResponse, Encoding defaultEncoding)
        {
            this.Entries = entries;
            this.NetworkConnection = networkConnection;
            this.ConnectionAttempt = connectionAttempt;
            this.WaitForResponse = waitForResponse;
            this.DefaultEncoding = defaultEncoding;

            this.CurrentMessageIndex = 0;

            // Reset here so that a StopSending from an earlier run does not cancel the new one.
            this.StopProcess = false;

            Thread thread = new Thread(this.SendMessages);
            thread.Start();
        }

        public event EventHandler<EventArgs> Finished;
        public event EventHandler<HL7MessageSenderEntryEventArgs> Entry_Changed;
        public event EventHandler<ShowErrorEventArgs> Error;

        private Boolean StopProcess { get; set; }

        /// <summary>
        /// Created on the worker thread and read by StopSending from the caller's thread, which is
        /// why it is volatile.
        /// </summary>
        private volatile HL7MessageReaderHandler _readerHandler;
        /// <summary>
        /// Unsubscribes before asking the reader to stop, so messages the reader still delivers are
        /// not sent. The flag stops the remaining entries. If the worker has not yet created the
        /// handler, only the flag takes effect.
        /// </summary>
        public void StopSending()
        {
            this.StopProcess = true;
            if (this._readerHandler != null)
            {
                this._readerHandler.SplitContentByMessage_Read -= this.HL7MessageReader_SplitContentByMessage_Read;
                this._readerHandler.RequestStop();
            }
        }
        #endregion Public

        #region Private

        /// <summary>
        /// Called for each message split from a file. Send failures are turned into Error events
        /// and not thrown back into the reader.
        /// </summary>
        private void HL7MessageReader_SplitContentByMessage_Read(Object sender, HL7MessageEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    this.SendMessage(e.MessageText);
                }
            }
            catch (Exception ex)
            {
                String gTitle = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
                String gMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblGenericError");
                this.OnError(this, new ShowErrorEventArgs(new ErrorMessage(ErrorType.Error, gTitle, gMessage, ex)));
            }
        }

        protected void OnMessage_Sent(Object sender, HL7MessageSenderMessageEventArgs e)
        {
            if (Message_Sent != null)
            {
                Message_Sent(sender, e);
            }
        }
        protected void OnFinished(Object sender, EventArgs e)
        {
            if (Finished != null)
            {
                Finished(sender, e);
            }
        }
        protected void OnEntry_Changed(Object sender, HL7MessageSenderEntryEventArgs e)
        {
            if (Entry_Changed != null)
            {
                Entry_Changed(sender, e);
            }
        }
        protected void OnError(Object sender, ShowErrorEventArgs e)
        {
            if (Error != null)
            {
                Error(sender, e);
            }
        }

        /// <summary>
        /// Body of the worker thread. The finally block always unsubscribes, restores priority and
        /// raises Finished, even after an error, a stop, or null Entries or NetworkConnection.
        /// </summary>
        private void SendMessages()
        {
            this._readerHandler = new HL7MessageReaderHandler();

            try
            {
                if (this.Entries != null && this.NetworkConnection != null)
                {
                    this._readerHandler.SplitContentByMessage_Read += this.HL7MessageReader_SplitContentByMessage_Read;

                    // Lowers the priority of the whole process while sending; the finally block
                    // sets Normal, not the earlier value.
                    Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;

                    foreach (HL7MessageSenderEntry entry in this.Entries)
                    {
                        // Counts only when no count is known (zero or less), so a count stored on
                        // the file entry is reused.
                        if (entry.IsFile && entry.File.TotalMessageQuantityInFiles <= 0)
                        {
                            entry.File.TotalMessageQuantityInFiles = HL7MessageReader.CountMessageInFile(entry.File.UsableFullName,
                                this.DefaultEncoding, String.Empty);
                        }
                    }

                    this.CurrentMessageIndex = 0;
                    // Example: two files with 10 and 5 messages plus one message entry give a
                    // total of 16.
                    this.TotalMessageCount = this.Entries.Sum(p => p.IsFile ? p.File.TotalMessageQuantityInFiles : 1);

                    foreach (HL7MessageSenderEntry entry in this.Entries)
                    {
                        // The stop flag is checked only between entries; a file in progress is
                        // stopped through the reader handler's RequestStop.
                        if (this.StopProcess)
                        {
                            break;
                        }
                        this.CurrentEntry = entry;

                        this.OnEntry_Changed(this, new HL7MessageSenderEntryEventArgs(entry));

                        if (entry.IsFile)
                        {
                            // Each message in the file reaches
                            // HL7MessageReader_SplitContentByMessage_Read through the handler
                            // subscribed above.
                            HL7MessageReader.SplitContentByMessage(entry.File.UsableFullName, this.DefaultEncoding, String.Empty, String.Empty, String.Empty, this._readerHandler);
                        }
                        else if (entry.IsMessage)
                        {
                            String message = HL7MessageWriter.WriteHL7Message(entry.Message.GetMessageObject());
                            this.SendMessage(message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String gTitle = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
                String gMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblGenericError");
                this.OnError(this, new ShowErrorEventArgs(new ErrorMessage(Shared.ErrorType.Error, gTitle, gMessage, ex)));
            }
            finally
            {
                this._readerHandler.SplitContentByMessage_Read -= this.HL7MessageReader_SplitContentByMessage_Read;
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;

                this.OnFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sends one message over a socket and reports it. Empty messages and a missing connection
        /// are skipped without advancing the index. On failure an Error event is raised and the
        /// index stays unchanged.
        /// </summary>
        private void SendMessage(String message)
        {
            try
            {
                if (!String.IsNullOrEmpty(message) && this.NetworkConnection != null)
                {
                    // Timeout is converted from seconds to milliseconds, for example 30 to 30000.
                    String messageResponse = NetworkUtil.SendHL7MessagesToOpenSocket(
                        this.NetworkConnection.Ip, this.NetworkConnection.Port, message, this.DefaultEncoding,
                        (int)this.NetworkConnection.Timeout * 1000, this.ConnectionAttempt, this.WaitForResponse);
                    // The index is reported before it is incremented, so the first message is sent
                    // as index 0 of TotalMessageCount.
                    this.OnMessage_Sent(this, new HL7MessageSenderMessageEventArgs(this.CurrentEntry, message, messageResponse, 
                        this.CurrentMessageIndex, this.TotalMessageCount));
                    this.CurrentMessageIndex++;
                }
            }
            catch (Exception ex)
            {
                String gTitle = ResourceUtil.GetResource(Resource.ResourceManager, "ttlGenericError");
                String gMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblGenericError");
                this.OnError(this, new ShowErrorEventArgs(new ErrorMessage(Shared.ErrorType.Error, gTitle, gMessage, ex)));
            }
        }
        #endregion
    }
}

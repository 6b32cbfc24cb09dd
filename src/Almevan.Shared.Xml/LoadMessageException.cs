/*
 * Exception raised while loading a message. It keeps the failing IMessage so a display file name
 * can be derived from its message pointer's open source entry.
 */
using System;

namespace Almevan.Shared.Xml
{
    public class LoadMessageException : Exception {
        public LoadMessageException(IMessage iMessage, string error, Exception innerException) : base(error, innerException) {
            IMessage = iMessage;
        }

        public IMessage IMessage { get; private set; }

        /// <summary>
        /// Returns an empty string when the message, its pointer or the pointer's source entry is
        /// missing.
        /// </summary>
        public string IMessageFilename {
            get {
                MessagePointer messagePointer = IMessage != null ? IMessage.GetMessagePointer() : null;

                if (messagePointer != null && messagePointer.OpenSourceEntry != null) {
                    return messagePointer.OpenSourceEntry.DisplayFullName;
                }

                return string.Empty;
            }
        }
    }
}

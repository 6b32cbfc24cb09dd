/*
 * Pairs either a file or a message to send with a callback object of any type. IsFile and
 * IsMessage are computed from which property is non-null. The parameterless constructor leaves
 * both false, and setting both properties makes both true.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7MessageSenderEntry
    {
        #region - Constructors -
        public HL7MessageSenderEntry()
        {
        }

        public HL7MessageSenderEntry(FileModel file, object callback)
        {
            File = file;
            Callback = callback;
        }

        public HL7MessageSenderEntry(IMessage message, object callback)
        {
            Message = message;
            Callback = callback;
        }
        #endregion

        #region - Properties -
        public FileModel File { get; set; }

        public IMessage Message { get; set; }

        public object Callback { get; set; }

        public bool IsFile
        {
            get
            {
                return File != null;
            }
        }

        public bool IsMessage
        {
            get
            {
                return Message != null;
            }
        }
        #endregion
    }
}

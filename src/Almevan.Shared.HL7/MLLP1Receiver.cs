/*
 * Reads one MLLP-framed block from a stream and returns the first data payload found in it, or
 * null if there is none; no reply is ever sent.
 */
using Almevan.Shared.Util;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Almevan.Shared.HL7
{
    public class MLLP1Receiver : ISocketReceiverReplier
    {
        public MLLP1Receiver()
        {
            Encoding = Encoding.UTF8;
        }

        public Encoding Encoding { get; set; }


        public string GetNextBlockData(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            // The decoder keeps state between calls, so a multi-byte character split across
            // single-byte reads appends nothing until its last byte arrives.
            Decoder decoder = Encoding.GetDecoder();
            byte[] oneByte = new byte[1];
            char[] chars = new char[Encoding.GetMaxCharCount(1)];
            try
            {
                // Checking after every byte stops reading right at the block end, leaving any
                // following bytes unread.
                while (stream.CanRead && !MLLPDelimiter.EndsWithEndOfBlock(sb))
                {
                    int nRead = stream.ReadByte();
                    if (nRead == -1)
                    {
                        ErrorUtil.LogDebug("  end of stream read.");
                        break;
                    }
                    oneByte[0] = (byte)nRead;
                    sb.Append(chars, 0, decoder.GetChars(oneByte, 0, 1, chars, 0));
                }
            }
            catch (Exception ex)
            {
                // Read errors are only logged; the text gathered so far is still parsed below.
                ErrorUtil.LogDebug(ex.ToString());
            }

            ErrorUtil.LogDebug(string.Format("  stream content:'{0}'", sb.ToString()));
            return MLLPDelimiter.ExtractData(sb.ToString()).FirstOrDefault();
        }

        public string SendReply(string receivedMessage, Stream stream)
        {
            // No reply to send back
            return string.Empty;
        }
    }
}

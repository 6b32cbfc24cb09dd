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
            Decoder decoder = Encoding.GetDecoder();
            try
            {
                while (stream.CanRead && !MLLPDelimiter.EndsWithEndOfBlock(sb))
                {
                    int nRead = stream.ReadByte();
                    if (nRead == -1)
                    {
                        ErrorUtil.LogDebug("  end of stream read.");
                        break;
                    }
                    byte[] oneByte = new byte[] { (byte)nRead };
                    char[] chars = new char[decoder.GetCharCount(oneByte, 0, 1)];
                    decoder.GetChars(oneByte, 0, 1, chars, 0);
                    sb.Append(chars);
                }
            }
            catch (Exception ex)
            {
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

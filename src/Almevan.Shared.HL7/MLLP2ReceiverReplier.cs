/*
 * Handles the receiving side of an MLLP exchange over a stream. GetNextBlockData reads and decodes
 * bytes until a block ends and returns the message without its framing. SendReply asks the Replier
 * for a reply, adds the block delimiters and writes it back. Both use the Encoding property, UTF-8
 * unless changed, so it must match the peer's encoding.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using System;
using System.IO;
using System.Text;

namespace Almevan.Shared.HL7
{
    public class MLLP2ReceiverReplier : ISocketReceiverReplier
    {
        public Encoding Encoding { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public EndOfLineDelimiterType SegmentDelimiter { get; set; }

        public IReplier Replier { get; set; }

        public MLLP2ReceiverReplier()
        {
            Encoding = Encoding.UTF8;
            Replier = new AckReplier();
        }

        public string SendReply(string receivedMessage, Stream stream)
        {
            // A null or empty reply writes nothing and is returned unchanged; otherwise the framed
            // text is returned.
            string responseText = Replier.CreateReplyForMessage(receivedMessage);

            if (!string.IsNullOrEmpty(responseText))
            {
                responseText = MLLPDelimiter.AddBlockDelimiters(responseText);
                byte[] reply = Encoding.GetBytes(responseText);
                stream.Write(reply, 0, reply.Length);
                stream.Flush();
            }

            return responseText;
        }

        public string GetNextBlockData(Stream stream)
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                if (stream.CanRead)
                {
                    byte[] buffer = new byte[1024];
                    // A Decoder keeps state between calls, so a multi-byte character split across
                    // two 1024-byte reads is still decoded correctly. chars is sized for the
                    // largest possible decode of one buffer.
                    Decoder decoder = Encoding.GetDecoder();
                    char[] chars = new char[Encoding.GetMaxCharCount(buffer.Length)];
                    int byteLength = 0;
                    do
                    {
                        byteLength = stream.Read(buffer, 0, buffer.Length);
                        if (byteLength > 0)
                        {
                            int charCount = decoder.GetChars(buffer, 0, byteLength, chars, 0);
                            string bytes = new string(chars, 0, charCount);
                            stringBuilder.Append(bytes);

                            // Reading stops when the decoded chunk ends with the end-of-block
                            // marker (setting byteLength to -1 ends the loop) or when Read returns
                            // 0 at end of stream.
                            if (bytes.EndsWith(MLLPDelimiter.EndOfBlock, StringComparison.Ordinal))
                            {
                                byteLength = -1;
                            }
                        }
                    }
                    while (stream.CanRead && byteLength > 0);
                }
            }
            catch (Exception ex)
            {
                // Read errors are logged at debug level, and the text gathered so far is still
                // returned after the delimiters are removed.
                ErrorUtil.LogDebug(ex.ToString());
            }

            return MLLPDelimiter.RemoveBlockDelimiters(stringBuilder.ToString());
        }
    }
}

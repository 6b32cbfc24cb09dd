/*
 * Hands reply creation to the caller-supplied CustomReply function, which must be set before
 * CreateReplyForMessage is invoked.
 */
using System;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public class CustomReplier : IReplier
    {
        public Func<string, string> CustomReply { get; set; }

        public CustomReplier() { }

        public string CreateReplyForMessage(string message)
        {
            return CustomReply(message);
        }

    }
}

/*
 * Holds a generated message together with a list of accompanying objects.
 */
using Almevan.Shared.HL7.Message;
using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    public class GeneratedMessageResult
    {
        public GeneratedMessageResult()
        {
            // Starts empty so callers can append without null checks.
            GeneratedObjects = new List<object>();
        }

        public Message.Message GeneratedMessage { get; set; }
        public List<object> GeneratedObjects { get; set; }
    }
}

/*
 * Contract for producing HL7 messages from template messages, generator rules and a configuration.
 * Results either come back as a list or go to a MessagesGeneratedCallback.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public interface IHL7MessageGenerator
    {
        /// <summary>
        /// A plain settable flag, so any holder of the generator can set or read it.
        /// </summary>
        bool Cancelled { get; set; }

        IList<Message.Message> GenerateMessages(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates, IHL7MessageGeneratorConfiguration configuration);
        void GenerateMessages(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates, IHL7MessageGeneratorConfiguration configuration, MessagesGeneratedCallback messagesGeneratedCallback);
        /// <summary>
        /// Takes the same three inputs as generation but returns IFieldGenerator rules instead of
        /// messages.
        /// </summary>
        IList<IFieldGenerator> ExtractFieldGenerators(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates, IHL7MessageGeneratorConfiguration configuration);
    }
}

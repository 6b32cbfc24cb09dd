/*
 * Declares a contract that de-identifies one message from the fields to process, the options and a
 * shared context, and returns a Message.
 */
using System.Collections.Generic;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public interface IHL7MessageDeIdentifier
    {
        Message.Message DeIdentifySingleMessage(List<DeIdentificationField> deIdentificationFields, IMessage message, DeIdentificationOptions options, GenericDeIdentificationContext context);
    }
}

using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Delegates which allows the calller of HL7MessageGenerator.GenerateMessages
    /// to receive notifications when messages have been generated..
    /// </summary>
    /// <param name="generatedMessageResults">A list of ordered results which contains generated messages and any exception</param>
    public delegate void MessagesGeneratedCallback(IList<GeneratedMessageResult> generatedMessageResults);
}

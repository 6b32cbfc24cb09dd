using System.Collections.Generic;

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// The MessageStructureCreatorService interface.
    /// </summary>
    public interface IMessageStructureCreatorService
    {
        /// <summary>
        /// Gets the message structure entry from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        IEnumerable<IMessageStructureEntry> GetMessageStructureEntriesFromText(string text);
        /// <summary>
        /// Gets the segment group entry from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        SegmentGroupEntry GetSegmentGroupFromText(string text);
        /// <summary>
        /// Gets the segment entry from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        SegmentEntry GetSegmentFromText(string text);

    }
}

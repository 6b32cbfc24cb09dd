namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// One span of the comparison of two texts: where it starts in each text, its length and how the texts differ there.
    /// </summary>
    public class DiffResultEntry
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DiffResultEntry"/> class.
        /// </summary>
        public DiffResultEntry(DiffResultEntryStatus status, int sourceIndex, int destinationIndex, int length)
        {
            Status = status;
            SourceIndex = sourceIndex;
            DestinationIndex = destinationIndex;
            Length = length;
        }

        #endregion

        #region Properties

        public DiffResultEntryStatus Status { get; private set; }

        public int SourceIndex { get; private set; }

        public int DestinationIndex { get; private set; }

        public int Length { get; internal set; }

        #endregion
    }
}

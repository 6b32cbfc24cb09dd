/*
 * Five file ID schemes, from UniqueID (value 0) to PaddedIntegerIndex.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FileIDType
    {
        UniqueID,
        Timestamp,
        CustomTimestamp,
        IntegerIndex,
        PaddedIntegerIndex
    }
}

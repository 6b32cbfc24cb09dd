using System.IO;

namespace Almevan.Shared
{
    /// <summary>
    /// Place of a value in the data file of a persistent dictionary: the position just after the
    /// value and its length in bytes. Two entries sharing the same place are equal.
    /// </summary>
    public class FilePosition
    {
        #region CONSTRUCTORS

        public FilePosition()
        {
        }

        public FilePosition(long position, int length)
        {
            Position = position;
            Length = length;
        }

        #endregion


        #region PROPERTIES

        public long Position { get; set; }

        public int Length { get; set; }

        #endregion


        #region METHODS

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Position);
            writer.Write(Length);
        }

        public void Deserialize(BinaryReader reader)
        {
            Position = reader.ReadInt64();
            Length = reader.ReadInt32();
        }

        public override bool Equals(object obj)
        {
            FilePosition other = obj as FilePosition;
            return other != null && other.Position == Position && other.Length == Length;
        }

        public override int GetHashCode()
        {
            return Position.GetHashCode() ^ Length.GetHashCode();
        }

        #endregion
    }
}

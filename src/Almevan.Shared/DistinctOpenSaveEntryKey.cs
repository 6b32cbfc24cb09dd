/*
 * Wraps an OpenSaveEntry so that entries can be compared or deduplicated by target. Library
 * entries match on the library file's id and other entries on the local full path. The UseLibrary
 * flag keeps the two kinds apart even when their strings happen to be equal.
 */
using System;

namespace Almevan.Shared
{
    public class DistinctOpenSaveEntryKey : IEquatable<DistinctOpenSaveEntryKey>
    {
        public DistinctOpenSaveEntryKey(OpenSaveEntry openSaveEntry)
        {
            OpenSaveEntry = openSaveEntry;

            UseLibrary = openSaveEntry.UseLibrary;
            UniqueKey = openSaveEntry.UseLibrary ? openSaveEntry.LibraryFile.Id : openSaveEntry.LocalFullName;
        }

        public OpenSaveEntry OpenSaveEntry { get; }

        private bool UseLibrary { get; }

        private string UniqueKey { get; }

        public bool Equals(DistinctOpenSaveEntryKey other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return UseLibrary == other.UseLibrary &&
                   UniqueKey == other.UniqueKey;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Requiring the exact same type means an instance of a subclass never equals an
            // instance of this class.
            return other.GetType() == GetType() && Equals((DistinctOpenSaveEntryKey)other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes both fields in the same way, so keys that are equal always hash alike. The
                // unchecked block lets the multiplication wrap instead of throwing.
                return (UseLibrary.GetHashCode() * 397) ^ UniqueKey.GetHashCode();
            }
        }
    }
}

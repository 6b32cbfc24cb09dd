/*
 * A byte-array serializer that reports which types it handles; deserializing also takes a version
 * string.
 */
using System;

namespace Almevan.Shared
{
    public interface IPersistentSerializationProvider
    {
        bool CanProcessType(Type type);

        byte[] Serialize<T>(T value);

        T Deserialize<T>(byte[] byteArray, string version);
    }
}

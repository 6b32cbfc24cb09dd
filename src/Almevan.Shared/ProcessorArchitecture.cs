/*
 * Processor architectures: Unknown as the default, 32-bit, 64-bit and Itanium 64-bit.
 */
namespace Almevan.Shared
{
    public enum ProcessorArchitecture
    {
        Unknown,
        Bit32,
        Bit64,
        Itanium64
    }
}

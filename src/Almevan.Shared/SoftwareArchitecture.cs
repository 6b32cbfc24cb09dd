/*
 * Software bitness: Unknown as the default, 32-bit or 64-bit.
 */
namespace Almevan.Shared
{
    public enum SoftwareArchitecture
    {
        Unknown,
        Bit32,
        Bit64,
    }
}

/*
 * Three diff levels named by speed: fast, medium and slow.
 */
namespace Almevan.Shared
{
    public enum DiffLevel
    {
        Fast,
        Medium,
        Slow,
    }
}

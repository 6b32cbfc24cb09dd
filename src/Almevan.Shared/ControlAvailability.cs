/*
 * Three states for a control: hidden, shown but disabled, or available.
 */
namespace Almevan.Shared
{
    public enum ControlAvailability
    {
        Hidden,
        Disabled,
        Available
    }
}

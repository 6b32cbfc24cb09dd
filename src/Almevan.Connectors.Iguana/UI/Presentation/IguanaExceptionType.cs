/*
 * Classifies failures into fixed kinds; Other, listed first, is the zero default value.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum IguanaExceptionType
    {
        Other,
        Unauthorized,
        UnreachableServer,
        InvalidFormat,
        CannotReadData,
        CannotComplyWithOperation
    }
}

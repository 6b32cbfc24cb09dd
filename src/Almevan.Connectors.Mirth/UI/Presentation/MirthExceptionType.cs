/*
 * A four-valued enum classifying Mirth exceptions; Other is its default value, zero.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum MirthExceptionType
    {
        Other,        
        Sql,
        Database,
        Internal
    }
}

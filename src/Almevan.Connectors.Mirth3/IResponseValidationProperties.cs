namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the response validation properties of a Mirth data type ("responseValidationProperties").
    /// </summary>
    public interface IResponseValidationProperties
    {
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the response generation properties of a Mirth data type ("responseGenerationProperties").
    /// </summary>
    public interface IResponseGenerationProperties
    {
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the deserialization properties of a Mirth data type ("deserializationProperties").
    /// </summary>
    public interface IDeserializationProperties
    {
    }
}

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the serialization properties of a Mirth data type ("serializationProperties").
    /// </summary>
    public interface ISerializationProperties
    {
    }
}

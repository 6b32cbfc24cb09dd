namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the data type properties of a transformer's inbound or outbound side ("inboundProperties"/"outboundProperties" of a Mirth channel).
    /// </summary>
    public interface ITransformerProperties
    {
    }
}

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// Marks an element of a message (field, component or sub-component) used as an instance of a data type.
    /// </summary>
    public interface IDataTypeInstance
    {
    }
}

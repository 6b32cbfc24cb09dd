namespace Almevan.Shared.HL7.Specification
{
    public enum FieldType
    {
        Field,
        Component,
        SubComponent
    }
}

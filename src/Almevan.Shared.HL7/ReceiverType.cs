namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Enumerator for the different reading methods.
    /// </summary>
    public enum ReceiverType
    {
        MLLPr1,
        MLLPr2
    }
}

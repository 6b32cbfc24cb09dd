namespace Almevan.Shared.HL7
{
    public class MessageSelectionArgs : System.EventArgs
    {
    }
}

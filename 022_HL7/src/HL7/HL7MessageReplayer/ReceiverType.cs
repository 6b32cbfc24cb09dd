namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Enumerator for the different reading methods.
    /// </summary>
    public enum ReceiverType
    {
        MLLPr1,
        MLLPr2,
        AutoIdentify,
        Automatic,
        File,
        HL7,
        Hl7,
        Hl7v2,
        LLP,
        Listener,
        MLLP,
        MLLP1,
        MLLP2,
        Message,
        Receiver,
        Server,
        ServerChannel,
        SingleMessageReceiver,
        Sync,
        SynchronousMllp,
        TCPIP
    }
}

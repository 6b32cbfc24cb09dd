namespace Almevan.Shared
{
    public enum ApplicationCode
    {
        Pinpoint,
        Conformance,
        Test,
        Cloak,
        CloakWebService,
        CloakLive,
        Reader,
        Server,
        ServerAdmin,
        ServerConsole,
        MessagePlayer,
        Workgroup,
        Web,
        LicenseManager,
        MirthChannelMonitor,
        HL7WebService,
        ValidateLive,
        WebReference,
        MessageCompare,
        MessageMaker
    }
}

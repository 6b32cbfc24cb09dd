namespace Almevan.Shared.Table
{
    public enum TableType
    {
        All,
        HL7,
        User,
        Local,
        PreLoaded,
        EXTERNAL_URL,
        External,
        GlobalPreLoaded,
        HL7Standard,
        Hl7,
        ICD,
        LocalUser,
        USER,
        UserDefined
    }
}

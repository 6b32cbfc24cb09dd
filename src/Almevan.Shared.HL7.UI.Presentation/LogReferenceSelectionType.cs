namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum LogReferenceSelectionType
    {
        Specification,
        File,
        FileOrDatabase,
        DatabaseOrFile,
        SpecificationVsSpecification,
        SpecificationVsFile,
        SpecificationVsSpecificationOrFile,
        SpecificationVsFileOrSpecification,
        MessagesVsMessages,
        CurrentLog,

        // Cloak's and Pinpoint's log, of files or a database
        xml = FileOrDatabase,
        OpenedFiles = FileOrDatabase,

        // Names of older gap-analysis files (read by their readers): the same two sides under earlier names
        Profile = Specification,
        ProfileComparison = Specification,
        ActualLibrarySpecification = Specification,
        CompareTwoHL7ValidationProfiles = Specification,
        SpecificationProfile = Specification,
        PrivateSpecification = Specification,
        Document = Specification,
        Library = Specification,
        QUERY = Specification,
        WQuery = Specification,
        LogFile = File,
        LOG_FILE = File,
        Files = File,
        WFile = File,
        MessageFiles = File,
        LogDirectory = File,
        CompareTwoHL7FileMessages = File,
        HL7FileUsingUserProfile = File,
        LibrarySpecificationAndLogFile = File
    }    
}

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
        xml,
        OpenedFiles,
        CurrentLog
    }    
}

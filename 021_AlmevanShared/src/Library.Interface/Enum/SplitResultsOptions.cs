namespace Almevan.Shared
{
  public enum SplitResultsOptions
  {
    InitialFileStructure,
    CustomizedSize,
    MessageCount,
    NoSplit,
    FileStructure,
    MaximumFileSize,
    NumberMessagePerFile,
    OneFolderPerFilter,
    OneFolderPerTriggerAndAllInOneFile,
    OneMessagePerFile,
    SplitByMessageCount,
    SplitByMessageLogFile,
    SplitBySize
  }
}

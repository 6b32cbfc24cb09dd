/*
 * Ways to split results; InitialFileStructure is the default, zero.
 */
namespace Almevan.Shared
{
  public enum SplitResultsOptions
  {
    InitialFileStructure,
    CustomizedSize,
    MessageCount,
    NoSplit,
    OneFolderPerFilter,
    OneFolderPerTriggerAndAllInOneFile
  }
}

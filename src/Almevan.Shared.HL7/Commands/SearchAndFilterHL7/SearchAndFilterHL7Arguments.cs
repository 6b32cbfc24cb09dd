/*
 * Carries the parsed options of a search-and-filter run, which the command reads to find the
 * rules, profile, sources and output and to choose how results are split.
 */
namespace Almevan.Shared.HL7.Commands.SearchAndFilterHL7
{
  public class SearchAndFilterHL7Arguments
  {
    public string ConformanceProfilePath { get; set; }
    public string SearchAndFilterRulesPath { get; set; }
    /// <summary>
    /// Read as a folder under InitialFileStructure; otherwise read as a file whose parent folder
    /// gets created.
    /// </summary>
    public string ResultPath { get; set; } = ".\\result.txt";
    public SplitResultsOptions SplitResultType { get; set; } = SplitResultsOptions.NoSplit;
    public int SplitResultTypeArgument { get; set; } = 1;
    public System.Collections.Generic.List<string> SourceFiles { get; } = new System.Collections.Generic.List<string>();
    public string MessageBeginningDelimiter { get; set; } = string.Empty;
    public string MessageEndingDelimiter { get; set; } = string.Empty;
    public string SegmentEndingDelimiter { get; set; } = string.Empty;
  }
}

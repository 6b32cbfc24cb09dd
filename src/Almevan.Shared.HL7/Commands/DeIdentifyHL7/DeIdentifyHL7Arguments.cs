/*
 * Carries the options of a de-identification run as settable properties. The result path, split
 * mode and split argument start with defaults, the three delimiter strings start empty, and the
 * file list starts as an empty list.
 */
namespace Almevan.Shared.HL7.Commands.DeIdentifyHL7
{
  public class DeIdentifyHL7Arguments
  {
    public string ConformanceProfilePath { get; set; }
    public string DeIdentificationSettingsPath { get; set; }
    public string PersistentDictionaryPath { get; set; }
    public string DeIdentificationResultPath { get; set; } = ".\\result.txt";
    public SplitResultsOptions DeIdentificationResultType { get; set; } = SplitResultsOptions.NoSplit;
    public int DeIdentificationResultTypeArgument { get; set; } = 1;
    public DeIdentificationOptions DeIdentificationOptions { get; set; }
    /// <summary>
    /// Get-only, so callers add paths to this list rather than replace it.
    /// </summary>
    public System.Collections.Generic.List<string> Files { get; } = new System.Collections.Generic.List<string>();
    public string MessageBeginningDelimiterRegex { get; set; } = string.Empty;
    public string MessageEndingDelimiterRegex { get; set; } = string.Empty;
    public string SegmentEndingDelimiterRegex { get; set; } = string.Empty;
  }
}

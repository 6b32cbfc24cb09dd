/*
 * Runs the search-and-filter command. It parses the arguments, loads the filter rules and the
 * conformance profile, and prepares the output location. It then streams the messages of each
 * source file through the filter and writes each kept message back out as HL7 text. One file
 * writer is shared across all source files and is told before each file's messages that a new
 * source file begins. The output folder is created before the writer is opened, and the writer
 * stays open until the loop over the source files ends.
 */
using Almevan.Shared.Adapters;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using System.IO;

namespace Almevan.Shared.HL7.Commands.SearchAndFilterHL7
{
  public class SearchAndFilterHL7Command : ISearchAndFilterHL7Command
  {
    private readonly ISearchAndFilterHL7ArgumentsParser _argumentsParser;
    private readonly IHL7MessageReaderAdapter _HL7MessageReader;
    private readonly IFileAdapter _fileAdapter;

    /// <summary>
    /// Wires in the concrete parser, message reader and file adapter; the parser gets its own file
    /// adapter instance.
    /// </summary>
    public SearchAndFilterHL7Command() : this(new SearchAndFilterHL7ArgumentsParser(new FileAdapter()),
      new HL7MessageReaderAdapter(), new FileAdapter())
    {
    }

    public SearchAndFilterHL7Command(ISearchAndFilterHL7ArgumentsParser argumentsParser, IHL7MessageReaderAdapter HL7MessageReader, IFileAdapter fileAdapter)
    {
      _argumentsParser = argumentsParser;
      _HL7MessageReader = HL7MessageReader;
      _fileAdapter = fileAdapter;
    }

    public string Name
    {
      get { return "Search-And-Filter-HL7"; }
    }

    public void Execute(string[] args)
    {
      var arguments = _argumentsParser.ParseArguments(args);
      var filterPreferences =
        LogFilterSelectorPreferenceUtil.LoadLogFilterSelectorPreference(arguments.SearchAndFilterRulesPath);

      SpecificationDefinition specification = SpecificationDefinitionUtil
        .LoadSpecificationDefinitionPackage(arguments.ConformanceProfilePath);

      CreateResultPathDirectory(arguments);
      // The writer is disposed at the end of this block, also when an exception is thrown, so it
      // is released after the last source file.
      using (IFileWriter fileWriter = GetFileWriter(arguments))
      {
        int index = 0;

        // The counter is pre-incremented, so with three sources the log reads 1 of 3, 2 of 3, 3 of
        // 3.
        foreach (string filePath in arguments.SourceFiles)
        {
          ErrorUtil.Info(
            $"Processing file {++index} of {arguments.SourceFiles.Count}, filename: {filePath}");

          fileWriter.IncrementFile(new OpenSaveEntry(filePath));
          // Each message the filter keeps is handed to SaveMessage, which writes it to the shared
          // writer.
          HL7MessageFilter.FilterMessages(
            _HL7MessageReader.LoadMessagePointersFromFile(filePath.ToString()),
            filterPreferences.DataFilters,
            specification, 
            false,
            message => SaveMessage(message, fileWriter));
        }
      }
      ErrorUtil.Info("Filtering completed!");
    }

    public string GetHelp()
    {
      return $@"
** {Name} **

e.g. {Name} C:\first-document.hl7 D:\second-document.hl7 -sfr <or> -SearchAndFilterRules ""C:\MySearchAndFilterRules.cxf"" [-cp <or> -ConformanceProfile ""C:\HL7Reference\HL7 v2.5.1.cxp""] [-r <or> -Results ""D:\results.hl7""] [-rt <or> -ResultType ""MessageCount 100""] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to Search And Filter (can also be folders).
-sfr [required]  : Search-and-filter rules file path.
-cp  [optional]  : Conformance Profile file path. Required if SearchAndFilterRules need reference to the spec.
-r   [optional]  : Result file path. [default: .\result.txt].
-rt  [optional]  : Result format type: 'InitialFileStructure' to reflect the initial file structure (-r is required for InitialFileStructure. The -r value has to be a folder)
                                       'CustomizedSize' to split by file size, in MB, followed by the size amount (The -r value has to be a file)
                                       'MessageCount' to split by message count, followed by the amount (The -r value has to be a file)
                                       'NoSplit' to save the result to a single file (default value) (The -r value has to be a file)
-lp  [optional]  : Logs file path.

";
    }

    /// <summary>
    /// Under InitialFileStructure, ResultPath is itself the folder. In other modes it is a file, so
    /// only its parent is created; for example, D:\out\results.hl7 creates D:\out. Both calls leave
    /// an existing folder in place.
    /// </summary>
    private void CreateResultPathDirectory(SearchAndFilterHL7Arguments arguments)
    {
      if (arguments.SplitResultType == SplitResultsOptions.InitialFileStructure)
      {
        Directory.CreateDirectory(arguments.ResultPath);
      }
      else
      {
        Directory.GetParent(arguments.ResultPath).Create();
      }
    }

    private void SaveMessage(Message.Message message, IFileWriter fileWriter)
    {
      string filteredMessageString = HL7MessageWriter.WriteHL7Message(message);
      fileWriter.WriteEntry(filteredMessageString);
    }

    /// <summary>
    /// The split mode picks the writer kind, and SplitResultTypeArgument is passed for both numeric
    /// parameters, for example 100 with MessageCount.
    /// </summary>
    private IFileWriter GetFileWriter(SearchAndFilterHL7Arguments arguments)
    {
      return FileWriterFactory.GetFileWriter(arguments.SplitResultType, new OpenSaveEntry(arguments.ResultPath),
        arguments.SplitResultTypeArgument, arguments.SplitResultTypeArgument);
    }

  }
}

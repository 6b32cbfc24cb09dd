/*
 * Parses command-line tokens into a SearchAndFilterHL7Arguments object. Recognised switches take
 * the following token as their value, and any other token is added as a source file, or as every
 * file under it if it is a directory. Once the scan ends, the parsed values are validated in a
 * fixed order, and the first failure throws an ArgumentException. The checks are, in order, that
 * the conformance profile exists when one is given, that InitialFileStructure output does not
 * point at an existing file, and that the rules file is given and exists.
 */
using System;
using Almevan.Shared.Adapters;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Commands.SearchAndFilterHL7
{
  public class SearchAndFilterHL7ArgumentsParser : ISearchAndFilterHL7ArgumentsParser
  {
    // -------
    // Options
    // -------

    public const string CONFORMANCE_PROFILE_SWITCH = "-ConformanceProfile";
    /// <summary>
    /// Switches are matched exactly and case-sensitively. Many of them are spelled the same as in
    /// the de-identification parser.
    /// </summary>
    public const string CONFORMANCE_PROFILE_SHORT_SWITCH = "-cp";
    public const string SEARCH_AND_FILTER_RULES = "-SearchAndFilterRules";
    public const string SEARCH_AND_FILTER_RULES_SHORT_SWITCH = "-sfr";

    public const string RESULT_SWITCH = "-Results";
    public const string RESULT_SHORT_SWITCH = "-r";

    public const string LOGS_FILE_SWITCH = "-LogsFilePath";
    public const string LOGS_FILE_SHORT_SWITCH = "-lp";

    public const string SPLIT_RESULT_TYPE_SWITCH = "-ResultType";
    public const string SPLIT_RESULT_TYPE_SHORT_SWITCH = "-rt";

    public const string MESSAGE_BEGINNING_DELIMITER_SWITCH = "-MessageBeginningDelimiter";
    public const string MESSAGE_BEGINNING_DELIMITER_SHORT_SWITCH = "-mbd";

    public const string MESSAGE_ENDING_DELIMITER_SWITCH = "-MessageEndingDelimiter";
    public const string MESSAGE_ENDING_DELIMITER_SHORT_SWITCH = "-med";

    public const string SEGMENT_ENDING_DELIMITER_SWITCH = "-SegmentEndingDelimiter";
    public const string SEGMENT_ENDING_DELIMITER_SHORT_SWITCH = "-sed";

    /// <summary>
    /// Used both to sort input tokens and to check the paths during validation.
    /// </summary>
    private readonly IFileAdapter _fileAdapter;

    public SearchAndFilterHL7ArgumentsParser(IFileAdapter fileAdapter)
    {
      _fileAdapter = fileAdapter;
    }
    
    /// <summary>
    /// If a switch is repeated, the last value wins. Source files accumulate, duplicates included.
    /// </summary>
    public SearchAndFilterHL7Arguments ParseArguments(string[] args)
    {
      var ret = new SearchAndFilterHL7Arguments();

      // Arguments
      for (int i = 0; i < args.Length;)
      {
        // Start position of this token, compared after the switch to guarantee that the loop makes
        // progress.
        int argIndex = i;
        string arg = args[i];
        switch (arg)
        {
          case CONFORMANCE_PROFILE_SWITCH:
          case CONFORMANCE_PROFILE_SHORT_SWITCH:
            {
              // A trailing switch with no value leaves i unchanged here, and the progress check
              // below then skips it.
              if (args.Length > i + 1)
              {
                string argValue = args[i + 1];
                ret.ConformanceProfilePath = argValue;
                i += 2;
                break;
              }
              break;
            }
            case SEARCH_AND_FILTER_RULES:
            case SEARCH_AND_FILTER_RULES_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  ret.SearchAndFilterRulesPath = argValue;
                  i += 2;
                  break;
                }
                break;
              }
          case RESULT_SWITCH:
          case RESULT_SHORT_SWITCH:
            {
              if (args.Length > i + 1)
              {
                string argValue = args[i + 1];
                ret.ResultPath = argValue;
                i += 2;
                break;
              }
              break;
            }
          case SPLIT_RESULT_TYPE_SWITCH:
          case SPLIT_RESULT_TYPE_SHORT_SWITCH:
          {
            if (args.Length > i + 1)
            {
              string argValue = args[i + 1];
              // NoSplit is passed as the fallback for an unrecognised result type.
              ret.SplitResultType = EnumUtil.TryParse(argValue, SplitResultsOptions.NoSplit);

              if (ret.SplitResultType == SplitResultsOptions.MessageCount ||
                  ret.SplitResultType == SplitResultsOptions.CustomizedSize)
              {
                // The size or count token is optional and is consumed only if it parses as an int.
                // For "-rt CustomizedSize 10" the argument is 10 and i moves by 3. A non-numeric
                // next token is left to be read as a source path.
                if (args.Length > i + 2 && int.TryParse(args[i + 2], out _))
                {
                  ret.SplitResultTypeArgument = FormatUtil.TryParseInt(args[i + 2], 1);
                  ++i;
                }
              }

              i += 2;
              break;
            }
            break;
          }
          case MESSAGE_BEGINNING_DELIMITER_SWITCH:
          case MESSAGE_BEGINNING_DELIMITER_SHORT_SWITCH:
            {
              if (args.Length > i + 1)
              {
                string argValue = args[i + 1];
                ret.MessageBeginningDelimiter = argValue;         
                i += 2;
                break;
              }
              break;
            }
            case MESSAGE_ENDING_DELIMITER_SWITCH:
            case MESSAGE_ENDING_DELIMITER_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  ret.MessageEndingDelimiter = argValue;
                  i += 2;
                  break;
                }
                break;
              }
            case SEGMENT_ENDING_DELIMITER_SWITCH:
            case SEGMENT_ENDING_DELIMITER_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  ret.SegmentEndingDelimiter = argValue;
                  i += 2;
                  break;
                }
                break;
              }
            case LOGS_FILE_SWITCH:
            case LOGS_FILE_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  // The log path is swallowed so it is not taken as a source file. It is not
                  // stored.
                  i += 2;
                  break;
                }
                break;
              }
            default:
          {
            // Tokens that are neither an existing directory nor an existing file are ignored
            // without error.
            if (_fileAdapter.IsDirectory(arg))
              ret.SourceFiles.AddRange(_fileAdapter.GetFiles(arg, "*",
                System.IO.SearchOption.AllDirectories));
            else if (_fileAdapter.FileExists(arg))
              ret.SourceFiles.Add(arg);

            i++;
            break;
          }
        }

        // Forces the loop forward when no case consumed the token, such as a switch with no value
        // at the end.
        if (i == argIndex)
          ++i;
      }

      // An empty or missing conformance profile is allowed. A profile path that is given must name
      // an existing file.
      if ((!String.IsNullOrEmpty(ret.ConformanceProfilePath)) &&
          (!_fileAdapter.FileExists(ret.ConformanceProfilePath)))
      {
        throw new ArgumentException(
          "The provided conformance profile file does not exist. Please set a valid file : -cp [Path]");
      }

      if (ret.SplitResultType == SplitResultsOptions.InitialFileStructure)
        // The 'InitialFileStructure' result type requires to have a folder path
      {
        // This check rejects only a path that is an existing file. A path that does not exist yet
        // passes.
        if (_fileAdapter.FileExists(ret.ResultPath))
        {
          throw new ArgumentException(
            $"The result path for this result type has to be a folder: {RESULT_SHORT_SWITCH} [/Folder/] {SPLIT_RESULT_TYPE_SHORT_SWITCH} [{ret.SplitResultType}]");
        }
      }

      // The rules path is the one mandatory switch, and it is checked before its existence so the
      // error says which problem it is.
      if (String.IsNullOrEmpty(ret.SearchAndFilterRulesPath))
      {
        throw new ArgumentException(
          "The search and filter rules path is required for this command. Please set a valid file : -sfr [C:\\MySearchAndFilterRules.cxd]");
      }

      // This check runs last, so a missing profile or a bad result path is reported first.
      if (!_fileAdapter.FileExists(ret.SearchAndFilterRulesPath))
      {
        throw new ArgumentException(
          "The provided search and filter rules path is does not exist. Please set a valid file : -sfr [C:\\MySearchAndFilterRules.cxd]");
      }

      // Reached only when every check above has passed.
      return ret;
    }
  }
}

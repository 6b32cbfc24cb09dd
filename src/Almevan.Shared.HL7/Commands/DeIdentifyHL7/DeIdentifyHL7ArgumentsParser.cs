/*
 * Turns a command-line argument array into a DeIdentifyHL7Arguments object by scanning the tokens
 * left to right. A recognised switch takes the token after it as its value. Any other token is
 * treated as an input path: a directory adds every file beneath it, and an existing file adds
 * itself. The options switch value is split into flags that are combined with bitwise OR. Nothing
 * is checked after the scan, so missing or invalid paths are left for the caller to deal with.
 */
using System;
using System.Linq;
using Almevan.Shared.Adapters;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Commands.DeIdentifyHL7
{

  public class DeIdentifyHL7ArgumentsParser : IDeIdentifyHL7ArgumentsParser
  {
    // -------
    // Options
    // -------

    public const string CONFORMANCE_PROFILE_SWITCH = "-ConformanceProfile";
    /// <summary>
    /// Long and short forms share a case label and set the same property. Matching is exact and
    /// case-sensitive, so "-CP" is not a switch and falls to the path branch.
    /// </summary>
    public const string CONFORMANCE_PROFILE_SHORT_SWITCH = "-cp";

    public const string DE_IDENTIFICATION_RULES_SWITCH = "-DeIdentificationRules";
    public const string DE_IDENTIFICATION_SETTINGS_SWITCH = "-DeIdentificationSettings";
    public const string DE_IDENTIFICATION_SETTINGS_SHORT_SWITCH = "-de";

    public const string PERSISTED_IDENTITIES_SWITCH = "-PersistedIdentities";
    public const string PERSISTED_IDENTITIES_SHORT_SWITCH = "-pi";

    public const string DE_IDENTIFICATION_RESULT_SWITCH = "-Results";
    public const string DE_IDENTIFICATION_RESULT_SHORT_SWITCH = "-r";

    public const string DE_IDENTIFICATION_RESULT_TYPE_SWITCH = "-ResultType";
    public const string DE_IDENTIFICATION_RESULT_TYPE_SHORT_SWITCH = "-rt";

    public const string OPTIONS_SWITCH = "-Options";
    public const string OPTIONS_SHORT_SWITCH = "-opt";

    public const string MESSAGE_BEGINNING_DELIMITER_SWITCH = "-MessageBeginningDelimiter";
    public const string MESSAGE_BEGINNING_DELIMITER_SHORT_SWITCH = "-mbd";

    public const string MESSAGE_ENDING_DELIMITER_SWITCH = "-MessageEndingDelimiter";
    public const string MESSAGE_ENDING_DELIMITER_SHORT_SWITCH = "-med";

    public const string SEGMENT_ENDING_DELIMITER_SWITCH = "-SegmentEndingDelimiter";
    public const string SEGMENT_ENDING_DELIMITER_SHORT_SWITCH = "-sed";

    public const string LOGS_FILE_SWITCH = "-LogsFilePath";
    public const string LOGS_FILE_SHORT_SWITCH = "-lp";

    /// <summary>
    /// Used only to sort non-switch tokens into directories, existing files or ignored tokens.
    /// </summary>
    private readonly IFileAdapter _fileAdapter;

    public DeIdentifyHL7ArgumentsParser(IFileAdapter fileAdapter)
    {
      _fileAdapter = fileAdapter;
    }

    /// <summary>
    /// If a switch is repeated, its later value overwrites the earlier one. Input files only
    /// accumulate, so a file named twice, or reached through two directories, is added twice.
    /// </summary>
    public DeIdentifyHL7Arguments ParseArguments(string[] args)
    {
      var ret = new DeIdentifyHL7Arguments();

      // Arguments
      for (int i = 0; i < args.Length;)
      {
        // Records where this token started, so the check after the switch can tell whether the
        // case advanced i.
        int argIndex = i;
        string arg = args[i];
        switch (arg)
        {
          case CONFORMANCE_PROFILE_SWITCH:
          case CONFORMANCE_PROFILE_SHORT_SWITCH:
            {
              // A switch given as the last token has no value. It is skipped without effect, and
              // the progress check below moves past it.
              if (args.Length > i + 1)
              {
                string argValue = args[i + 1];
                ret.ConformanceProfilePath = argValue;
                i += 2;
                break;
              }
              break;
            }
          // All three spellings, including "-DeIdentificationRules", fill the same settings path.
          case DE_IDENTIFICATION_RULES_SWITCH:
          case DE_IDENTIFICATION_SETTINGS_SWITCH:
          case DE_IDENTIFICATION_SETTINGS_SHORT_SWITCH:
            {
              if (args.Length > i + 1)
              {
                string argValue = args[i + 1];
                ret.DeIdentificationSettingsPath = argValue;
                i += 2;
                break;
              }
              break;
            }
            case PERSISTED_IDENTITIES_SWITCH:
            case PERSISTED_IDENTITIES_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  ret.PersistentDictionaryPath = argValue;
                  i += 2;
                  break;
                }
                break;
              }
            case DE_IDENTIFICATION_RESULT_SWITCH:
            case DE_IDENTIFICATION_RESULT_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  ret.DeIdentificationResultPath = argValue;          
                  i += 2;
                  break;
                }
                break;
              }
            case DE_IDENTIFICATION_RESULT_TYPE_SWITCH:
            case DE_IDENTIFICATION_RESULT_TYPE_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  string argValue = args[i + 1];
                  // EnumUtil.TryParse is given NoSplit as its fallback value.
                  ret.DeIdentificationResultType = EnumUtil.TryParse(
                    argValue,
                    SplitResultsOptions.NoSplit);

                  // Handle 'CustomizedSize' or 'MessageCount' special case
                  if (ret.DeIdentificationResultType == SplitResultsOptions.MessageCount ||
                      ret.DeIdentificationResultType == SplitResultsOptions.CustomizedSize)
                  {
                    // Result Type complementary argument specified
                    if (args.Length > i + 2 && int.TryParse(args[i + 2], out _))
                    {
                      ret.DeIdentificationResultTypeArgument = FormatUtil.TryParseInt(args[i + 2], 1);
                      // This adds the extra step for the count token on top of the i += 2 below.
                      ++i;
                    }
                  }

                  i += 2;
                  break;
                }
                break;
              }
            case OPTIONS_SWITCH:
            case OPTIONS_SHORT_SWITCH:
              {
                if (args.Length > i + 1)
                {
                  var argValue = args[i + 1];
                  // The whole value is one token, so several options must be joined with '|'
                  // rather than spaces.
                  ret.DeIdentificationOptions = ParseOptions(argValue);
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
                  ret.MessageBeginningDelimiterRegex = argValue;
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
                  ret.MessageEndingDelimiterRegex = argValue;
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
                  ret.SegmentEndingDelimiterRegex = argValue;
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
                  // The log path is consumed so it is not mistaken for an input file, but its
                  // value is not stored.
                  i += 2;
                  break;
                }
                break;
              }
            default:
          {
            // A token that is neither a directory nor an existing file is dropped silently. A
            // misspelled switch is dropped the same way.
            if (_fileAdapter.IsDirectory(arg))
              ret.Files.AddRange(_fileAdapter.GetFiles(arg, "*",
                System.IO.SearchOption.AllDirectories));
            else if (_fileAdapter.FileExists(arg))
              ret.Files.Add(arg);

            i++;
            break;
          }
        }

        // Without this step, a switch with no value at the end would leave i unchanged and the
        // loop would never end.
        if (i == argIndex)
          ++i;
      }

      return ret;
    }

    private DeIdentificationOptions ParseOptions(string argValue)
    {
      // Each '|'-separated piece is parsed on its own, and a piece that does not parse falls back
      // to None. For example, "A|B" yields A | B.
      return argValue.Split('|')
        .Select(x => EnumUtil.TryParse(x, DeIdentificationOptions.None))
        .Aggregate(DeIdentificationOptions.None, (current, option) => current | option);
    }
  }
}

/*
 * Turns command-line tokens into a DeIdentifyXmlArguments by walking the array once with an index.
 * Each recognized switch, in its long or short form, takes the next token as its value and moves
 * the index past both. Any other token is treated as a path and expanded into input files through
 * the injected file adapter. Tokens are matched exactly and case-sensitively, and no errors are
 * raised, so unknown or incomplete input is simply dropped.
 */
using System.IO;
using Almevan.Shared.Adapters;

namespace Almevan.Shared.Xml.Commands.DeIdentifyXml
{
    public class DeIdentifyXmlArgumentsParser : IDeIdentifyXmlArgumentsParser
    {
        /// <summary>
        /// Each setting has a long and a short switch, and both spellings fall into the same case
        /// below.
        /// </summary>
        public const string CONFORMANCE_PROFILE_SWITCH = "-ConformanceProfile";
        public const string CONFORMANCE_PROFILE_SHORT_SWITCH = "-cp";

        public const string DE_IDENTIFICATION_RULES_SWITCH = "-DeIdentificationRules";
        public const string DE_IDENTIFICATION_RULES_SHORT_SWITCH = "-de";

        public const string PERSISTED_IDENTITIES_SWITCH = "-PersistedIdentities";
        public const string PERSISTED_IDENTITIES_SHORT_SWITCH = "-pi";

        public const string DE_IDENTIFICATION_RESULT_SWITCH = "-Results";
        public const string DE_IDENTIFICATION_RESULT_SHORT_SWITCH = "-r";

        public const string LOGS_FILE_SWITCH = "-LogsFilePath";
        public const string LOGS_FILE_SHORT_SWITCH = "-lp";

        private readonly IFileAdapter _fileAdapter;

        public DeIdentifyXmlArgumentsParser(
            IFileAdapter fileAdapter
        )
        {
            _fileAdapter = fileAdapter;
        }

        public DeIdentifyXmlArguments ParseArguments(
            string[] args
        )
        {
            var arguments = new DeIdentifyXmlArguments();
            // Every case advances i itself, by one or two, so the loop must not increment it.
            var i = 0;

            while (i < args.Length)
            {
                var current = args[i];
                switch (current)
                {
                    case CONFORMANCE_PROFILE_SWITCH:
                    case CONFORMANCE_PROFILE_SHORT_SWITCH:
                        // A switch that is the last token has no value, so it is stepped over and
                        // the property keeps its earlier value, or null if it was never set.
                        // Otherwise the next token is taken whatever it is: for "-cp -r x" the
                        // profile path becomes "-r", and "x" is then read as a file.
                        if (args.Length <= i + 1)
                        {
                            i++;
                            break;
                        }

                        var conformanceProfilePath = args[i + 1];
                        // If a switch is repeated, each later value overwrites the earlier one, so
                        // the last occurrence wins.
                        arguments.ConformanceProfilePath = conformanceProfilePath;
                        i += 2;
                        break;

                    case DE_IDENTIFICATION_RULES_SWITCH:
                    case DE_IDENTIFICATION_RULES_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i++;
                            break;
                        }

                        var deIdentificationRulesPath = args[i + 1];
                        arguments.DeIdentificationRulesPath = deIdentificationRulesPath;
                        i += 2;
                        break;

                    case PERSISTED_IDENTITIES_SWITCH:
                    case PERSISTED_IDENTITIES_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i++;
                            break;
                        }

                        var persistentDictionaryPath = args[i + 1];
                        arguments.PersistentDictionaryPath = persistentDictionaryPath;
                        i += 2;
                        break;

                    case DE_IDENTIFICATION_RESULT_SWITCH:
                    case DE_IDENTIFICATION_RESULT_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i++;
                            break;
                        }

                        var deIdentificationResultPath = args[i + 1];
                        arguments.DeIdentificationResultPath = deIdentificationResultPath;
                        i += 2;
                        break;

                    // The log path value is consumed so it is not mistaken for an input file, but
                    // it is not stored in the arguments.
                    case LOGS_FILE_SWITCH:
                    case LOGS_FILE_SHORT_SWITCH:
                        if (args.Length <= i + 1)
                        {
                            i++;
                            break;
                        }

                        i += 2;
                        break;

                    default:
                        // A directory adds every file beneath it at any depth. A path to an
                        // existing file is added as given. Anything else, including an
                        // unrecognized switch, is skipped. Files reached twice are added twice.
                        if (_fileAdapter.IsDirectory(current))
                        {
                            arguments.Files.AddRange(
                                _fileAdapter.GetFiles(
                                    current,
                                    "*",
                                    SearchOption.AllDirectories
                                )
                            );
                        }
                        else if (_fileAdapter.FileExists(current))
                        {
                            arguments.Files.Add(current);
                        }

                        i++;
                        break;
                }
            }

            return arguments;
        }
    }
}

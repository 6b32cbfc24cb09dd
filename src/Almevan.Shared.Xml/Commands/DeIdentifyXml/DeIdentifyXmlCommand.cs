/*
 * Runs a command-line de-identification over a set of XML documents. Execute parses the arguments,
 * wraps each source path in a message pointer and loads the rules file. It then seeds one shared
 * context with recycling sequence variables taken from each field's generator. Each message is
 * de-identified in turn and written to the results folder under its local name. The context's
 * processed-elements dictionary is created once, shared by every message in the run and disposed
 * after the loop. The parameterless constructor wires concrete defaults, while the other accepts
 * substitutes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.Commands.DeIdentifyXml
{
    public class DeIdentifyXmlCommand : IDeIdentifyXmlCommand, ICommand
    {
        private readonly IDeIdentifyXmlArgumentsParser _argumentsParser;
        private readonly IXmlMessageDeIdentifier _xmlMessageDeIdentifier;
        private readonly IFileAdapter _fileAdapter;

        /// <summary>
        /// Two separate FileAdapter instances are built here, one for the parser and one for this
        /// command's own rules-file check.
        /// </summary>
        public DeIdentifyXmlCommand() :
            this(
                new DeIdentifyXmlArgumentsParser(new FileAdapter()),
                new XmlMessageDeIdentifier(),
                new FileAdapter()
            )
        {
        }

        public DeIdentifyXmlCommand(
            IDeIdentifyXmlArgumentsParser argumentsParser,
            IXmlMessageDeIdentifier xmlMessageDeIdentifier,
            IFileAdapter fileAdapter
        )
        {
            _argumentsParser = argumentsParser;
            _xmlMessageDeIdentifier = xmlMessageDeIdentifier;
            _fileAdapter = fileAdapter;
        }

        public string Name => "De-Identify-Xml";

        public void Execute(
            string[] args
        )
        {
            var arguments = _argumentsParser.ParseArguments(args);

            var messagePointers = GetMessages(arguments);

            var settings = GetDeIdentificationRules(arguments);

            var context = GetDeIdentificationContext(settings);

            // The dictionary is attached to the context before the loop so every message sees the
            // same instance, and the using disposes it after the last message or when one throws.
            using (context.ProcessedElements = GetPersistentDictionary(arguments))
            {
                var i = 0;

                foreach (var messagePointer in messagePointers)
                {
                    // The counter is pre-incremented, so with three messages the progress reads 1
                    // of 3, 2 of 3 and 3 of 3.
                    ErrorUtil.Info($"Processing {++i} of {messagePointers.Count}, filename: {messagePointer.OpenSourceEntry.LocalName}, ");

                    var result = _xmlMessageDeIdentifier.DeIdentifySingleMessage(settings.Fields, messagePointer, arguments.DeIdentificationOptions, context);
                    // SaveResult uses this local name as the output filename, so two sources with
                    // the same local name resolve to the same output path.
                    result.LocalFilename = messagePointer.OpenSourceEntry.LocalName;
                    SaveResult(result, arguments);
                }
            }

            ErrorUtil.Info("De-identification completed!");
        }

        public string GetHelp()
        {
            return @"
** " + Name + @" **

e.g. " + Name + @" C:\first-document.xml D:\second-document.xml -de <or> -DeIdentificationRules ""C:\My DeIdentification rules.cxdx"" [-cp <or> -ConformanceProfile ""C:\HL7Reference\CCD (Continuity of Care).cxpx""] [-pi <or> -PersistedIdentities ""D:\persistence-xml.dic""] [-r <or> -Results ""D:\results\""] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to De-Identify (can also be folders).
-de  required    : DeIdentification rules file path.
-cp  [optional]  : Conformance Profile file path.
-pi  [optional]  : Persisted identities file path (if the file already exists, the context will be loaded from it).
-r   [optional]  : Result folder path. The value has to be a folder [default: .\Results].
-lp  [optional]  : Logs file path.

";
        }

        /// <summary>
        /// Each path becomes a pointer with only OpenSourceEntry set, and no file is opened or
        /// checked here. The list is materialized so Count can be shown in progress messages.
        /// </summary>
        private List<MessagePointer> GetMessages(
            DeIdentifyXmlArguments arguments
        )
        {
            return arguments
                .Files
                .Select(
                    x => new MessagePointer
                    {
                        OpenSourceEntry = new OpenSaveEntry(
                            x
                        )
                    }
                )
                .ToList();
        }


        private DeIdentificationSettings GetDeIdentificationRules(
            DeIdentifyXmlArguments arguments
        )
        {
            // A missing rules file stops the run with ArgumentException before any message is
            // processed or the dictionary is created.
            if (!_fileAdapter.FileExists(arguments.DeIdentificationRulesPath))
            {
                throw new ArgumentException(
                    "The provided de-identification rules file does not exist. Please set a valid file."
                );
            }

            return XmlUtil.Deserialize<DeIdentificationSettings>(
                arguments.DeIdentificationRulesPath
            );
        }


        private DeIdentificationContext GetDeIdentificationContext(
            DeIdentificationSettings deIdentificationSettings
        )
        {
            var context = new DeIdentificationContext();

            // Each field's generator is registered in order, so if Fields is empty the context
            // gets no sequence variables.
            foreach (var field in deIdentificationSettings.Fields)
            {
                context.VariableContext.AddRecyclingSequenceVariables(
                    field.Generator
                );
            }

            return context;
        }

        private GenericPersistentDictionary GetPersistentDictionary(
            DeIdentifyXmlArguments arguments
        )
        {
            var dictionaryPath = arguments.PersistentDictionaryPath;

            // A null or empty path gives Never, so the dictionary is never saved. A non-empty path
            // gives Yield.
            var dictionarySaveFrequency = !string.IsNullOrEmpty(dictionaryPath)
                ? PersistentDictionarySaveFrequency.Yield
                : PersistentDictionarySaveFrequency.Never;

            return new GenericPersistentDictionary(
                dictionaryPath,
                dictionarySaveFrequency,
                new DeIdentificationValueDictionaryProvider()
            );
        }

        private void SaveResult(
            MessageDeIdentificationResult result,
            DeIdentifyXmlArguments arguments
        )
        {
            // For example, with no -r value and a current directory of C:\work, output goes to
            // C:\work\Results\ followed by the message's local name.
            var resultFolder = !string.IsNullOrEmpty(arguments.DeIdentificationResultPath)
                ? arguments.DeIdentificationResultPath
                : Path.Combine(
                    Environment.CurrentDirectory,
                    "Results"
                );

            // The third argument is fixed to true. The fourth is true only when the parsed options
            // include the WriteXmlContentInCData flag.
            XmlMessageWriter.WriteMessage(
                Path.Combine(
                    resultFolder,
                    result.LocalFilename
                ),
                result.Message,
                true,
                DeIdentificationOptionsUtil.IsFlagEnabled(arguments.DeIdentificationOptions, DeIdentificationOptions.WriteXmlContentInCData)
            );
        }
    }
}

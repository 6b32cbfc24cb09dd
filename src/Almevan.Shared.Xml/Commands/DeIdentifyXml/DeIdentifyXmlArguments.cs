/*
 * Holds the settings gathered from the command line for de-identifying XML files: four file paths,
 * an options flags value, and the list of input files.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml.Commands.DeIdentifyXml
{
    public class DeIdentifyXmlArguments
    {
        public string ConformanceProfilePath { get; set; }

        public string DeIdentificationRulesPath { get; set; }

        public string PersistentDictionaryPath { get; set; }

        public string DeIdentificationResultPath { get; set; }

        public DeIdentificationOptions DeIdentificationOptions { get; set; }

        public List<string> Files { get; } = new List<string>();
    }
}

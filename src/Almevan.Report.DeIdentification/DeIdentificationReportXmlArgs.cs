/*
 * Carries the inputs that DeIdentificationReportXml.GenerateReport reads, such as the rules and
 * report filenames, the specification name, the distinct-ID count and the initial data connection.
 * Its four list properties have getters only and are created empty on first read, so callers fill
 * them in place with Add and can never replace them or set them to null.
 */
using System.Collections.Generic;

using Almevan.Shared;
using Almevan.Shared.Xml;

namespace Almevan.Report.DeIdentification
{
    public class DeIdentificationReportXmlArgs
    {
        private List<string> _initialsFiles;
        private List<string> _resultsFiles;
        private List<DeIdentificationField> _deIdentificationFields;
        private List<DeIdentificationDataType> _deIdentificationDataTypes;

        /// <summary>
        /// GenerateReport passes this filename to the configuration summary section.
        /// </summary>
        public string DeIdentificationRulesFilename { get; set; }

        public string ReportFilename { get; set; }

        public string SpecificationName { get; set; }

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        /// <summary>
        /// GenerateReport passes this value to the statistics section.
        /// </summary>
        public int DistinctId { get; set; }

        public DataAccessConnection InitialDataAccessConnection { get; set; }

        /// <summary>
        /// With no setter, every read returns the same list once it is created. GenerateReport uses
        /// its Count for the statistics and passes the list to the file summary.
        /// </summary>
        public List<string> InitialsFiles
        {
            get
            {
                if (_initialsFiles == null)
                {
                    _initialsFiles = new List<string>();
                }
                return _initialsFiles;
            }
        }

        public List<string> ResultsFiles
        {
            get
            {
                if (_resultsFiles == null)
                {
                    _resultsFiles = new List<string>();
                }
                return _resultsFiles;
            }
        }

        /// <summary>
        /// GenerateReport reads this list twice, once filtered to enabled ID fields and once in
        /// full for the generator pairs.
        /// </summary>
        public List<DeIdentificationField> DeIdentificationFields
        {
            get
            {
                if (_deIdentificationFields == null)
                {
                    _deIdentificationFields = new List<DeIdentificationField>();
                }
                return _deIdentificationFields;
            }
        }

        public List<DeIdentificationDataType> DeIdentificationDataTypes
        {
            get
            {
                if (_deIdentificationDataTypes == null)
                {
                    _deIdentificationDataTypes = new List<DeIdentificationDataType>();
                }
                return _deIdentificationDataTypes;
            }
        }
    }
}

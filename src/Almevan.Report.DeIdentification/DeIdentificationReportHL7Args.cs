/*
 * Carries the inputs for an HL7 de-identification report: output and rules filenames, the library
 * document, the specification, the split option, counts and the initial data connection. Its five
 * collection properties share one lazy pattern in which each getter creates an empty collection
 * when its backing field is null. Callers can therefore read and Add to them without null checks,
 * and the setters can swap in a caller-owned collection.
 */
using System.Collections.Generic;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Report.DeIdentification
{
    public class DeIdentificationReportHL7Args
    {
        /// <summary>
        /// The backing fields stay null until their property is first read or assigned, and all
        /// five follow this rule.
        /// </summary>
        private Dictionary<string, int> _initialsFilesSummary;
        private Dictionary<string, int> _resultsFilesSummary;
        private Dictionary<string, int> _countByMessage;
        private List<DeIdentificationField> _fields;
        private List<DeIdentificationDataType> _dataTypes;

        public string ReportFilename { get; set; }

        public string DeIdentificationFilename { get; set; }

        public LibraryDocument LibraryDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public SplitResultsOptions SplitResultsOption { get; set; }

        public int MessageCount { get; set; }

        public int DistinctId { get; set; }

        public int CustomizedSize { get; set; }

        public DataAccessConnection InitialDataAccessConnection { get; set; }

        /// <summary>
        /// The getter returns the same stored instance on each read, so entries added through one
        /// read are visible on the next.
        /// </summary>
        public Dictionary<string, int> InitialsFilesSummary
        {
            get
            {
                if (_initialsFilesSummary == null)
                {
                    _initialsFilesSummary = new Dictionary<string, int>();
                }
                return _initialsFilesSummary;
            }
            // Assigning null does not leave the property null, because the next read creates a
            // fresh empty dictionary. Assigning a dictionary stores that reference, so later
            // changes by either side are shared.
            set
            {
                _initialsFilesSummary = value;
            }
        }

        public Dictionary<string, int> ResultsFilesSummary
        {
            get
            {
                if (_resultsFilesSummary == null)
                {
                    _resultsFilesSummary = new Dictionary<string, int>();
                }
                return _resultsFilesSummary;
            }
            set
            {
                _resultsFilesSummary = value;
            }
        }

        /// <summary>
        /// The same lazy-creation and reference-sharing rules apply here.
        /// </summary>
        public Dictionary<string, int> CountByMessage
        {
            get
            {
                if (_countByMessage == null)
                {
                    _countByMessage = new Dictionary<string, int>();
                }
                return _countByMessage;
            }
            set
            {
                _countByMessage = value;
            }
        }

        /// <summary>
        /// The same lazy-creation and reference-sharing rules apply to this list and to DataTypes
        /// below.
        /// </summary>
        public List<DeIdentificationField> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new List<DeIdentificationField>();
                }
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        public List<DeIdentificationDataType> DataTypes
        {
            get
            {
                if (_dataTypes == null)
                {
                    _dataTypes = new List<DeIdentificationDataType>();
                }
                return _dataTypes;
            }
            set
            {
                _dataTypes = value;
            }
        }
    }
}

/*
 * Supplies named regular expressions grouped by criteria type: built-in defaults for phone numbers
 * and date-times are rebuilt in code on each request, while user-defined criteria live in a lazily
 * created list. GetRegexCriteria merges the two, and SetRegexCriteria replaces the user-defined
 * ones of one type, dropping static built-ins so they are never stored. Only the user-defined list
 * is written to XML; reading goes through a reader helper whose result is appended to this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
namespace Almevan.Shared
{
    public class RegexCriteriaManager : IXmlSerializable
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public RegexCriteriaManager()
        {
        }
        public RegexCriteriaManager(RegexCriteriaManager copy)
        {
            CopyProperties(copy, true);
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public List<RegexCriterion> CustomRegexCriteria
        {
            get
            {
                if (_customRegexCriteria == null)
                {
                    _customRegexCriteria = new List<RegexCriterion>();
                }
                return this._customRegexCriteria;
            }
        }
        /// <summary>
        /// Checks the backing field directly so that asking does not create an empty list.
        /// </summary>
        public bool ContainsCustomRegexCriteria
        {
            get
            {
                return _customRegexCriteria != null && _customRegexCriteria.Count > 0;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Built-in entries come first in their fixed order, followed by custom entries of the same
        /// type sorted by Name; for PhoneNumberRegex with customs "Zeta" and "Alpha" the result is
        /// the four built-ins, then Alpha, then Zeta. Each call returns a new list, so adding or
        /// removing items in it does not alter the manager.
        /// </summary>
        public List<RegexCriterion> GetRegexCriteria(CriteriaType criteriaType)
        {
            List<RegexCriterion> result = new List<RegexCriterion>();
            List<RegexCriterion> defaultRegexes = RegexCriteriaManager.GetDefaultRegexCriteria(criteriaType);
            result.AddRange(defaultRegexes);
            IOrderedEnumerable<RegexCriterion> customRegexes = this.CustomRegexCriteria.Where(entry => entry.Type == criteriaType).OrderBy(entry => entry.Name);
            result.AddRange(customRegexes);
            return result;
        }

        public void SetRegexCriteria(List<RegexCriterion> criteria, CriteriaType criteriaType)
        {
            // All stored customs of this type are removed first, so passing null or an empty list
            // clears that type.
            CustomRegexCriteria.RemoveAll(entry => entry.Type == criteriaType);
            if (criteria != null)
            {
                // Entries flagged Static are filtered out, which lets a caller pass back the full
                // list from GetRegexCriteria without duplicating the built-ins; the remaining
                // entries are added whatever their Type, as the same object references.
                CustomRegexCriteria.AddRange(criteria.Where(entry => !entry.Static));
            }
        }

        #endregion Methods
        //********************************
        //***  Private Functions       ***
        //********************************
        #region Private Functions

        private void CopyProperties(RegexCriteriaManager copy, bool copySubElements)
        {
            if (copy != null)
            {
                if (copy.ContainsCustomRegexCriteria)
                {
                    // Appends rather than replaces, so criteria already held are kept; with
                    // copySubElements each entry is duplicated through the RegexCriterion copy
                    // constructor, otherwise the source's objects are shared.
                    this.CustomRegexCriteria.AddRange(copy.CustomRegexCriteria.Select(entry => copySubElements ? new RegexCriterion(entry) : entry));
                }
            }
        }

        private static List<RegexCriterion> GetDefaultRegexCriteria(CriteriaType criteriaType)
        {
            switch (criteriaType)
            {
                case CriteriaType.PhoneNumberRegex:
                    return GetDefaultRegex_PhoneNumber();
                case CriteriaType.DateTimeRegex:
                    return GetDefaultRegex_DateTime();
                // Types without built-ins get an empty list, so GetRegexCriteria then returns only
                // the custom entries.
                default:
                    return new List<RegexCriterion>();
            }

        }

        private static List<RegexCriterion> GetDefaultRegex_PhoneNumber()
        {
            List<RegexCriterion> result = new List<RegexCriterion>()
            {
                new RegexCriterion()
                {
                    // Marked Static so SetRegexCriteria never stores built-ins among the custom
                    // criteria.
                    Static = true,
                    Type = CriteriaType.PhoneNumberRegex,
                    Name = "Belgium",
                    Regex = @"^\d{2} \d{3} \d{2} \d{2}$"
                },
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.PhoneNumberRegex,
                    Name = "Germany / Microsoft",
                    Regex = @"^\+\d{2} \(\d{4}\) \d{6}$"
                },
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.PhoneNumberRegex,
                    Name = "US / Canada",
                    Regex = @"^\d{3}-\d{3}-\d{4}$"
                },
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.PhoneNumberRegex,
                    Name = "US / Canada alternate",
                    Regex = @"^\(?(?:\d{3})?\)?[-. ]?\d{3}[-. ]?\d{4}$"
                }
            };
            return result;
        }

        private static List<RegexCriterion> GetDefaultRegex_DateTime()
        {
            List<RegexCriterion> result = new List<RegexCriterion>()
            {
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.DateTimeRegex,
                    Name = "Date",
                    Regex = @"^\d{4}[-/]?\d{2}[-/]?\d{2}$"
                },
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.DateTimeRegex,
                    Name = "Date-Time",
                    Regex = @"^\d{4}[-/]?\d{2}[-/]?\d{2}[ ]?\d{2}:?\d{2}:?\d{2}$"
                },
                new RegexCriterion()
                {
                    Static = true,
                    Type = CriteriaType.DateTimeRegex,
                    Name = "Time",
                    Regex = @"^\d{2}:?\d{2}:?\d{2}$"
                }
            };
            return result;
        }

        #endregion
        //********************************
        //***  Public Functions ***
        //********************************
        #region Public Functions

        //-- Convert the attributes and elements into values used by the class --//
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            RegexCriteriaManager restoredManager = RegexCriteriaReaderUtil.ReadRegexCriteriaManager(reader);
            // Sub-elements are not duplicated because the restored manager is discarded right
            // after, so its criteria objects can be taken over directly; they are appended to any
            // criteria this instance already holds.
            CopyProperties(restoredManager, false);
        }

        //-- Convert the class to attributes and elements --//
        public void WriteXml(XmlWriter writer)
        {
            // attributes 

            // elements
            XmlUtil.WriteXmlSerializableEnumerable<RegexCriterion>(writer, XML_ELEMENT_REGEX_CRITERION, this.CustomRegexCriteria);
        }
        #endregion
        #region constants
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_REGEX_CRITERION = "RegexCriterion";
        #endregion
        #region class_members
        private List<RegexCriterion> _customRegexCriteria;
        #endregion
    }
}

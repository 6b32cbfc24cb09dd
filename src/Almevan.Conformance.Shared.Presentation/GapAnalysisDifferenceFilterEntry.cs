using System;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// A filter on the differences shown in one grid of a gap analysis (trigger events, segments, fields, tables):
    /// the property of a side's comparison entry, the operation and the criteria. Filters are combined with their
    /// operator and parentheses (<see cref="FilterBase"/>).
    /// </summary>
    public class GapAnalysisDifferenceFilterEntry : FilterBase
    {
        #region Constants

        public const string XML_ATTRIBUTE_GRID_TYPE = "GridType";
        public const string XML_ATTRIBUTE_GAP_ANALYSIS_SIDE = "GapAnalysisSide";
        public const string XML_ATTRIBUTE_PROPERTY_NAME = "PropertyName";

        #endregion

        #region Constructors

        public GapAnalysisDifferenceFilterEntry()
        {
        }

        public GapAnalysisDifferenceFilterEntry(GapAnalysisDifferenceFilterEntry copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The grid of the gap analysis the filter applies to.
        /// </summary>
        public GapAnalysisDifferenceGridType GridType { get; set; }

        /// <summary>
        /// The specification whose entry is tested.
        /// </summary>
        public GapAnalysisSide GapAnalysisSide { get; set; }

        /// <summary>
        /// The property of the comparison entry (or the custom column) tested.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The operation: a <see cref="FilterOperationType"/> (against the criteria) or a
        /// <see cref="GapAnalysisFilterOperationType"/> (against the other specification).
        /// Stored by its name in <see cref="FilterBase.OperationTypeValue"/>.
        /// </summary>
        public Enum OperationType
        {
            get
            {
                if (!string.IsNullOrEmpty(OperationTypeValue) && Enum.IsDefined(typeof(GapAnalysisFilterOperationType), OperationTypeValue))
                {
                    return (GapAnalysisFilterOperationType)Enum.Parse(typeof(GapAnalysisFilterOperationType), OperationTypeValue);
                }
                return EnumUtil.TryParse(OperationTypeValue, default(FilterOperationType));
            }
            set
            {
                OperationTypeValue = value != null ? value.ToString() : null;
            }
        }

        #endregion

        #region Methods

        public override FilterBase Copy()
        {
            return new GapAnalysisDifferenceFilterEntry(this);
        }

        private void CopyProperties(GapAnalysisDifferenceFilterEntry copy)
        {
            if (copy != null)
            {
                base.CopyProperties(copy);
                GridType = copy.GridType;
                GapAnalysisSide = copy.GapAnalysisSide;
                PropertyName = copy.PropertyName;
            }
        }

        #endregion

        #region IXmlSerializable

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                OperatorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_OPERATOR_TYPE], default(OperatorType));
                GridType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_GRID_TYPE], default(GapAnalysisDifferenceGridType));
                // Files written while the sides were also named Reference (left) and Query (right) may hold those names.
                string side = reader[XML_ATTRIBUTE_GAP_ANALYSIS_SIDE];
                GapAnalysisSide = side == "Query" ? GapAnalysisSide.Right : EnumUtil.TryParse(side, default(GapAnalysisSide));
                PropertyName = reader[XML_ATTRIBUTE_PROPERTY_NAME];
                IsType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_IS_TYPE], default(FilterIsType));
                OperationTypeValue = reader[XML_ATTRIBUTE_OPERATION_TYPE];
                Criteria = reader[XML_ATTRIBUTE_CRITERIA];
                ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttributes(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_GRID_TYPE, GridType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GAP_ANALYSIS_SIDE, GapAnalysisSide.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PROPERTY_NAME, PropertyName ?? string.Empty);
        }

        #endregion
    }
}

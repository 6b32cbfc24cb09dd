/*
 * Describes one field of an HL7 segment as XML attributes (position, description, data type, usage
 * symbol, length, required flag, repetition and code table) and converts between that form and
 * BaseFieldLink. GetFromSpecification derives these attributes from a segment definition's field
 * links. GetFieldLink maps them back: Required and Symbol together decide the usage, and
 * IfRepeating with RepeatCount decides the maximum. A field converted out and back can differ,
 * because simple data types return as "ST" and code tables missing from the specification are
 * dropped.
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Connectors.HL7;
    using Almevan.Connectors.Ensemble.Util;
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class SegmentSubStructure
    {
        #region Constructors

        public SegmentSubStructure()
        {
        }

        public SegmentSubStructure(int piece, string description, string dataStruct, string symbol, int length, RequiredType required, int ifRepeating, string codeTable)
        {
            Piece = piece;
            Description = description;
            DataStruct = dataStruct;
            Symbol = symbol;
            Length = length;
            Required = required;
            IfRepeating = ifRepeating;
            CodeTable = codeTable;
        }

        #endregion

        #region Properties

        #region Piece

        [XmlAttribute("piece")]
        public int Piece
        {
            get;
            set;
        }

        #endregion

        #region Description

        [XmlAttribute("description")]
        public string Description
        {
            get;
            set;
        }

        #endregion

        #region DataStruct

        [XmlAttribute("datastruct")]
        public string DataStruct
        {
            get;
            set;
        }

        #endregion

        #region Symbol

        [XmlAttribute("symbol")]
        public string Symbol
        {
            get;
            set;
        }

        #endregion

        #region Length

        [XmlAttribute("length")]
        public int Length
        {
            get;
            set;
        }

        #endregion

        #region Required

        [XmlAttribute("required")]
        public RequiredType Required
        {
            get;
            set;
        }

        #endregion

        #region IfRepeating

        [XmlAttribute("ifrepeating")]
        public int IfRepeating
        {
            get;
            set;
        }

        #endregion

        #region RepeatCount

        [XmlAttribute("repeatcount")]
        public int RepeatCount
        {
            get;
            set;
        }

        #endregion

        #region CodeTable

        [XmlAttribute("codetable")]
        public string CodeTable
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region Methods

        #region GetFieldLink

        public BaseFieldLink GetFieldLink()
        {
            BaseFieldLink fieldLink = new BaseFieldLink();
            // An empty data type falls back to "ST"; this is also how the simple types that
            // GetFromSpecification drops come back.
            fieldLink.DataType = !string.IsNullOrEmpty(DataStruct) ? DataStruct : "ST";
            fieldLink.Name = Description;
            fieldLink.Length = Length;

            // Only an R flag is refined by Symbol; other flags map through ToBaseUsageType.
            if (Required != RequiredType.R)
            {
                fieldLink.Usage = Required.ToBaseUsageType();
            }
            else
            {
                // "&" gives Conditional, "?" or "*" gives Optional, and "!" or "+" gives Required;
                // any other symbol leaves Usage at BaseFieldLink's default.
                if (Symbol == "&")
                {
                    fieldLink.Usage = BaseUsageType.Conditional;
                }
                else if (Symbol == "?" || Symbol == "*")
                {
                    fieldLink.Usage = BaseUsageType.Optional;
                }
                else if (Symbol == "!" || Symbol == "+")
                {
                    fieldLink.Usage = BaseUsageType.Required;
                }
            }

            // Min is "1" only for Required usage.
            fieldLink.Min = fieldLink.Usage == BaseUsageType.Required ? "1" : "0";
            // Example: IfRepeating 0 gives "1"; IfRepeating 1 with RepeatCount 3 gives "3";
            // IfRepeating 1 with RepeatCount 0 gives "*".
            fieldLink.Max = IfRepeating == 0 ? "1" : RepeatCount > 0 ? RepeatCount.ToString() : "*";
            // An empty CodeTable leaves Table untouched.
            if (!string.IsNullOrEmpty(CodeTable))
            {
                fieldLink.Table = CodeTable;
            }

            return fieldLink;
        }

        #endregion

        #region GetFromSpecification

        public static List<SegmentSubStructure> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSegmentDefinition segmentDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<SegmentSubStructure> segmentSubStructures = new List<SegmentSubStructure>();
            if (segmentDefinition != null && segmentDefinition.FieldReferences != null)
            {
                // Piece is the 1-based position, so the first field link becomes piece 1.
                for (int index = 0; index < segmentDefinition.FieldReferences.Count; index++)
                {
                    BaseFieldLink fieldLink = segmentDefinition.FieldReferences[index];
                    // Conditional or C maps to C, Required or R maps to R, and every other usage
                    // maps to O.
                    RequiredType required = fieldLink.Usage == BaseUsageType.Conditional || fieldLink.Usage == BaseUsageType.C ? RequiredType.C : fieldLink.Usage == BaseUsageType.Required || fieldLink.Usage == BaseUsageType.R ? RequiredType.R : RequiredType.O;
                    // Any Max other than "1", including "*" or null, marks the field as repeating.
                    int ifRepeating = fieldLink.Max != "1" ? 1 : 0;

                    // The table name is kept only when it is non-empty and selected by the filter
                    // (a null filter selects all); the table library check below can still drop
                    // it.
                    string codeTable = !string.IsNullOrEmpty(fieldLink.Table) && (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table)) ? fieldLink.Table : null;
                    string symbol = null;
                    // Required fields get "+" when repeating and "!" otherwise, and optional
                    // fields get "*" or "?" the same way; GetFieldLink reads these back. Usages
                    // other than the ones tested leave the symbol null.
                    if (fieldLink.Usage == BaseUsageType.Conditional || fieldLink.Usage == BaseUsageType.C)
                    {
                        symbol = "&";
                    }
                    else if (fieldLink.Usage == BaseUsageType.Required || fieldLink.Usage == BaseUsageType.R)
                    {
                        symbol = ifRepeating == 1 ? "+" : "!";
                    }
                    else if (fieldLink.Usage == BaseUsageType.Optional)
                    {
                        symbol = ifRepeating == 1 ? "*" : "?";
                    }

                    if (codeTable != null)
                    {
                        // A table not listed in the specification's TableLibrary is dropped, as is
                        // any table when there is no specification or library.
                        if (specificationDefinition == null || specificationDefinition.TableLibrary == null || !specificationDefinition.TableLibrary.TableEntries.ContainsKey(codeTable))
                        {
                            codeTable = null;
                        }
                    }

                    // The listed simple types give a null DataStruct, which GetFieldLink turns
                    // into "ST": an "NM" field comes back as "ST", while a type such as "CE" is
                    // kept.
                    string dataType = fieldLink.DataType != "DT" && fieldLink.DataType != "DTM" && fieldLink.DataType != "FT" && fieldLink.DataType != "GTS" && fieldLink.DataType != "ID" && fieldLink.DataType != "IS" && fieldLink.DataType != "NM" && fieldLink.DataType != "SI" && fieldLink.DataType != "ST" && fieldLink.DataType != "TM" && fieldLink.DataType != "TX" && fieldLink.DataType != "VARIES" ? fieldLink.DataType : null;

                    SegmentSubStructure segmentSubStructure = new SegmentSubStructure(index + 1, fieldLink.Name, dataType, symbol, fieldLink.Length, required, ifRepeating, codeTable);
                    // Example: Max "3" gives RepeatCount 3 and, through GetFieldLink, Max "3"
                    // again; Max "*" leaves RepeatCount 0, which GetFieldLink writes back as "*".
                    if (ifRepeating == 1 && fieldLink.Max != "*")
                    {
                        segmentSubStructure.RepeatCount = FormatUtil.TryParseInt(fieldLink.Max);
                    }

                    segmentSubStructures.Add(segmentSubStructure);
                }
            }

            return segmentSubStructures;
        }

        #endregion

        #endregion
    }
}

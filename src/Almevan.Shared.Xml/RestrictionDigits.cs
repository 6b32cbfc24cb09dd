/*
 * Holds optional numeric bounds (inclusive and exclusive minimum and maximum) and digit limits for
 * a restriction, and moves them to and from XML attributes through IXmlSerializable. ReadXml reads
 * the base attributes, then the six attributes named by the constants here, then passes over the
 * element's children. WriteXml writes the base attributes and then only the bounds that are set,
 * so a value left null is omitted when written and comes back as null when read. The copy
 * constructor copies the same six values after the base class has copied its own state.
 */
using Almevan.Shared.Util;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// The digit restriction type defines acceptable numbers.
    /// </summary>
    public class RestrictionDigits : Restriction, IXmlSerializable
    {
        /// <summary>
        /// ReadXml and WriteXml share these attribute names, so changing one changes the XML format
        /// and stops earlier documents from reading back.
        /// </summary>
        public const string XML_ATTRIBUTE_MIN_INCLUSIVE = "MinInclusive";
        public const string XML_ATTRIBUTE_MAX_INCLUSIVE = "MaxInclusive";
        public const string XML_ATTRIBUTE_MIN_EXCLUSIVE = "MinExclusive";
        public const string XML_ATTRIBUTE_MAX_EXCLUSIVE = "MaxExclusive";
        public const string XML_ATTRIBUTE_FRACTION_DIGITS = "FractionDigits";
        public const string XML_ATTRIBUTE_TOTAL_DIGITS = "TotalDigits";

        /// <summary>
        /// Constructor
        /// </summary>
        public RestrictionDigits() : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseName">Initial base name</param>
        public RestrictionDigits(string baseName) : base(baseName)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public RestrictionDigits(RestrictionDigits copy) : base(copy)
        {
            // When copy is null, only the base constructor receives it and all six properties stay
            // null.
            if (copy != null)
            {
                MinInclusive = copy.MinInclusive;
                MaxInclusive = copy.MaxInclusive;
                MinExclusive = copy.MinExclusive;
                MaxExclusive = copy.MaxExclusive;
                FrationDigits = copy.FrationDigits;
                TotalDigits = copy.TotalDigits;
            }
        }

        #region IXmlSerializable
        public override void ReadXml(XmlReader reader)
        {
            // If the reader is not positioned on an element, nothing is consumed and every
            // property keeps its current value.
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // This is captured now because ReadStartElement moves the reader past the start tag,
            // after which IsEmptyElement no longer describes this element.
            bool isEmptyElement = reader.IsEmptyElement;

            // Read xml attributes
            ReadXmlAttribute(reader);
            // A missing or empty attribute gives null rather than zero. Any other text is parsed
            // by FormatUtil with 0 as the second argument. The next five assignments follow the
            // same pattern.
            MinInclusive = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_MIN_INCLUSIVE])
                ? (double?)null
                : FormatUtil.TryParseDouble(reader[RestrictionDigits.XML_ATTRIBUTE_MIN_INCLUSIVE], 0d);
            MaxInclusive = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_MAX_INCLUSIVE])
                ? (double?)null
                : FormatUtil.TryParseDouble(reader[RestrictionDigits.XML_ATTRIBUTE_MAX_INCLUSIVE], 0d);
            MinExclusive = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_MIN_EXCLUSIVE])
                ? (double?)null
                : FormatUtil.TryParseDouble(reader[RestrictionDigits.XML_ATTRIBUTE_MIN_EXCLUSIVE], 0d);
            MaxExclusive = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_MAX_EXCLUSIVE])
                ? (double?)null
                : FormatUtil.TryParseDouble(reader[RestrictionDigits.XML_ATTRIBUTE_MAX_EXCLUSIVE], 0d);
            FrationDigits = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_FRACTION_DIGITS])
                ? (int?)null
                : FormatUtil.TryParseInt(reader[RestrictionDigits.XML_ATTRIBUTE_FRACTION_DIGITS], 0);
            TotalDigits = String.IsNullOrEmpty(reader[RestrictionDigits.XML_ATTRIBUTE_TOTAL_DIGITS])
                ? (int?)null
                : FormatUtil.TryParseInt(reader[RestrictionDigits.XML_ATTRIBUTE_TOTAL_DIGITS], 0);

            // The attributes must be read before this call, because the reader indexer only sees
            // the attributes of the element the reader is currently on.
            reader.ReadStartElement();

            // A self-closing element such as <X MinInclusive="1"/> has no end tag, so calling
            // ReadEndElement here would consume the parent's closing tag instead.
            if (isEmptyElement)
            {
                return;
            }
            // Child elements carry no data for this type and are skipped whole, including their
            // descendants.
            for (; reader.MoveToContent() == XmlNodeType.Element;)
            {
                reader.Skip();
            }
            // Consumes this element's closing tag, leaving the reader just after the element for
            // the caller.
            reader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Only attributes are written here; the enclosing element's start and end tags are
            // written by the caller, as IXmlSerializable requires.
            WriteXmlAttribute(writer);

            // Only values that are set are written, so that null survives a round trip as a
            // missing attribute.
            if (MinInclusive != null)
            {
                // The invariant culture keeps the decimal point fixed, so 2.5 is written as "2.5"
                // and never as "2,5".
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_MIN_INCLUSIVE, MinInclusive.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (MaxInclusive != null)
            {
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_MAX_INCLUSIVE, MaxInclusive.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (MinExclusive != null)
            {
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_MIN_EXCLUSIVE, MinExclusive.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (MaxExclusive != null)
            {
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_MAX_EXCLUSIVE, MaxExclusive.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (FrationDigits != null)
            {
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_FRACTION_DIGITS, FrationDigits.ToString());
            }
            if (TotalDigits != null)
            {
                writer.WriteAttributeString(RestrictionDigits.XML_ATTRIBUTE_TOTAL_DIGITS, TotalDigits.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Get the Restriction Type
        /// </summary>
        public override RestrictionType Type
        {
            get
            {
                // Identifies this subclass as the Digits kind of restriction to code that holds it
                // as a Restriction.
                return RestrictionType.Digits;
            }
        }

        /// <summary>
        /// Get or Set MinInclusive (minimum inclusive value)
        /// </summary>
        public Nullable<Double> MinInclusive { get; set; }

        /// <summary>
        /// Get or Set MaxInclusive (maximum inclusive value)
        /// </summary>
        public Nullable<Double> MaxInclusive { get; set; }

        /// <summary>
        /// Get or Set MinExclusive (minimum exclusive value)
        /// </summary>
        public Nullable<Double> MinExclusive { get; set; }

        /// <summary>
        /// Get or Set MaxExclusive (maximum exclusive value)
        /// </summary>
        public Nullable<Double> MaxExclusive { get; set; }

        /// <summary>
        /// Get or Set FrationDigits (number of decimals the number can have)
        /// </summary>
        public Nullable<Int32> FrationDigits { get; set; }

        /// <summary>
        /// Get or Set TotalDigits (number of digits (0-9) that a number can contain)
        /// </summary>
        public Nullable<Int32> TotalDigits { get; set; }
    }
}

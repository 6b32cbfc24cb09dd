  /*
   * Reports the outcome of a library action as either a last-modified date or a list of
   * DiagramActionError entries, each tied to an element id. Callers query the error list through
   * the Contains* properties and GetLastModifiedDate. ReadXml and WriteXml carry the date as an
   * attribute and the errors as Error child elements.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class InterfaceLibraryActionResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

      public const string XML_ELEMENT_ERROR = "Error";
      #endregion Constant

      #region Constructor
      public InterfaceLibraryActionResult()
      {
      }

      public InterfaceLibraryActionResult(List<DiagramActionError> errors)
      {
        this.Errors = errors;
      }

      public InterfaceLibraryActionResult(DateTime lastModifiedDate)
      {
        this.LastModifiedDate = lastModifiedDate;
      }
      #endregion Constructor

      #region Property
      private List<DiagramActionError> _errors;

      public DateTime LastModifiedDate { get; set; }

      /// <summary>
      /// The list is created on first read, so callers can Add without a null check. Setting it to
      /// null makes the next read create a fresh empty list.
      /// </summary>
      public List<DiagramActionError> Errors
      {
        get
        {
          if (this._errors == null)
          {
            this._errors = new List<DiagramActionError>();
          }
          
          return this._errors;
        }
        set
        {
          this._errors = value;
        }
      }

      public bool ContainsError
      {
        get
        {
          // Tests the field first, so asking the question never allocates a list through the
          // getter.
          return ((this._errors != null) && (this.Errors.Count > 0));
        }
      }

      /// <summary>
      /// True as soon as any error has type NotFound; false when there are no errors.
      /// </summary>
      public bool ContainsNotFoundError
      {
        get
        {
          if (this.ContainsError)
          {
            foreach (DiagramActionError error in this.Errors)
            {
              if (error.ErrorType == DiagramActionErrorType.NotFound)
                return (true);
            }
          }

          return (false);
        }
      }

      /// <summary>
      /// True as soon as any error has type LockTimeout; false when there are no errors.
      /// </summary>
      public bool ContainsLockTimeoutError
      {
        get
        {
          if (this.ContainsError)
          {
            foreach (DiagramActionError error in this.Errors)
            {
              if (error.ErrorType == DiagramActionErrorType.LockTimeout)
                return (true);
            }
          }

          return (false);
        }
      }
      #endregion Property

      #region Method
      /// <summary>
      /// Returns LastModifiedDate of the first error whose ElementId equals id. Returns null when
      /// there are no errors or none matches. With duplicate ids, only the first counts.
      /// </summary>
      public DateTime? GetLastModifiedDate(string id)
      {
        if (this.ContainsError)
        {
          DiagramActionError match = (from p in this.Errors where p.ElementId == id select p).FirstOrDefault();

          if (match != null)
            return (match.LastModifiedDate);
        }

        return (null);
      }
      #endregion Method

      #region IXmlSerializable Members
      public XmlSchema GetSchema()
      {
        return (null);
      }

      public void ReadXml(XmlReader reader)
      {
        if (reader.MoveToContent() == XmlNodeType.Element)
        {
          bool isEmptyElement = reader.IsEmptyElement;

          // Read before ReadStartElement, which moves the reader past the start tag and its
          // attributes.
          this.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);

          reader.ReadStartElement();

          if (!isEmptyElement)
          {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
              if (reader.LocalName == XML_ELEMENT_ERROR)
              {
                DiagramActionError error = new DiagramActionError();
                error.ReadXml(reader);
                // Errors are appended, not replaced, so reading into an instance that already
                // holds errors keeps the old ones in front.
                this.Errors.Add(error);
              }
              else
              {
                reader.Skip();
              }
            }

            reader.ReadEndElement();
          }
        }
      }

      public void WriteXml(XmlWriter writer)
      {
        // DateTime.MinValue marks an unset date, which is the default for a result built from
        // errors, so the attribute is left out.
        if (this.LastModifiedDate != DateTime.MinValue)
        {
          writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, this.LastModifiedDate.ToString(DateUtil.StandardFormat));
        }

        if (this.ContainsError)
        {
          XmlUtil.WriteXmlSerializableEnumerable<DiagramActionError>(writer, XML_ELEMENT_ERROR, this.Errors);
        }
      }
      #endregion IXmlSerializable Members
    }
  }

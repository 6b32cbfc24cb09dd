  /*
   * Returns the outcome of a login: success flag, session id, server time, whether an update is
   * required, and the user. The four scalars travel as attributes on the result element and the
   * user as a User child, which User.ReadXml parses on the way back.
   */
  using System;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared;
  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class LoginResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ATTRIBUTE_SUCCEEDED = "Succeeded";
      public const string XML_ATTRIBUTE_SESSION_ID = "SessionId";
      public const string XML_ATTRIBUTE_SERVER_TIME = "ServerTime";
      public const string XML_ATTRIBUTE_UPDATE_REQUIRED = "UpdateRequired";

      public const string XML_ELEMENT_USER = "User";
      #endregion Constant

      #region Constructor
      public LoginResult()
      {
        // Stamps local time when the object is created. The three-argument constructor chains
        // here, so every new result carries its creation time unless ReadXml overwrites it.
        this.ServerTime = DateTime.Now;
      }

      public LoginResult(bool succeeded, int sessionId, User user)
        : this()
      {
        this.Succeeded = succeeded;
        this.SessionId = sessionId;
        this.User = user;
      }
      #endregion Constructor

      #region Property
      public bool Succeeded { get; set; }

      public int SessionId { get; set; }

      public User User { get; set; }

      public DateTime ServerTime { get; set; }

      public bool UpdateRequired { get; set; }
      #endregion Property

      #region IXmlSerializable Members
      public XmlSchema GetSchema()
      {
        return (null);
      }

      public void ReadXml(XmlReader reader)
      {
        if (reader.MoveToContent() == XmlNodeType.Element)
        {
          // All four attributes are read while the reader is still on the start tag; after
          // ReadStartElement they are no longer reachable.
          this.Succeeded = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SUCCEEDED]);
          this.SessionId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SESSION_ID]);
          this.ServerTime = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_SERVER_TIME]);
          this.UpdateRequired = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_UPDATE_REQUIRED]);

          bool isEmptyElement = reader.IsEmptyElement;
          reader.ReadStartElement();
          
          if (!isEmptyElement)
          {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
              if (reader.LocalName == XML_ELEMENT_USER)
              {
                // A fresh User is created for each User child, so with several such children the
                // last one wins.
                this.User = new User();
                this.User.ReadXml(reader);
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
        writer.WriteAttributeString(XML_ATTRIBUTE_SUCCEEDED, this.Succeeded.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_SESSION_ID, this.SessionId.ToString());
        // ServerTime is formatted with DateUtil.StandardFormat and read back through
        // DateUtil.TryParseWithStandardFormat.
        writer.WriteAttributeString(XML_ATTRIBUTE_SERVER_TIME, this.ServerTime.ToString(DateUtil.StandardFormat));
        writer.WriteAttributeString(XML_ATTRIBUTE_UPDATE_REQUIRED, this.UpdateRequired.ToString());
        
        // Without a User only the attributes are written, and ReadXml then leaves User as it was.
        if (this.User != null)
          XmlUtil.WriteXmlSerializable<User>(writer, XML_ELEMENT_USER, this.User);
      }
      #endregion IXmlSerializable Members
    }
  }

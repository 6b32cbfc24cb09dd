using System;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class ResetPasswordParam : CallParam, IXmlSerializable
    {
        /// <summary>
        /// Creates and initializes a new <see cref="ResetPasswordParam"/>.
        /// </summary>
        public ResetPasswordParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="ResetPasswordParam"/> with the given value.
        /// </summary>
        public ResetPasswordParam(CallContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "ResetPassword";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return string.Empty;
        }

        #region IXmlSerializable Members
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // unknown element
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
        }
        #endregion
    }
}

/*
 * Base of every call parameter: holds the CallContext that travels with each request and supplies
 * virtual GetName, GetParameters and GetLibraryPath hooks that subclasses override to describe the
 * call. Subclasses read their own start tag and then call ReadXml here so the context is taken
 * from their first child, and they write their attributes before calling WriteXml here.
 * CallParamExtension wraps these members with null checks so callers can query a missing parameter
 * or context without testing for null first.
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Parameters to all calls
    /// </summary>
    public class CallParam : IXmlSerializable
    {
        public const string XML_ELEMENT_CONTEXT = "Context";

        public CallParam()
        {
        }

        public CallParam(CallContext context)
        {
            Context = context;
        }

        public CallContext Context { get; set; }

        public virtual string GetName()
        {
            return "Call";
        }

        public virtual string GetParameters()
        {
            return string.Empty;
        }

        public virtual string GetLibraryPath()
        {
            return string.Empty;
        }

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the first child of the call element; if that child is not named
        /// Context the reader is left where it is and Context keeps its prior value.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_CONTEXT)
            {
                Context = new CallContext();

                Context.ReadXml(reader);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteXmlSerializable(XML_ELEMENT_CONTEXT, Context);
        }

        #endregion
    }

    /// <summary>
    /// Extends the CallParam class by adding utility to read the attributes within a call
    /// </summary>
    public static class CallParamExtension
    {
        public static void DecryptPassword(this CallParam callParam)
        {
            if (callParam != null && callParam.Context != null)
            {
                callParam.Context.DecryptPassword();
            }
        }

        /// <summary>
        /// A null parameter, a null context and any SessionId of zero or below all map to -1, e.g.
        /// SessionId 0 gives -1 while 17 gives 17.
        /// </summary>
        public static int GetSessionId(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null || callParam.Context.SessionId <= 0)
                return -1;
            return callParam.Context.SessionId;
        }

        public static string GetUsername(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
                return string.Empty;
            return callParam.Context.Username;
        }

        public static string GetApplicationCode(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
                return string.Empty;
            return callParam.Context.ApplicationCode;
        }

        public static string GetVersion(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
                return string.Empty;
            return callParam.Context.Version;
        }

        /// <summary>
        /// Instance methods win over extension methods in member lookup, so this is reached only
        /// through CallParamExtension.GetName(param); the inner call then dispatches to the virtual
        /// override, and a null parameter gives an empty string.
        /// </summary>
        public static string GetName(this CallParam callParam)
        {
            if (callParam == null)
                return string.Empty;
            return callParam.GetName();
        }

        public static string GetParameters(this CallParam callParam)
        {
            if (callParam == null)
                return string.Empty;
            return callParam.GetParameters();
        }
    }
}

/*
 * Reads the WSDL of a SOAP web service over HTTP and turns each bound operation that declares a
 * SOAP action into a WebMethodInfo with its input parameters. OpenWsdl is the only way to get an
 * instance, and it keeps one per address in a static cache that ignores case and is guarded by a
 * lock. ReadWsdl downloads and parses the description. For each operation, GetInputParameters
 * follows the binding to its port type and input message, and GetElementChildren expands
 * document/literal elements into the children of their sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Services.Description;
using System.Xml.Schema;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// The web methods of a web service, read from its WSDL (the address of the service followed by "?wsdl").
    /// </summary>
    public class WebServiceInfo
    {
        #region Members

        private static readonly Dictionary<string, WebServiceInfo> _cache = new Dictionary<string, WebServiceInfo>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructors

        private WebServiceInfo(string url)
        {
            Url = url;
            WebMethods = new WebMethodInfoCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The address of the web service.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// The web methods of the service, keyed by SOAP action.
        /// </summary>
        public WebMethodInfoCollection WebMethods { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the WSDL of a web service (kept once read).
        /// </summary>
        public static WebServiceInfo OpenWsdl(string url, int timeout)
        {
            return OpenWsdl(url, timeout, false);
        }

        /// <summary>
        /// Reads the WSDL of a web service; <paramref name="clearCache"/> reads it again.
        /// </summary>
        public static WebServiceInfo OpenWsdl(string url, int timeout, bool clearCache)
        {
            // The lock is held during the whole network read, so a concurrent call for any address
            // waits for it.
            lock (_cache)
            {
                WebServiceInfo info;
                // With clearCache the lookup is skipped and the fresh instance overwrites the old
                // entry below.
                if (!clearCache && _cache.TryGetValue(url, out info))
                {
                    return info;
                }

                info = new WebServiceInfo(url);
                // When the request or parsing throws, nothing is cached and the exception reaches
                // the caller.
                info.ReadWsdl(timeout);
                _cache[url] = info;
                return info;
            }
        }

        private void ReadWsdl(int timeout)
        {
            string wsdlUrl = Url.EndsWith("wsdl", StringComparison.OrdinalIgnoreCase) ? Url : Url + "?wsdl";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(wsdlUrl);
            // A timeout of zero or less keeps the request's default.
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }

            ServiceDescription description;
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                description = ServiceDescription.Read(stream);
            }

            foreach (Binding binding in description.Bindings)
            {
                foreach (OperationBinding operationBinding in binding.Operations)
                {
                    // Operations without a SOAP operation binding have no action and are skipped.
                    // When another binding repeats an action, the first one read is kept, because
                    // the keyed collection throws on a duplicate key.
                    string soapAction = operationBinding.Extensions.OfType<SoapOperationBinding>().Select(entry => entry.SoapAction).FirstOrDefault();
                    if (soapAction == null || WebMethods.Contains(soapAction))
                    {
                        continue;
                    }

                    WebMethods.Add(new WebMethodInfo(operationBinding.Name, soapAction, description.TargetNamespace, GetInputParameters(description, binding, operationBinding.Name)));
                }
            }
        }

        private static Parameter[] GetInputParameters(ServiceDescription description, Binding binding, string operationName)
        {
            List<Parameter> parameters = new List<Parameter>();
            // The port type is looked up by local name only, ignoring its namespace.
            PortType portType = description.PortTypes[binding.Type.Name];
            Operation operation = portType?.Operations.Cast<Operation>().FirstOrDefault(entry => entry.Name == operationName);
            if (operation?.Messages.Input == null)
            {
                return parameters.ToArray();
            }

            Message message = description.Messages[operation.Messages.Input.Message.Name];
            if (message == null)
            {
                return parameters.ToArray();
            }

            foreach (MessagePart part in message.Parts)
            {
                if (part.Element != null && !part.Element.IsEmpty)
                {
                    // document/literal: the parameters are the children of the element
                    parameters.AddRange(GetElementChildren(description, part.Element.Name));
                }
                else
                {
                    // Other parts are named directly by their type; the type name is null when the
                    // part declares none.
                    parameters.Add(new Parameter(part.Name, part.Type?.Name));
                }
            }

            return parameters.ToArray();
        }

        private static IEnumerable<Parameter> GetElementChildren(ServiceDescription description, string elementName)
        {
            foreach (XmlSchema schema in description.Types.Schemas)
            {
                // The first schema whose element of that name has a complex type with a sequence
                // supplies the parameters; only direct element items of the sequence are taken.
                XmlSchemaElement element = schema.Items.OfType<XmlSchemaElement>().FirstOrDefault(entry => entry.Name == elementName);
                XmlSchemaComplexType complexType = element?.SchemaType as XmlSchemaComplexType;
                XmlSchemaSequence sequence = complexType?.Particle as XmlSchemaSequence;
                if (sequence != null)
                {
                    return sequence.Items.OfType<XmlSchemaElement>().Select(entry => new Parameter(entry.Name, entry.SchemaTypeName.Name)).ToList();
                }
            }

            // Reached when no schema defines the element with a sequence, which gives the
            // operation no parameters for this part.
            return Enumerable.Empty<Parameter>();
        }

        #endregion
    }
}

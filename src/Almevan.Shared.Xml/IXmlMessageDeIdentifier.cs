/*
 * Contract for de-identifying one XML message. It applies a list of field rules, option flags and
 * a shared context, and returns a per-message result. The message is supplied either through a
 * pointer or as an already loaded document with its namespaces.
 */
using System.Collections.Generic;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    public interface IXmlMessageDeIdentifier
    {
        MessageDeIdentificationResult DeIdentifySingleMessage(
            List<DeIdentificationField> deIdentificationFields,
            MessagePointer messagePointer,
            DeIdentificationOptions options,
            GenericDeIdentificationContext context
        );

        MessageDeIdentificationResult DeIdentifySingleMessage(
            List<DeIdentificationField> deIdentificationFields,
            XmlDocumentWithNamespaces document,
            DeIdentificationOptions options,
            GenericDeIdentificationContext context
        );
    }
}

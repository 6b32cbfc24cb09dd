/*
 * Serves as a lazy handle to a message stored in a file reached through OpenSourceEntry, and
 * implements IMessage by loading on demand. GetMessageObject parses the file into a new Message on
 * every call, through XmlUtil and XmlMessageReader, and links that message back to this pointer.
 * GetXmlDocumentWithNamespaces loads only the raw document. Load failures become
 * LoadMessageException with this pointer and a "- name: reason" text, while the ref overload
 * collects them instead of throwing.
 */
using System;
using System.IO;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml
{
    public class MessagePointer : IMessage
    {
        public OpenSaveEntry OpenSourceEntry { get; set; }
        public Message GetMessageObject()
        {
            // Without an entry there is nothing to load and null is returned.
            if (OpenSourceEntry != null)
            {
                // A missing local file throws here, whereas GetXmlDocumentWithNamespaces returns
                // null in the same case.
                if (!OpenSourceEntry.LocalExists)
                {
                    String file_not_exist = ResourceUtil.GetResource(Resource.ResourceManager, "lblMessagePointer_GetMessageObjectFileNotExist");
                    file_not_exist = string.Format("- {0}: {1}", OpenSourceEntry.DisplayFullName, file_not_exist);
                    throw new LoadMessageException(this, file_not_exist, null);
                }
                Message message = null;
                try
                {
                    XmlDocumentWithNamespaces document = XmlUtil.LoadXmlDocumentWithNamespaces(OpenSourceEntry.LocalFullName);
                    message = XmlMessageReader.ReadMessageFromDocument(document.Document, document.Namespaces);
                }
                catch (Exception e)
                {
                    String errorMessage = string.Format("- {0}: {1}", OpenSourceEntry.DisplayFullName, e.Message);
                    throw new LoadMessageException(this, errorMessage, e);
                }
                if (message != null)
                {
                    // The back-link makes the loaded message's GetMessagePointer return this
                    // pointer.
                    message.MessagePointer = this;
                }
                return message;
            }
            return null;
        }
        public MessagePointer GetMessagePointer()
        {
            return this;
        }
        public XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces()
        {
            XmlDocumentWithNamespaces document;
            // Checks existence with File.Exists on LocalFullName; no entry or no file gives null
            // without an exception.
            if (OpenSourceEntry != null && File.Exists(OpenSourceEntry.LocalFullName))
            {
                try
                {
                    document = XmlUtil.LoadXmlDocumentWithNamespaces(OpenSourceEntry.LocalFullName);
                }
                catch (Exception e)
                {
                    String errorMessage = string.Format("- {0}: {1}", OpenSourceEntry.DisplayFullName, e.Message);
                    throw new LoadMessageException(this, errorMessage, e);
                }
            }
            else
            {
                return null;
            }
            return document;
        }

        /// <summary>
        /// Adds a LoadMessageException to loadMessagesError, creating it when null, and returns
        /// null instead of throwing.
        /// </summary>
        public XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces(ref LoadMessagesErrorEventArgs loadMessagesError)
        {
            XmlDocumentWithNamespaces xmlDocumentWithNamespaces = null;
            try
            {
                xmlDocumentWithNamespaces = GetXmlDocumentWithNamespaces();
            }
            catch (LoadMessageException e)
            {
                loadMessagesError = loadMessagesError ?? new LoadMessagesErrorEventArgs();
                loadMessagesError.MessageErrors.Add(e);
            }
            return xmlDocumentWithNamespaces;
        }

        /// <summary>
        /// Returns null when no document is available; load errors still propagate as
        /// LoadMessageException.
        /// </summary>
        public string GetValue(string xPath)
        {
            var document = GetXmlDocumentWithNamespaces();
            if (document != null)
            {
                return document.GetValue(xPath);
            }
            return null;
        }
    }
}

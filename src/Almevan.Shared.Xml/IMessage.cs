namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     A message representation.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        ///     Gets the <see cref="MessagePointer" />.
        /// </summary>
        /// <returns>
        ///     The <see cref="MessagePointer" />.
        /// </returns>
        MessagePointer GetMessagePointer();

        /// <summary>
        ///     Gets the <see cref="Message" /> object.
        /// </summary>
        /// <returns>
        ///     The <see cref="Message" /> object.
        /// </returns>
        Message GetMessageObject();

        /// <summary>
        ///     Gets the <see cref="Xml.XmlDocumentWithNamespaces" />.
        /// </summary>
        /// <returns>
        ///     The <see cref="Xml.XmlDocumentWithNamespaces" />.
        /// </returns>
        XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces();

        /// <summary>
        ///     Gets the <see cref="Xml.XmlDocumentWithNamespaces" />.
        /// </summary>
        /// <returns>
        ///     The <see cref="Xml.XmlDocumentWithNamespaces" />.
        /// </returns>
        XmlDocumentWithNamespaces GetXmlDocumentWithNamespaces(
            ref LoadMessagesErrorEventArgs loadMessagesError
        );

        /// <summary>
        ///     Gets the value of a xpath.
        /// </summary>
        /// <param name="xPath">
        ///     The xPath to extract.
        /// </param>
        /// <returns>
        ///     The value or null if not found.
        /// </returns>
        string GetValue(
            string xPath
        );
    }
}

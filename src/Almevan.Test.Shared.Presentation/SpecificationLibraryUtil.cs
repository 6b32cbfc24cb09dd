using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Reads the HL7 v2 and XML specifications that the tasks of a scenario suite name by their library id.
    /// </summary>
    public static class SpecificationLibraryUtil
    {
        #region Methods

        /// <summary>
        /// Returns the HL7 v2 specification of a library id and its library document (null when not found).
        /// </summary>
        public static SpecificationDefinition GetSpecificationDefinition(string specificationId, out LibraryDocument document)
        {
            document = string.IsNullOrEmpty(specificationId) ? null : DocumentLibraryUtil.GetLibraryDocumentById(specificationId);
            return document == null ? null : HL7LibraryUtil.GetSpecificationDefinitionFromId(specificationId);
        }

        /// <summary>
        /// Returns the XML specification of a library id and its library document (null when not found).
        /// </summary>
        public static SpecificationDefinitionXml GetSpecificationDefinitionXml(string specificationId, out LibraryDocument document)
        {
            document = string.IsNullOrEmpty(specificationId) ? null : DocumentLibraryUtil.GetLibraryDocumentById(specificationId);
            if (document == null)
            {
                return null;
            }

            GetLibraryDocumentResult libraryDocumentResult = LibraryUtil.GetLibraryDocument(specificationId, null);
            if (!libraryDocumentResult.Found || !libraryDocumentResult.OpenSaveEntry.LibraryExists)
            {
                return null;
            }

            LibraryUtil.DownloadLibraryDocument(libraryDocumentResult.OpenSaveEntry);
            if (!libraryDocumentResult.OpenSaveEntry.LocalExists)
            {
                return null;
            }

            return Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(libraryDocumentResult.OpenSaveEntry.LocalFullName);
        }

        #endregion
    }
}

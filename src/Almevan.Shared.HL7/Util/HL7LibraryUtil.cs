/*
 * Loads a specification definition package from the document library, found either by path or by
 * id. Both public methods pass through one private helper. That helper checks the library entry,
 * downloads it to a local copy and then loads the package from that copy. The failures handled
 * there (entry not found, wrong package type, no local file, load error) come back as null.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using System;

namespace Almevan.Shared.HL7.Util
{
    public static class HL7LibraryUtil
    {
        public static SpecificationDefinition GetSpecificationDefinitionFromPath(string specificationPath)
        {
            // The id argument is null, so the lookup goes by path only.
            GetLibraryDocumentResult libraryDocumentResult = LibraryUtil.GetLibraryDocument(null, specificationPath);
            return GetSpecificationDefinitionFromLibraryDocumentResult(libraryDocumentResult);
        }

        public static SpecificationDefinition GetSpecificationDefinitionFromId(string specificationId)
        {
            GetLibraryDocumentResult libraryDocumentResult = LibraryUtil.GetLibraryDocument(specificationId, null);
            return GetSpecificationDefinitionFromLibraryDocumentResult(libraryDocumentResult);
        }

        private static SpecificationDefinition GetSpecificationDefinitionFromLibraryDocumentResult(GetLibraryDocumentResult libraryDocumentResult)
        {
            // Short-circuit order matters: OpenSaveEntry is read only after Found is true.
            if (!libraryDocumentResult.Found || !libraryDocumentResult.OpenSaveEntry.LibraryExists || libraryDocumentResult.OpenSaveEntry.DocumentPackageType != DocumentPackageType.SpecificationDefinition)
            {
                return null;
            }

            LibraryUtil.DownloadLibraryDocument(libraryDocumentResult.OpenSaveEntry);

            // The download may still leave no local file, so that is checked before loading.
            if (!libraryDocumentResult.OpenSaveEntry.LocalExists)
            {
                return null;
            }

            try
            {
                return SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(libraryDocumentResult.OpenSaveEntry.LocalFullName);
            }
            catch (Exception ex)
            {
                // Load errors are logged and then turned into null, so callers must check for
                // null.
                ErrorUtil.LogError(ex);
                return null;
            }
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the document version manager: the versions of a library document and whether they can be compared.
    /// </summary>
    public class ManageDocumentVersionModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageDocumentVersionModel"/> class.
        /// </summary>
        /// <param name="documentVersions">The versions of the document.</param>
        /// <param name="isXmlReferenceDefinition">if set to <c>true</c> the document is an XML profile, whose versions are not
        /// compared (the library hub compares versions of a profile as HL7 profiles).</param>
        public ManageDocumentVersionModel(List<DocumentVersion> documentVersions, bool isXmlReferenceDefinition)
        {
            CompareEnabled = !isXmlReferenceDefinition;
            DocumentVersions = new BindingList<DocumentVersionModel>(
                (documentVersions ?? new List<DocumentVersion>()).Select(entry => new DocumentVersionModel(entry)).ToList());
        }

        #endregion

        #region Properties

        public bool CompareEnabled { get; private set; }

        public BindingList<DocumentVersionModel> DocumentVersions { get; private set; }

        #endregion
    }
}

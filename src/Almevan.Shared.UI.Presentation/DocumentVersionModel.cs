using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one version of a library document in the document version manager.
    /// </summary>
    public class DocumentVersionModel
    {
        #region Variables

        private readonly DocumentVersion _documentVersion;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentVersionModel"/> class.
        /// </summary>
        /// <param name="documentVersion">The document version.</param>
        public DocumentVersionModel(DocumentVersion documentVersion)
        {
            _documentVersion = documentVersion;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _documentVersion.Name; }
        }

        public string Version
        {
            get { return _documentVersion.Version; }
        }

        public string Contributor
        {
            get { return _documentVersion.Contributor; }
        }

        public DateTime Date
        {
            get { return _documentVersion.Date; }
        }

        public string CommitComment
        {
            get { return _documentVersion.CommitComment; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the document version.
        /// </summary>
        public DocumentVersion GetObjectFromModel()
        {
            return _documentVersion;
        }

        #endregion
    }
}

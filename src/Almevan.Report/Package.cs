using System;
using System.Collections.Generic;
using System.IO;
using Almevan.Shared;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Almevan.Report
{
    /// <summary>
    /// Writes a Word report (its document and images) into a .docx package, and reads the document of such a package back.
    /// </summary>
    public static class Package
    {
        #region Constants
        /// <summary>
        /// The relationship ids the report's section properties give its header and footer.
        /// </summary>
        private const string HEADER_RELATIONSHIP_ID = "rId8";
        private const string FOOTER_RELATIONSHIP_ID = "rId9";
        #endregion

        #region Methods
        /// <summary>
        /// Creates the .docx file <paramref name="filePath"/> holding <paramref name="document"/>, its images
        /// (each under its relationship id), an empty header and footer, dated <paramref name="lastModifiedDate"/>.
        /// </summary>
        public static void CreatePackage(string filePath, Document document, List<ReportImage> reportImages, DateTime lastModifiedDate)
        {
            try
            {
                using (WordprocessingDocument wordDocument = WordprocessingDocument.Create(filePath, WordprocessingDocumentType.Document))
                {
                    MainDocumentPart mainPart = wordDocument.AddMainDocumentPart();
                    mainPart.Document = document;

                    mainPart.AddNewPart<HeaderPart>(HEADER_RELATIONSHIP_ID).Header = new Header(new Paragraph());
                    mainPart.AddNewPart<FooterPart>(FOOTER_RELATIONSHIP_ID).Footer = new Footer(new Paragraph());

                    if (reportImages != null)
                    {
                        foreach (ReportImage reportImage in reportImages)
                        {
                            ImagePart imagePart = mainPart.AddImagePart(GetImagePartType(reportImage.FileName), reportImage.RelationshipId);
                            reportImage.FileStream.Position = 0;
                            imagePart.FeedData(reportImage.FileStream);
                        }
                    }

                    wordDocument.PackageProperties.Modified = lastModifiedDate;
                    mainPart.Document.Save();
                }
            }
            catch (Exception ex)
            {
                throw new PackageException(ex.Message, ex, PackageExceptionType.CannotCreateFile);
            }
        }

        /// <summary>
        /// Gets (a copy of) the document of the .docx file <paramref name="filePath"/>.
        /// </summary>
        public static OpenXmlElement GetPackageDocumentContent(string filePath)
        {
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(filePath, false))
            {
                return wordDocument.MainDocumentPart.Document.CloneNode(true);
            }
        }

        private static ImagePartType GetImagePartType(string fileName)
        {
            switch ((Path.GetExtension(fileName ?? string.Empty) ?? string.Empty).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return ImagePartType.Jpeg;
                case ".gif":
                    return ImagePartType.Gif;
                case ".bmp":
                    return ImagePartType.Bmp;
                default:
                    return ImagePartType.Png;
            }
        }
        #endregion
    }
}

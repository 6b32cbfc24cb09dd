/*
 * Chooses the 16- and 32-pixel branding images for each document package type and builds a
 * 16-pixel image list keyed by type name. Each size has its own switch over the same cases. For
 * most types isShortcut picks the shortcut variant, while Folder and DocumentLibrary ignore it,
 * and a type without a case gets the generic image. The one-argument overloads ask for the plain
 * image, and the image list calls GetIcon16 for each key it fills.
 */
using System.Windows.Forms;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared
{
	public static partial class DocumentPackageTypeUtil
	{
		/// <summary>
		/// Same as GetIcon16(type, false): the plain, non-shortcut image.
		/// </summary>
		public static System.Drawing.Image GetIcon16(this DocumentPackageType type)
		{
			return GetIcon16(type, false);
		}

		/// <summary>
		/// Returns the 16-pixel image for type; for example, (Spreadsheet, true) gives
		/// DocumentPackageType_Spreadsheet_16_Shortcut and (Spreadsheet, false) gives the plain _16
		/// image.
		/// </summary>
		public static System.Drawing.Image GetIcon16(this DocumentPackageType type, bool isShortcut)
		{
			// Starts as null, but every branch, the default included, assigns an image before the
			// return.
			System.Drawing.Image image = null;
			switch (type)
			{
				case DocumentPackageType.WordProcessing:
					// Each case that has a shortcut variant has this shape: the flag picks between
					// the _Shortcut resource and the plain one of the same type and size.
					image = isShortcut ? ResourceBranding.DocumentPackageType_WordProcessing_16_Shortcut : ResourceBranding.DocumentPackageType_WordProcessing_16;
					break;
				case DocumentPackageType.Spreadsheet:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Spreadsheet_16_Shortcut : ResourceBranding.DocumentPackageType_Spreadsheet_16;
					break;
				case DocumentPackageType.PDF:
					image = isShortcut ? ResourceBranding.DocumentPackageType_PDF_16_Shortcut : ResourceBranding.DocumentPackageType_PDF_16;
					break;
				case DocumentPackageType.HL7Messages:
					image = isShortcut ? ResourceBranding.DocumentPackageType_HL7Messages_16_Shortcut : ResourceBranding.DocumentPackageType_HL7Messages_16;
					break;
				case DocumentPackageType.GapAnalysis:
					image = isShortcut ? ResourceBranding.DocumentPackageType_GapAnalysis_16_Shortcut : ResourceBranding.DocumentPackageType_GapAnalysis_16;
					break;
				case DocumentPackageType.DeIdentificationSettings:
					// The settings type and its Xml form have separate cases and images, as do
					// ConformanceProfile and SearchAndFilterSettings below.
					image = isShortcut ? ResourceBranding.DocumentPackageType_DeIdentificationSettings_16_Shortcut : ResourceBranding.DocumentPackageType_DeIdentificationSettings_16;
					break;
				case DocumentPackageType.DeIdentificationSettingsXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_DeIdentificationSettingsXml_16_Shortcut : ResourceBranding.DocumentPackageType_DeIdentificationSettingsXml_16;
					break;
				case DocumentPackageType.ScenarioSuite:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ScenarioSuite_16_Shortcut : ResourceBranding.DocumentPackageType_ScenarioSuite_16;
					break;
				case DocumentPackageType.ConformanceProfile:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ConformanceProfile_16_Shortcut : ResourceBranding.DocumentPackageType_ConformanceProfile_16;
					break;
				case DocumentPackageType.ConformanceProfileXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ConformanceProfileXml_16_Shortcut : ResourceBranding.DocumentPackageType_ConformanceProfileXml_16;
					break;
				// Folder has no shortcut image: isShortcut is ignored, so (Folder, true) returns
				// the same image as (Folder, false).
				case DocumentPackageType.Folder:
					image = ResourceBranding.DocumentPackageType_Folder_16;
					break;
				// DocumentLibrary likewise ignores isShortcut.
				case DocumentPackageType.DocumentLibrary:
					image = ResourceBranding.DocumentPackageType_DocumentLibrary_16;
					break;
				case DocumentPackageType.SearchAndFilterSettings:
					image = isShortcut ? ResourceBranding.DocumentPackageType_SearchAndFilterSettings_16_Shortcut : ResourceBranding.DocumentPackageType_SearchAndFilterSettings_16;
					break;
				case DocumentPackageType.SearchAndFilterSettingsXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_SearchAndFilterSettingsXml_16_Shortcut : ResourceBranding.DocumentPackageType_SearchAndFilterSettingsXml_16;
					break;
				case DocumentPackageType.GapAnalysisFilters:
					image = isShortcut ? ResourceBranding.DocumentPackageType_GapAnalysisFilters_16_Shortcut : ResourceBranding.DocumentPackageType_GapAnalysisFilters_16;
					break;
				case DocumentPackageType.Xml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Xml_16_Shortcut : ResourceBranding.DocumentPackageType_Xml_16;
					break;
				case DocumentPackageType.Image:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Image_16_Shortcut : ResourceBranding.DocumentPackageType_Image_16;
					break;
				case DocumentPackageType.Zip:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Zip_16_Shortcut : ResourceBranding.DocumentPackageType_Zip_16;
					break;
				case DocumentPackageType.Diagram:
					// Diagram gets images of its own here, unlike WebService, which has no case
					// and gets the generic one.
					image = isShortcut ? ResourceBranding.DocumentPackageType_Diagram_16_Shortcut : ResourceBranding.DocumentPackageType_Diagram_16;
					break;
				case DocumentPackageType.MessageGeneratorSettings:
					image = isShortcut ? ResourceBranding.DocumentPackageType_MessageGeneratorSettings_16_Shortcut : ResourceBranding.DocumentPackageType_MessageGeneratorSettings_16;
					break;
				// Types with no case, Generic and WebService among them, get the generic image,
				// still honouring isShortcut.
				default:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Generic_16_Shortcut : ResourceBranding.DocumentPackageType_Generic_16;
					break;
			}
			// The image is returned as ResourceBranding gives it; no copy or resize is made here.
			return image;
		}

		/// <summary>
		/// Same as GetIcon32(type, false).
		/// </summary>
		public static System.Drawing.Image GetIcon32(this DocumentPackageType type)
		{
			return GetIcon32(type, false);
		}

		/// <summary>
		/// Mirrors GetIcon16 at 32 pixels, with the same case list and the same rules; a type added
		/// to one switch but not the other gets its own image at one size and the generic image at
		/// the other.
		/// </summary>
		public static System.Drawing.Image GetIcon32(this DocumentPackageType type, bool isShortcut)
		{
			System.Drawing.Image image = null;
			switch (type)
			{
				case DocumentPackageType.WordProcessing:
					image = isShortcut ? ResourceBranding.DocumentPackageType_WordProcessing_32_Shortcut : ResourceBranding.DocumentPackageType_WordProcessing_32;
					break;
				case DocumentPackageType.Spreadsheet:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Spreadsheet_32_Shortcut : ResourceBranding.DocumentPackageType_Spreadsheet_32;
					break;
				case DocumentPackageType.PDF:
					image = isShortcut ? ResourceBranding.DocumentPackageType_PDF_32_Shortcut : ResourceBranding.DocumentPackageType_PDF_32;
					break;
				case DocumentPackageType.HL7Messages:
					image = isShortcut ? ResourceBranding.DocumentPackageType_HL7Messages_32_Shortcut : ResourceBranding.DocumentPackageType_HL7Messages_32;
					break;
				case DocumentPackageType.GapAnalysis:
					image = isShortcut ? ResourceBranding.DocumentPackageType_GapAnalysis_32_Shortcut : ResourceBranding.DocumentPackageType_GapAnalysis_32;
					break;
				case DocumentPackageType.DeIdentificationSettings:
					image = isShortcut ? ResourceBranding.DocumentPackageType_DeIdentificationSettings_32_Shortcut : ResourceBranding.DocumentPackageType_DeIdentificationSettings_32;
					break;
				case DocumentPackageType.DeIdentificationSettingsXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_DeIdentificationSettingsXml_32_Shortcut : ResourceBranding.DocumentPackageType_DeIdentificationSettingsXml_32;
					break;
				case DocumentPackageType.ScenarioSuite:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ScenarioSuite_32_Shortcut : ResourceBranding.DocumentPackageType_ScenarioSuite_32;
					break;
				case DocumentPackageType.ConformanceProfile:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ConformanceProfile_32_Shortcut : ResourceBranding.DocumentPackageType_ConformanceProfile_32;
					break;
				case DocumentPackageType.ConformanceProfileXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_ConformanceProfileXml_32_Shortcut : ResourceBranding.DocumentPackageType_ConformanceProfileXml_32;
					break;
				case DocumentPackageType.Folder:
					// As at 16 pixels, Folder ignores isShortcut.
					image = ResourceBranding.DocumentPackageType_Folder_32;
					break;
				case DocumentPackageType.DocumentLibrary:
					// DocumentLibrary also ignores isShortcut at 32 pixels.
					image = ResourceBranding.DocumentPackageType_DocumentLibrary_32;
					break;
				case DocumentPackageType.SearchAndFilterSettings:
					image = isShortcut ? ResourceBranding.DocumentPackageType_SearchAndFilterSettings_32_Shortcut : ResourceBranding.DocumentPackageType_SearchAndFilterSettings_32;
					break;
				case DocumentPackageType.SearchAndFilterSettingsXml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_SearchAndFilterSettingsXml_32_Shortcut : ResourceBranding.DocumentPackageType_SearchAndFilterSettingsXml_32;
					break;
				case DocumentPackageType.GapAnalysisFilters:
					image = isShortcut ? ResourceBranding.DocumentPackageType_GapAnalysisFilters_32_Shortcut : ResourceBranding.DocumentPackageType_GapAnalysisFilters_32;
					break;
				case DocumentPackageType.Xml:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Xml_32_Shortcut : ResourceBranding.DocumentPackageType_Xml_32;
					break;
				case DocumentPackageType.Image:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Image_32_Shortcut : ResourceBranding.DocumentPackageType_Image_32;
					break;
				case DocumentPackageType.Zip:
					image = isShortcut ? ResourceBranding.DocumentPackageType_Zip_32_Shortcut : ResourceBranding.DocumentPackageType_Zip_32;
					break;
				case DocumentPackageType.Diagram:
					// For example, (Diagram, true) gives DocumentPackageType_Diagram_32_Shortcut.
					image = isShortcut ? ResourceBranding.DocumentPackageType_Diagram_32_Shortcut : ResourceBranding.DocumentPackageType_Diagram_32;
					break;
				case DocumentPackageType.MessageGeneratorSettings:
					image = isShortcut ? ResourceBranding.DocumentPackageType_MessageGeneratorSettings_32_Shortcut : ResourceBranding.DocumentPackageType_MessageGeneratorSettings_32;
					break;
				default:
					// Unlisted types, Generic and WebService included, fall back to the generic
					// 32-pixel image or its shortcut form.
					image = isShortcut ? ResourceBranding.DocumentPackageType_Generic_32_Shortcut : ResourceBranding.DocumentPackageType_Generic_32;
					break;
			}
			return image;
		}

        /// <summary>
        /// Builds a new ImageList that the caller owns. Keys are the enum name for the plain image
        /// and the name plus "_Shortcut" for the shortcut image, for example "PDF" and
        /// "PDF_Shortcut".
        /// </summary>
        public static ImageList CreateDocumentPackageTypeImageList()
        {
			// The 32-bit colour depth keeps the icons' alpha channel, and ImageSize stays at its
			// 16x16 default, matching the GetIcon16 images; no 32-pixel image is added. Folder and
			// DocumentLibrary get only a plain key, so "Folder_Shortcut" has no entry. Because
			// GetIcon16 has no WebService case, the WebService keys hold the generic images.
			return new ImageList
			{
				ColorDepth = ColorDepth.Depth32Bit,
				Images =
				{
					{DocumentPackageType.Generic.ToString(), GetIcon16(DocumentPackageType.Generic, false)},
					{ $"{DocumentPackageType.Generic.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Generic, true) },
					{DocumentPackageType.WordProcessing.ToString(), GetIcon16(DocumentPackageType.WordProcessing, false)},
					{ $"{DocumentPackageType.WordProcessing.ToString()}_Shortcut", GetIcon16(DocumentPackageType.WordProcessing, true) },
					{DocumentPackageType.Spreadsheet.ToString(), GetIcon16(DocumentPackageType.Spreadsheet, false)},
					{ $"{DocumentPackageType.Spreadsheet.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Spreadsheet, true) },
					{DocumentPackageType.PDF.ToString(), GetIcon16(DocumentPackageType.PDF, false)},
					{ $"{DocumentPackageType.PDF.ToString()}_Shortcut", GetIcon16(DocumentPackageType.PDF, true) },
					{DocumentPackageType.HL7Messages.ToString(), GetIcon16(DocumentPackageType.HL7Messages, false)},
					{ $"{DocumentPackageType.HL7Messages.ToString()}_Shortcut", GetIcon16(DocumentPackageType.HL7Messages, true) },
					{DocumentPackageType.GapAnalysis.ToString(), GetIcon16(DocumentPackageType.GapAnalysis, false)},
					{ $"{DocumentPackageType.GapAnalysis.ToString()}_Shortcut", GetIcon16(DocumentPackageType.GapAnalysis, true) },
					{DocumentPackageType.DeIdentificationSettings.ToString(), GetIcon16(DocumentPackageType.DeIdentificationSettings, false)},
					{ $"{DocumentPackageType.DeIdentificationSettings.ToString()}_Shortcut", GetIcon16(DocumentPackageType.DeIdentificationSettings, true) },
					{DocumentPackageType.DeIdentificationSettingsXml.ToString(), GetIcon16(DocumentPackageType.DeIdentificationSettingsXml, false)},
					{ $"{DocumentPackageType.DeIdentificationSettingsXml.ToString()}_Shortcut", GetIcon16(DocumentPackageType.DeIdentificationSettingsXml, true) },
					{DocumentPackageType.ScenarioSuite.ToString(), GetIcon16(DocumentPackageType.ScenarioSuite, false)},
					{ $"{DocumentPackageType.ScenarioSuite.ToString()}_Shortcut", GetIcon16(DocumentPackageType.ScenarioSuite, true) },
					{DocumentPackageType.ConformanceProfile.ToString(), GetIcon16(DocumentPackageType.ConformanceProfile, false)},
					{ $"{DocumentPackageType.ConformanceProfile.ToString()}_Shortcut", GetIcon16(DocumentPackageType.ConformanceProfile, true) },
					{DocumentPackageType.ConformanceProfileXml.ToString(), GetIcon16(DocumentPackageType.ConformanceProfileXml, false)},
					{ $"{DocumentPackageType.ConformanceProfileXml.ToString()}_Shortcut", GetIcon16(DocumentPackageType.ConformanceProfileXml, true) },
					{DocumentPackageType.Folder.ToString(), GetIcon16(DocumentPackageType.Folder, false) },
					{ DocumentPackageType.DocumentLibrary.ToString(), GetIcon16(DocumentPackageType.DocumentLibrary, false) },
					{DocumentPackageType.SearchAndFilterSettings.ToString(), GetIcon16(DocumentPackageType.SearchAndFilterSettings, false)},
					{ $"{DocumentPackageType.SearchAndFilterSettings.ToString()}_Shortcut", GetIcon16(DocumentPackageType.SearchAndFilterSettings, true) },
					{DocumentPackageType.SearchAndFilterSettingsXml.ToString(), GetIcon16(DocumentPackageType.SearchAndFilterSettingsXml, false)},
					{ $"{DocumentPackageType.SearchAndFilterSettingsXml.ToString()}_Shortcut", GetIcon16(DocumentPackageType.SearchAndFilterSettingsXml, true) },
					{DocumentPackageType.GapAnalysisFilters.ToString(), GetIcon16(DocumentPackageType.GapAnalysisFilters, false)},
					{ $"{DocumentPackageType.GapAnalysisFilters.ToString()}_Shortcut", GetIcon16(DocumentPackageType.GapAnalysisFilters, true) },
					{DocumentPackageType.Xml.ToString(), GetIcon16(DocumentPackageType.Xml, false)},
					{ $"{DocumentPackageType.Xml.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Xml, true) },
					{DocumentPackageType.WebService.ToString(), GetIcon16(DocumentPackageType.WebService, false)},
					{ $"{DocumentPackageType.WebService.ToString()}_Shortcut", GetIcon16(DocumentPackageType.WebService, true) },
					{DocumentPackageType.Image.ToString(), GetIcon16(DocumentPackageType.Image, false)},
					{ $"{DocumentPackageType.Image.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Image, true) },
					{DocumentPackageType.Zip.ToString(), GetIcon16(DocumentPackageType.Zip, false)},
					{ $"{DocumentPackageType.Zip.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Zip, true) },
					{DocumentPackageType.Diagram.ToString(), GetIcon16(DocumentPackageType.Diagram, false)},
					{ $"{DocumentPackageType.Diagram.ToString()}_Shortcut", GetIcon16(DocumentPackageType.Diagram, true) },
					{DocumentPackageType.MessageGeneratorSettings.ToString(), GetIcon16(DocumentPackageType.MessageGeneratorSettings, false)},
					{ $"{DocumentPackageType.MessageGeneratorSettings.ToString()}_Shortcut", GetIcon16(DocumentPackageType.MessageGeneratorSettings, true) },
				}
			};
        }
    }
}

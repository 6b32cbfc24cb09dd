using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Almevan.Shared
{
    /// <summary>
    /// File extensions, dialog filters, names and display names of the document package types.
    /// Extensions are given without the dot, except the alternate extensions (compared to FileInfo.Extension).
    /// </summary>
    public static partial class DocumentPackageTypeUtil
    {
        #region Constants

        private const string NEW_FILE_NAME_FORMAT = "New {0}.{1}";
        private const string FILTER_FORMAT = "{0} ({1})|{1}";
        private const string ALL_FILES_FILTER = "All files (*.*)|*.*";
        private const string ALL_FILES_DISPLAY_VALUE = "All files (*.*)";

        #endregion

        #region Fields

        /// <summary>
        /// Extensions of each type: the default one first, then the other ones the type is read from.
        /// </summary>
        private static readonly Dictionary<DocumentPackageType, string[]> _extensions = new Dictionary<DocumentPackageType, string[]>
        {
            { DocumentPackageType.WordProcessing, new[] { "docx", "doc" } },
            { DocumentPackageType.Word, new[] { "docx", "doc" } },
            { DocumentPackageType.Spreadsheet, new[] { "xlsx", "xls" } },
            { DocumentPackageType.Excel, new[] { "xlsx", "xls" } },
            { DocumentPackageType.GapAnalysisSpreadsheetReport, new[] { "xlsx" } },
            { DocumentPackageType.PDF, new[] { "pdf" } },
            { DocumentPackageType.HL7Messages, new[] { "hl7", "txt", "log", "seg" } },
            { DocumentPackageType.GapAnalysis, new[] { "cxg" } },
            { DocumentPackageType.GapAnalysisFilters, new[] { "cxgf" } },
            { DocumentPackageType.DeIdentificationSettings, new[] { "cxd" } },
            { DocumentPackageType.DeIdentificationSettingsXml, new[] { "cxdx" } },
            { DocumentPackageType.ScenarioSuite, new[] { "cxs" } },
            { DocumentPackageType.ConformanceProfile, new[] { "cxp", "crx" } },
            { DocumentPackageType.ConformanceProfileXml, new[] { "cxpx" } },
            { DocumentPackageType.DocumentLibrary, new[] { "cxl" } },
            { DocumentPackageType.SearchAndFilterSettings, new[] { "cxf" } },
            { DocumentPackageType.SearchAndFilterSettingsXml, new[] { "cxfx" } },
            { DocumentPackageType.MessageGeneratorSettings, new[] { "cxm" } },
            { DocumentPackageType.MessageGeneratorSettingsXml, new[] { "cxmg" } },
            { DocumentPackageType.Xml, new[] { "xml" } },
            { DocumentPackageType.MessageXml, new[] { "xml" } },
            { DocumentPackageType.XmlSchema, new[] { "xsd" } },
            { DocumentPackageType.Image, new[] { "jpeg", "jpg", "png", "bmp", "gif" } },
            { DocumentPackageType.PortableNetworkGraphic, new[] { "png" } },
            { DocumentPackageType.CSV, new[] { "csv" } },
            { DocumentPackageType.Zip, new[] { "zip" } },
            { DocumentPackageType.Diagram, new[] { "cxdg" } },
        };

        /// <summary>
        /// Display names of the types whose name, in capitals only, does not show its words.
        /// </summary>
        private static readonly Dictionary<DocumentPackageType, string> _displayNames = new Dictionary<DocumentPackageType, string>
        {
            { DocumentPackageType.DOCUMENTFOLDER, "Document Folder" },
            { DocumentPackageType.PROFILELIBRARY, "Profile Library" },
        };

        #endregion

        #region Methods

        /// <summary>
        /// Gets the default extension (without the dot) of the type; empty when the type has none.
        /// </summary>
        public static string GetDefaultExtension(DocumentPackageType type)
        {
            string[] extensions;
            return _extensions.TryGetValue(type, out extensions) ? extensions[0] : string.Empty;
        }

        /// <summary>
        /// Gets the default extension of the first type of the filters.
        /// </summary>
        public static string GetDefaultExtension(IEnumerable<DocumentPackageType> types)
        {
            return types == null ? string.Empty : GetDefaultExtension(types.FirstOrDefault(p => p != DocumentPackageType.All));
        }

        /// <summary>
        /// Gets all the extensions of the type, with the dot (as FileInfo.Extension gives them).
        /// </summary>
        public static List<string> GetAlternateExtensions(DocumentPackageType type)
        {
            string[] extensions;
            return _extensions.TryGetValue(type, out extensions) ? extensions.Select(p => "." + p).ToList() : new List<string>();
        }

        /// <summary>
        /// Gets the type of a file from its extension (with or without the dot).
        /// </summary>
        public static DocumentPackageType GetDocumentPackageTypeFromExtension(this string extension)
        {
            if (!string.IsNullOrEmpty(extension))
            {
                extension = extension.TrimStart('.').ToLowerInvariant();
                foreach (KeyValuePair<DocumentPackageType, string[]> pair in _extensions)
                {
                    if (pair.Value[0] == extension)
                    {
                        return pair.Key;
                    }
                }
                foreach (KeyValuePair<DocumentPackageType, string[]> pair in _extensions)
                {
                    if (pair.Value.Contains(extension))
                    {
                        return pair.Key;
                    }
                }
            }
            return DocumentPackageType.Generic;
        }

        /// <summary>
        /// Gets the type of a file from its name or path.
        /// </summary>
        public static DocumentPackageType GetDocumentPackageTypeFromName(this string name)
        {
            return string.IsNullOrEmpty(name) ? DocumentPackageType.Generic : GetDocumentPackageTypeFromExtension(Path.GetExtension(name));
        }

        /// <summary>
        /// Gets the name of the type (the key of its image in the image lists).
        /// </summary>
        public static string GetString(DocumentPackageType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Gets the name of the type's kind of document, the first name declared for its value (the files write it): an
        /// alias, the name another version uses, gives the name of its kind (ToString gives any name of the value).
        /// </summary>
        public static string GetName(DocumentPackageType type)
        {
            return typeof(DocumentPackageType).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(p => (DocumentPackageType)p.GetValue(null) == type)?.Name ?? type.ToString();
        }

        /// <summary>
        /// Gets the display name of the type (its words: GapAnalysisFilters gives "Gap Analysis Filters").
        /// </summary>
        public static string GetDisplayName(DocumentPackageType type)
        {
            string displayName;
            if (_displayNames.TryGetValue(type, out displayName))
            {
                return displayName;
            }
            return Regex.Replace(GetName(type).Replace("_", " "), "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// Gets the text of the type in a filter list: its display name and its extensions.
        /// </summary>
        public static string GetFilterDisplayValue(DocumentPackageType type)
        {
            string[] extensions;
            if (type == DocumentPackageType.All || !_extensions.TryGetValue(type, out extensions))
            {
                return ALL_FILES_DISPLAY_VALUE;
            }
            return string.Format("{0} ({1})", GetDisplayName(type), GetPattern(extensions));
        }

        /// <summary>
        /// Gets the file dialog filter of the type.
        /// </summary>
        public static string GetFilter(DocumentPackageType type)
        {
            string[] extensions;
            if (type == DocumentPackageType.All || !_extensions.TryGetValue(type, out extensions))
            {
                return ALL_FILES_FILTER;
            }
            return string.Format(FILTER_FORMAT, GetDisplayName(type), GetPattern(extensions));
        }

        /// <summary>
        /// Gets the file dialog filter of the types.
        /// </summary>
        public static string GetFilter(IEnumerable<DocumentPackageType> types)
        {
            List<DocumentPackageType> list = types != null ? types.Distinct().ToList() : new List<DocumentPackageType>();
            return list.Count == 0 ? ALL_FILES_FILTER : string.Join("|", list.Select(GetFilter));
        }

        /// <summary>
        /// Gets the name of a new file of the type.
        /// </summary>
        public static string GetNewFileName(DocumentPackageType type)
        {
            string extension = GetDefaultExtension(type);
            string name = string.Format(NEW_FILE_NAME_FORMAT, GetDisplayName(type), extension);
            return string.IsNullOrEmpty(extension) ? name.TrimEnd('.') : name;
        }

        private static string GetPattern(IEnumerable<string> extensions)
        {
            return string.Join(";", extensions.Select(p => "*." + p));
        }

        #endregion
    }
}

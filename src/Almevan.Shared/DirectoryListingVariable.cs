using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// List result of a directory listing.
    /// </summary>
    public class DirectoryListingVariableListResult : IVariableListResult
    {
        #region Flds

        /// <summary>
        /// File entries.
        /// </summary>
        private List<OpenSaveEntry> _entries;

        #endregion
        #region Prop

        /// <summary>
        /// Gets or sets the list of entries.
        /// </summary>
        public List<OpenSaveEntry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<OpenSaveEntry>();
                }

                return _entries;
            }
            set { _entries = value; }
        }

        /// <summary>
        /// Indicates if the entries collection contains at least one element.
        /// </summary>
        public bool ContainsEntry { get { return _entries != null && Entries.Count > 0; } }

        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        public int Count { get { return !ContainsEntry ? 0 : Entries.Count; } }

        #endregion
        #region Meths

        /// <summary>
        /// Add a file entry to the list.
        /// </summary>
        /// <param name="fileInfo">File information.</param>        
        public void AddEntry(System.IO.FileInfo fileInfo)
        {
            if (fileInfo != null)
            {
                Entries.Add(new OpenSaveEntry(fileInfo));
            }
        }

        /// <summary>
        /// Add a library entry to the list.
        /// </summary>
        /// <param name="libraryDocument">Library document from which the info file will be taken.</param>        
        public void AddEntry(LibraryDocument libraryDocument)
        {
            if (libraryDocument != null)
            {
                Entries.Add(new OpenSaveEntry(null, new LibraryFileInfo(libraryDocument)));
            }
        }

        /// <summary>
        /// Gets the entry file value at given index.
        /// </summary>
        /// <param name="index">Index of the desired entry.</param>
        /// <returns>The value at the given index.</returns>
        public string GetEntryValue(int index)
        {
            if (ContainsEntry && Count > index)
            {
                return this.Entries[index].DisplayFullName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a string that represents the current list.
        /// </summary>
        /// <returns>A comma-separated list of the entries' display names.</returns>
        public override string ToString()
        {
            return ContainsEntry ? string.Join(",", this.Entries.Select(p => p.DisplayFullName).ToArray()) : string.Empty;
        }
        
        #endregion  
    }
    /// <summary>
    /// Represents a variable representing listing of a directory.
    /// </summary>
    public class DirectoryListingVariable : Variable, ISequenceVariable, IListVariable
    {
        #region Constant Fields

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_DIRECTORY"/> constant used to bind the <see cref="Directory"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_DIRECTORY = "Directory";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_RECURSIVE"/> constant used to bind the <see cref="Recursive"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_RECURSIVE = "Recursive";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_FILENAME_PATTERN"/> constant used to bind the <see cref="FilenamePattern"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_USE_REGEX"/> constant used to bind the <see cref="UseRegex"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";

        /// <summary>
        /// Defines the <see cref="XML_ELEMENT_SEQUENCE_VALUE"/> constant used to bind the <see cref="SequenceValue"/> property.
        /// </summary>
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        #endregion
        #region CTORs

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryListingVariable"/> class.
        /// </summary>
        public DirectoryListingVariable()
        {
        }

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        /// <param name="copy">Variable to copy.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        public DirectoryListingVariable(DirectoryListingVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion
        #region Prop

        /// <summary>
        /// Gets the variable type.
        /// </summary>
        public override VariableType Type { get { return VariableType.DirectoryListing; } }

        /// <summary>
        /// Gets or sets the directory path.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// Gets or sets the recursive flag used for directory listing.
        /// </summary>
        public bool Recursive { get; set; }

        /// <summary>
        /// Gets or sets the filename pattern used for directory listing.
        /// </summary>
        public string FilenamePattern { get; set; }

        /// <summary>
        /// Indicates if the file name pattern should be viewed as Regex.
        /// </summary>
        public bool UseRegex { get; set; }

        /// <summary>
        /// Indicates if the variable value is a sequence value.
        /// </summary>
        public bool IsSequence { get { return true; } }

        /// <summary>
        /// Indicates if the sequence value should be recycled.
        /// </summary>
        public bool IsSequenceRecycling { get { return false; } }

        /// <summary>
        /// Instantiated object at the time the sequence is saved.
        /// </summary>
        public object SequenceValue { get; set; }

        /// <summary>
        /// Gets or sets the list result.
        /// </summary>
        public DirectoryListingVariableListResult ListResult { get; set; }

        /// <summary>
        /// Indicates if the ListResult property contains a list.
        /// </summary>
        public bool ContainsListResult { get { return ListResult != null; } }

        #endregion
        #region Meths [IListVariable]

        /// <summary>
        /// Gets the list result (if any).
        /// </summary>
        /// <returns>List result.</returns>
        public IVariableListResult GetListResult()
        {
            return ListResult;
        }

        #endregion
        #region Meths [Variable]

        /// <summary>
        /// Gets the list of generator names referenced by the variable.
        /// </summary>
        /// <returns>List of generator names.</returns>
        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> generatorNames = base.GetReferencedGeneratorNames();
            generatorNames.AddRange(Generator.ExtractGeneratorNames(Directory));
            generatorNames.AddRange(Generator.ExtractGeneratorNames(FilenamePattern));
            return generatorNames;
        }


        /// <summary>
        /// Produces a new instatiated object.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            ListResult = null;

            // ListPossibleValues can (non-optimized but) can be call to create possible values list
            ListPossibleValues(generator, generatorContext, variableContext);

            if (ListResult != null && ListResult.ContainsEntry)
            {
                // For sequence variable
                object existingSequenceValue = variableContext.GetExistingSequenceValue(Id);
                InstantiatedObject = SequenceUtil.GetEntryFromDirectoryListing(ListResult, ref existingSequenceValue);
                SequenceValue = existingSequenceValue;
            }
            
            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Lists all possible values without instantiated the variable.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            if (!ContainsListResult)
            {
                // Getting the files
                string directory = (!string.IsNullOrEmpty(Directory) && generatorContext != null)
                    ? generatorContext.ReplaceGeneratorNames(Directory) : Directory;

                string filenamePattern = (!string.IsNullOrEmpty(FilenamePattern) && generatorContext != null)
                    ? generatorContext.ReplaceGeneratorNames(FilenamePattern) : FilenamePattern;

                if (directory != null)
                {
                    ListLibraryFolderResult libraryListResult =
                        LibraryUtil.ListLibraryFolder(directory, Recursive, filenamePattern, UseRegex);

                    if (libraryListResult.Found)
                    {
                        ListResult = libraryListResult.DirectoryListing;
                    }
                    else
                    {
                        ListResult = FileUtil.ListDirectory(directory, Recursive, filenamePattern, UseRegex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a variable to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <remarks>The attribute type is already written.</remarks>        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_DIRECTORY, Directory);
            writer.WriteAttributeString(XML_ATTRIBUTE_RECURSIVE, Recursive.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FILENAME_PATTERN, FilenamePattern);
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_REGEX, UseRegex.ToString());

            if (SequenceValue != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
                WriteObject(writer, SequenceValue.GetType(), SequenceValue);
                writer.WriteEndElement();
            }
        }

        #endregion
        #region Meths [Protected]

        /// <summary>
        /// Copy given source instance properties values to current instance.
        /// </summary>
        /// <param name="variable">Source instance.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);

            DirectoryListingVariable src = variable as DirectoryListingVariable;

            if (src != null)
            {
                this.Directory = src.Directory;
                this.Recursive = src.Recursive;
                this.FilenamePattern = src.FilenamePattern;
                this.UseRegex = src.UseRegex;
                this.SequenceValue = src.SequenceValue;
                this.ListResult = src.ListResult;
                this.InstantiatedObject = src.InstantiatedObject;
            }
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represents a variable retrieved from a Excel file.
    /// </summary>
    public class ExcelFileVariable : Variable, ISequenceVariable, IFileVariable, IListVariable
    {
        #region Constant Fields

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_ALLOW_NULL"/> constant used to bind the <see cref="AllowNull"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_IS_SEQUENCE"/> constant used to bind the <see cref="IsSequence"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING"/> constant used to bind the <see cref="IsSequenceRecycling"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_LIMITATION_MIN"/> constant used to bind the <see cref="LimitationMin"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_LIMITATION_MAX"/> constant used to bind the <see cref="LimitationMax"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_FILE_PATH"/> constant used to bind the <see cref="FilePath"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_LIBRARY_FILE_PATH"/> constant used to bind the <see cref="LibraryFilePath"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_WORKSHEET_NAME"/> constant used to bind the <see cref="WorksheetName"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_COLUMN_ID"/> constant used to bind the <see cref="ColumnId"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_COLUMN_ID_KEY"/> constant used to bind the <see cref="ColumnIdKey"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_COLUMN_ID_KEY = "ColumnIdKey";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_COLUMN_ID_VALUE"/> constant used to bind the <see cref="ColumnIdValue"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_COLUMN_ID_VALUE = "ColumnIdValue";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_MIN_ROW"/> constant used to bind the <see cref="MinRow"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_MIN_ROW = "MinRow";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_MAX_ROW"/> constant used to bind the <see cref="MaxRow"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_MAX_ROW = "MaxRow";

        /// <summary>
        /// Defines the <see cref="XML_ELEMENT_SEQUENCE_VALUE"/> constant used to bind the <see cref="SequenceValue"/> property.
        /// </summary>
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        #endregion
        #region CTORs

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFileVariable"/> class.
        /// </summary>
        public ExcelFileVariable()
        {
            this.LimitationMin = 0;
            this.LimitationMax = 0;
            this.MinRow = -1;
            this.MaxRow = -1;
            this.FilePath = @"%AllUsersProfile%\Application Data\Almevan\Common\Samples\Excel\PatientProfile.xlsx";
        }

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        /// <param name="copy">Variable to copy.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        public ExcelFileVariable(ExcelFileVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion
        #region Prop

        /// <summary>
        /// Gets the variable type.
        /// </summary>
        public override VariableType Type { get { return VariableType.ExcelFile; } }

        /// <summary>
        /// Indicators if the variable can return a null value.
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// Indicates if the variable value is a sequence value.
        /// </summary>
        public bool IsSequence { get; set; }

        /// <summary>
        /// Indicates if the sequence value should be recycled.
        /// </summary>
        public bool IsSequenceRecycling { get; set; }

        /// <summary>
        /// Minimum limitation.
        /// </summary>
        public double LimitationMin { get; set; }

        /// <summary>
        /// Maximum limitation.
        /// </summary>
        public double LimitationMax { get; set; }

        /// <summary>
        /// Path to the Excel file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Path to a library document.
        /// </summary>
        public string LibraryFilePath { get; set; }

        /// <summary>
        /// File path calculated during the Instantiate method.
        /// </summary>
        public string InstantiatedFilePath { get; set; }

        /// <summary>
        /// Name of the Excel worksheet.
        /// </summary>
        public string WorksheetName { get; set; }

        /// <summary>
        /// Number of the Excel column.
        /// </summary>
        public int ColumnId { get; set; }

        /// <summary>
        /// Number of the Excel column used as key.
        /// </summary>
        public int ColumnIdKey { get; set; }

        /// <summary>
        /// Number of the Excel column used as value.
        /// </summary>
        public int ColumnIdValue { get; set; }

        /// <summary>
        /// Minimum row containing data.
        /// </summary>
        public int MinRow { get; set; }

        /// <summary>
        /// Maximum row containing data.
        /// </summary>
        public int MaxRow { get; set; }

        /// <summary>
        /// Instantiated object at the time the sequence is saved.
        /// </summary>
        public object SequenceValue { get; set; }

        /// <summary>
        /// Gets or sets the list result.
        /// </summary>
        public ExcelFileVariableListResult ListResult { get; set; }

        /// <summary>
        /// Indicates if the ListResult property contains a list.
        /// </summary>
        public bool ContainsListResult { get { return ListResult != null; } }

        /// <summary>
        /// Gets the default limitation minimum value.
        /// </summary>
        public override int DefaultLimitationMin { get { return 1; } }

        /// <summary>
        /// Gets the default limitation maximum value.
        /// </summary>
        public override int DefaultLimitationMax { get { return 10; } }

        /// <summary>
        /// Indicates if the FilePath property has already been loaded into ExcelFileValues.
        /// </summary>
        public bool IsFileLoaded { get { return ExcelFileValues.IsFileLoaded(FilePath); } }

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

            if (!string.IsNullOrEmpty(LibraryFilePath))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(LibraryFilePath));
            }
            else if (!string.IsNullOrEmpty(FilePath))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(FilePath));
            }

            if (!string.IsNullOrEmpty(WorksheetName))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(WorksheetName));
            }

            return generatorNames;
        }


        /// <summary>
        /// Produces a new instatiated object.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext,
            VariableContext variableContext)
        {
            InstantiatedObject = null;
            ListResult = null;

            FileVariableUtil.SetInstantiatedFilePath(this, generatorContext);

            string filePath = !string.IsNullOrEmpty(InstantiatedFilePath) ? InstantiatedFilePath : FilePath;

            string worksheetName = (!string.IsNullOrEmpty(WorksheetName) && generatorContext != null)
                ? generatorContext.ReplaceGeneratorNames(WorksheetName) : WorksheetName;

            if (!string.IsNullOrEmpty(filePath))
            {
                if (generator.ValueType == GeneratorValueType.MappingTable)
                {
                    // Loading the MappingTable from the Excel file
                    InstantiatedObject =
                        MappingTable.LoadFromFile(
                            filePath,
                            worksheetName,
                            ColumnIdKey - 1,
                            ColumnIdValue - 1,
                            MinRow,
                            MaxRow);
                }
                else if (IsSequence || !AllowNull ||
                         !RandomUtil.ValidPossibility(10))
                {

                    if (IsSequence)
                    {
                        // For sequence variable
                        object existingSequenceValue = variableContext.GetExistingSequenceValue(Id);

                        InstantiatedObject =
                            SequenceUtil.GetRandomEntryFromExcelFile(
                                filePath,
                                (int)LimitationMin,
                                (int)LimitationMax,
                                worksheetName,
                                ColumnId - 1,
                                MinRow,
                                MaxRow,
                                ref existingSequenceValue);

                        SequenceValue = existingSequenceValue;
                    }
                    else
                    {
                        // For non-sequence variable
                        InstantiatedObject =
                            RandomUtil.GetRandomEntryFromExcelFile(
                                filePath,
                                (int)LimitationMin,
                                (int)LimitationMax,
                                worksheetName,
                                ColumnId - 1,
                                MinRow,
                                MaxRow);
                    }
                }
            }

            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Lists all possible values without instantiated the variable.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext,
            VariableContext variableContext)
        {
            if (!ContainsListResult)
            {
                ListResult = null;

                if (generator.ValueType == GeneratorValueType.MappingTable)
                {
                    throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager,
                        "lblExcelFileVariable_ListPossibleValues_GeneratorCannotBeMappingTable"));
                }

                if (IsSequence)
                {
                    FileVariableUtil.SetInstantiatedFilePath(this, generatorContext);
                    string filePath = !string.IsNullOrEmpty(InstantiatedFilePath) ? InstantiatedFilePath : FilePath;

                    string worksheetName = (!string.IsNullOrEmpty(WorksheetName) && generatorContext != null)
                        ? generatorContext.ReplaceGeneratorNames(WorksheetName) : WorksheetName;

                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // For sequence variable
                        ListResult =
                            SequenceUtil.GetRandomEntryFromExcelFileList(
                                filePath,
                                (int)LimitationMin,
                                (int)LimitationMax,
                                worksheetName,
                                ColumnId - 1,
                                MinRow,
                                MaxRow);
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

            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, IsSequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, IsSequenceRecycling.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());

            // In order to maintain backward compatibility, files using a library as source have been added LibraryFilePath attribute
            if (!string.IsNullOrEmpty(LibraryFilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_FILE_PATH, LibraryFilePath);
            }
            else if (!string.IsNullOrEmpty(FilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, FilePath);
            }

            if (!string.IsNullOrEmpty(WorksheetName))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_WORKSHEET_NAME, WorksheetName);
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_ID, ColumnId.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_ID_KEY, ColumnIdKey.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_ID_VALUE, ColumnIdValue.ToString());

            if (this.MinRow >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN_ROW, MinRow.ToString());
            }

            if (this.MaxRow >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX_ROW, MaxRow.ToString());
            }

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

            ExcelFileVariable src = variable as ExcelFileVariable;

            if (src != null)
            {
                this.AllowNull = src.AllowNull;
                this.IsSequence = src.IsSequence;
                this.IsSequenceRecycling = src.IsSequenceRecycling;
                this.LimitationMin = src.LimitationMin;
                this.LimitationMax = src.LimitationMax;
                this.FilePath = src.FilePath;
                this.LibraryFilePath = src.LibraryFilePath;
                this.InstantiatedFilePath = src.InstantiatedFilePath;
                this.WorksheetName = src.WorksheetName;
                this.ColumnId = src.ColumnId;
                this.ColumnIdKey = src.ColumnIdKey;
                this.ColumnIdValue = src.ColumnIdValue;
                this.MinRow = src.MinRow;
                this.MaxRow = src.MaxRow;
                this.SequenceValue = src.SequenceValue;
                this.ListResult = src.ListResult;
                this.InstantiatedObject = src.InstantiatedObject;
            }
        }

        #endregion
    }
}

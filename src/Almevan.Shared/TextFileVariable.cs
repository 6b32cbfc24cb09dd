using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// The text variable 
    /// It provides a way to grab a random value from a Text file using a delimiter for columns
    /// </summary>
    public class TextFileVariable : Variable, ISequenceVariable, IFileVariable, IListVariable
    {
        // attributes management
        public const string XML_ATTRIBUTE_ALLOW_NULL        = "AllowNull";
        public const string XML_ATTRIBUTE_IS_SEQUENCE       = "IsSequence";
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
        public const string XML_ATTRIBUTE_LIMITATION_MIN    = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX    = "LimitationMax";
        public const string XML_ATTRIBUTE_FILE_PATH         = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_COLUMN_DELIMITER  = "ColumnDelimiter";
        public const string XML_ATTRIBUTE_COLUMN_ID         = "ColumnId";
        public const string XML_ATTRIBUTE_MIN_ROW           = "MinRow";
        public const string XML_ATTRIBUTE_MAX_ROW           = "MaxRow";
        public const string XML_ATTRIBUTE_MIN_POSITION      = "MinPosition";
        public const string XML_ATTRIBUTE_MAX_POSITION      = "MaxPosition";

        // Elements
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        public TextFileVariable()
        {
            this.LimitationMin = 0;
            this.LimitationMax = 0;
            this.ColumnDelimiter = ",";
            this.MinRow = -1;
            this.MaxRow = -1;
            this.MinPosition = -1;
            this.MaxPosition = -1;
        }

        public TextFileVariable(TextFileVariable copy, ObjectIdCreationType createId) : this()
        {
            this.CopyProperties(copy, createId);
        }

        #region Properties
        /// <summary>
        /// The Variable type
        /// </summary>
        public override VariableType Type
        {
            get
            {
                return VariableType.TextFile;
            }
        }

        /// <summary>
        /// Indicates/should indicate the allow to return NULL value
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// Indicates/should indicate if the Variable is in sequence
        /// </summary>
        public bool IsSequence { get; set; }

        /// <summary>
        /// Indicates/should indicate if the sequence value recycling
        /// </summary>
        public bool IsSequenceRecycling { get; set; }

        /// <summary>
        /// the minimum value of data to take to get a value
        /// </summary>
        public double LimitationMin { get; set; }
        
        /// <summary>
        /// The maximum value of data to take to get a value
        /// </summary>
        public double LimitationMax { get; set; }

        /// <summary>
        /// The table path of the source to use to get value(s). It's to display to the user
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The server side path of the Library that the document selected by the user
        /// It's linked to FilePath and the system should set it automatically and the user should have no impact on
        /// this property modification
        /// </summary>
        public string LibraryFilePath { get; set; }

        /// <summary>
        /// The table path get by generator names replacement of LibraryFilePath if provided or FilePath.
        /// It's the real path used by the program to get values
        /// </summary>
        public string InstantiatedFilePath { get; set; }

        /// <summary>
        /// The value indicate used to separate data on each text file line (e.g tabulation)
        /// </summary>
        public string ColumnDelimiter { get; set; }

        /// <summary>
        /// The text file column index to use to grab a data from
        /// </summary>
        public int ColumnId { get; set; }

        /// <summary>
        /// The minimum row index to grab row
        /// </summary>
        public int MinRow { get; set; }
        /// <summary>
        /// The maximum row index to grab row
        /// </summary>
        public int MaxRow { get; set; }
        /// <summary>
        /// The minimum position index to grab row
        /// </summary>
        public int MinPosition { get; set; }
        /// <summary>
        /// The maximum position index to grab row
        /// </summary>
        public int MaxPosition { get; set; }

        /// <summary>
        /// contains the value used for the sequence
        /// </summary>
        public object SequenceValue { get; set; }
        
        /// <summary>
        /// Contains the text file list result
        /// </summary>
        public TextFileVariableListResult ListResult { get; set; }

        /// <summary>
        /// Indicates whether the list result is available
        /// </summary>
        public bool ContainsListResult
        {
            get
            {
                return this.ListResult != null;
            }
        }

        public override int DefaultLimitationMin
        {
            get { return 1; }
        }

        public override int DefaultLimitationMax
        {
            get { return 10; }
        }

        /// <summary>
        /// Indicates whether the file is correctly loaded
        /// </summary>
        public bool IsFileLoaded
        {
            get
            {
                return TextFileValues.IsFileLoaded(FilePath);
            }
        }
        #endregion

        public IVariableListResult GetListResult() 
        {
            return this.ListResult;
        }

        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> retVal = base.GetReferencedGeneratorNames();
            // Extract generator names in the library location
            if (!string.IsNullOrEmpty(this.LibraryFilePath))
            {
                retVal.AddRange(Generator.ExtractGeneratorNames(this.LibraryFilePath));
            }
            else if (!string.IsNullOrEmpty(this.FilePath))
            {
                retVal.AddRange(Generator.ExtractGeneratorNames(this.FilePath));
            }
            
            // Extract generator names in the ColumnDelimiter
            if (!string.IsNullOrEmpty(this.ColumnDelimiter))
            {
                retVal.AddRange(Generator.ExtractGeneratorNames(this.ColumnDelimiter));
            }
            return retVal;
        }
        
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            this.InstantiatedObject = null;
            this.ListResult = null;
            
            FileVariableUtil.SetInstantiatedFilePath(this, generatorContext);

            string path = !string.IsNullOrEmpty(this.InstantiatedFilePath) ? this.InstantiatedFilePath : this.FilePath;
            string columnDelimiter = (!string.IsNullOrEmpty(this.ColumnDelimiter) && generatorContext != null) ? generatorContext.ReplaceGeneratorNames(this.ColumnDelimiter) : this.ColumnDelimiter;
            
            if (!string.IsNullOrEmpty(path))
            {
                if (this.IsSequence || !this.AllowNull || !RandomUtil.ValidPossibility(10))
                {
                    if (this.IsSequence)
                    {
                        object sequenceValue = variableContext.GetExistingSequenceValue(this.Id);
                        this.InstantiatedObject = SequenceUtil.GetRandomEntryFromTextFile(path, (int)this.LimitationMin, (int)this.LimitationMax, this.ColumnId, columnDelimiter, this.MinRow, this.MaxRow, this.MinPosition, this.MaxPosition, ref sequenceValue);
                        this.SequenceValue = sequenceValue;
                    }
                    else
                    {
                        this.InstantiatedObject = RandomUtil.GetRandomEntryFromTextFile(path, (int)this.LimitationMin, (int)this.LimitationMax, this.ColumnId, columnDelimiter, this.MinRow, this.MaxRow, this.MinPosition, this.MaxPosition);
                    }
                }
            }
            
            variableContext.AddVariable(this);
        }
        
        public override void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            if (!this.ContainsListResult)
            {
                this.ListResult = null;

                if (this.IsSequence)
                {
                    FileVariableUtil.SetInstantiatedFilePath(this, generatorContext);

                    string path = !string.IsNullOrEmpty(this.InstantiatedFilePath) ? this.InstantiatedFilePath : this.FilePath;
                    string columnDelimiter = (!string.IsNullOrEmpty(this.ColumnDelimiter) && generatorContext != null) ? generatorContext.ReplaceGeneratorNames(this.ColumnDelimiter) : this.ColumnDelimiter;

                    if (!string.IsNullOrEmpty(path))
                    {
                        this.ListResult = SequenceUtil.GetRandomEntryFromTextFileList(path, (int)this.LimitationMin, (int)this.LimitationMax, this.ColumnId, columnDelimiter, this.MinRow, this.MaxRow, this.MinPosition, this.MaxPosition);
                    }
                }
            }
        }
        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, this.AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE, this.IsSequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING, this.IsSequenceRecycling.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, this.LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, this.LimitationMax.ToString());
            if (!string.IsNullOrEmpty(this.LibraryFilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_FILE_PATH, this.LibraryFilePath);
            }
            else if (!string.IsNullOrEmpty(this.FilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, this.FilePath);
            }
            if (!string.IsNullOrEmpty(this.ColumnDelimiter))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_DELIMITER, this.ColumnDelimiter);
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_ID, this.ColumnId.ToString());
            if (this.MinRow >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN_ROW, this.MinRow.ToString());
            }
            if (this.MaxRow >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX_ROW, this.MaxRow.ToString());
            }
            if (this.MinPosition >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN_POSITION, this.MinPosition.ToString());
            }
            if (this.MaxPosition >= 0)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX_POSITION, this.MaxPosition.ToString());
            }
            if (this.SequenceValue != null)
            {
                writer.WriteStartElement(XML_ELEMENT_SEQUENCE_VALUE);
                WriteObject(writer, this.SequenceValue.GetType(), this.SequenceValue);
                writer.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Copy properties from another given variable instance
        /// </summary>
        /// <param name="variable">variable from copied</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            TextFileVariable variableTyped = variable as TextFileVariable;

            if (variableTyped != null)
            {
                AllowNull = variableTyped.AllowNull;
                IsSequence = variableTyped.IsSequence;
                IsSequenceRecycling = variableTyped.IsSequenceRecycling;
                LimitationMin = variableTyped.LimitationMin;
                LimitationMax = variableTyped.LimitationMax;
                FilePath = variableTyped.FilePath;
                LibraryFilePath = variableTyped.LibraryFilePath;
                InstantiatedFilePath = variableTyped.InstantiatedFilePath;
                ColumnDelimiter = variableTyped.ColumnDelimiter;
                ColumnId = variableTyped.ColumnId;
                MinRow = variableTyped.MinRow;
                MaxRow = variableTyped.MaxRow;
                MinPosition = variableTyped.MinPosition;
                MaxPosition = variableTyped.MaxPosition;
                SequenceValue = variableTyped.SequenceValue;
                ListResult = variableTyped.ListResult;
                this.InstantiatedObject = variableTyped.InstantiatedObject;
            }
        }
    }
}

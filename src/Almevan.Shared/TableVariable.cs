using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// The table variable 
    /// It provides a way to grab a random value from a table library
    /// </summary>
    public class TableVariable : Variable, ISequenceVariable, IFileVariable, IListVariable
    {
        // attributes management
        public const string XML_ATTRIBUTE_ALLOW_NULL        = "AllowNull";
        public const string XML_ATTRIBUTE_IS_SEQUENCE       = "IsSequence";
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
        public const string XML_ATTRIBUTE_LIMITATION_MIN    = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX    = "LimitationMax";
        public const string XML_ATTRIBUTE_FILE_PATH         = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_TABLE_ID          = "TableId";

        // Elements
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";
        
        public TableVariable()
        {
            this.LimitationMin = 0;
            this.LimitationMax = 0;
            TryGetLibraryFilePath();
        }

        public TableVariable(TableVariable copy, ObjectIdCreationType createId) : this()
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
                return VariableType.Table;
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
        /// The value indicate the table Id
        /// </summary>
        public string TableId { get; set; }

        /// <summary>
        /// contains the value used for the sequence
        /// </summary>
        public object SequenceValue { get; set; }
        
        /// <summary>
        /// Contains the table list result
        /// </summary>
        public TableVariableListResult ListResult { get; set; }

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
                return TableLibraryValues.IsTableLibraryLoaded(FilePath);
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
            
            // Extract generator names in the Table Id
            if (!string.IsNullOrEmpty(this.TableId))
            {
                retVal.AddRange(Generator.ExtractGeneratorNames(this.TableId));
            }
            return retVal;
        }
        
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            this.InstantiatedObject = null;
            this.ListResult = null;
            
            FileVariableUtil.SetInstantiatedFilePath(this, generatorContext);

            string path = !string.IsNullOrEmpty(this.InstantiatedFilePath) ? this.InstantiatedFilePath : this.FilePath;
            string tableId = (!string.IsNullOrEmpty(this.TableId) && generatorContext != null) ? generatorContext.ReplaceGeneratorNames(this.TableId) : this.TableId;

            if (string.IsNullOrEmpty(path))
            {
                throw new Exception(ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "lblTableVariable_GetTable_TableLibraryNotSet"));
            }

            if (this.IsSequence || !this.AllowNull || !RandomUtil.ValidPossibility(10))
            {
                if (this.IsSequence)
                {
                    object sequenceValue = variableContext.GetExistingSequenceValue(this.Id);
                    this.InstantiatedObject = SequenceUtil.GetRandomEntryFromTable(path, tableId, this.LimitationMin, this.LimitationMax, ref sequenceValue);
                    this.SequenceValue = sequenceValue;
                }
                else 
                {
                    this.InstantiatedObject = RandomUtil.GetRandomEntryFromTable(path, tableId, this.LimitationMin, this.LimitationMax);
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
                    string tableId = (!string.IsNullOrEmpty(this.TableId) && generatorContext != null) ? generatorContext.ReplaceGeneratorNames(this.TableId) : this.TableId;

                    if (string.IsNullOrEmpty(path))
                    {
                        throw new Exception(ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "lblTableVariable_GetTable_TableLibraryNotSet"));
                    }

                    this.ListResult = SequenceUtil.GetRandomEntryFromTableList(path, tableId, this.LimitationMin, this.LimitationMax);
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
            if (!string.IsNullOrEmpty(this.TableId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_ID, this.TableId);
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
            TableVariable variableTyped = variable as TableVariable;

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
                TableId = variableTyped.TableId;
                SequenceValue = variableTyped.SequenceValue;
                ListResult = variableTyped.ListResult;
                this.InstantiatedObject = variableTyped.InstantiatedObject;
            }
        }

	    #region private methods
        private void TryGetLibraryFilePath()
        {
            try
            {
                GetLibraryDocumentResult result = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId), null);
                this.LibraryFilePath = result != null && result.Found ? result.OpenSaveEntry.DisplayFullName : null;
            }
            catch
            {
                // exceptions should not be thrown here
            }
        }
	    #endregion
    }
}

using Almevan.Shared.Table;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Contains the differences between 2 HL7 attribute
    /// </summary>
    public class SpecificationDifference
    {
        #region Private fields
        private LibraryDocument _libraryDocument1;
        private LibraryDocument _libraryDocument2;

        private Dictionary<string, MessageDifference> _dictMessageDifferences;
        private Dictionary<string, SegmentDifference> _dictSegmentDifferences;
        private Dictionary<string, DataTypeDifference> _dictDataTypeDifferences;
        private Dictionary<string, FieldTableDifference> _dictFieldTableDifferences;
        #endregion

        #region CTor.
        public SpecificationDifference()
        {
            MessageDifferences = new List<MessageDifference>();
            SegmentDifferences = new List<SegmentDifference>();
            DataTypeDifferences = new List<DataTypeDifference>();
            TableDifferences = new List<TableDifference>();
            FieldTableDifferences = new List<FieldTableDifference>();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets indication if difference was detected in any specification branch eg. Any MessageDifference or SegmentDifference or 
        /// DataTypeDifference or TableDifference exists.
        /// </summary>
        public bool AnyDifferenceExists
        {
            get
            {
                return ChildrenDifferenceExists;
            }
        }
        /// <summary>
        /// Gets indication if difference was detected in any specification branch eg. Any MessageDifference or SegmentDifference or 
        /// DataTypeDifference or TableDifference exists.
        /// </summary>
        public bool ChildrenDifferenceExists
        {
            get
            {
                if (MessageDifferenceExists)
                {
                    return true;
                }
                if (SegmentDifferenceExists)
                {
                    return true;
                }
                if (DataTypeDifferenceExists)
                {
                    return true;
                }
                if (TableDifferenceExists)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// true if any Message Specification differences detected
        /// </summary>
        public bool MessageDifferenceExists
        {
            get
            {
                return MessageDifferences != null && MessageDifferences.Count > 0;
            }
        }

        /// <summary>
        /// true if any Segment Definition differences detected
        /// </summary>
        public bool SegmentDifferenceExists
        {
            get
            {
                return SegmentDifferences != null && SegmentDifferences.Count > 0;
            }
        }

        /// <summary>
        /// true if any DataType Definition differences detected
        /// </summary>
        public bool DataTypeDifferenceExists
        {
            get
            {
                return DataTypeDifferences != null && DataTypeDifferences.Count > 0;
            }
        }

        /// <summary>
        /// true if any Table Definition differences detected
        /// </summary>
        public bool TableDifferenceExists
        {
            get
            {
                return TableDifferences != null && TableDifferences.Count > 0;
            }
        }

        /// <summary>
        /// Id of the reference specification (ids: Specification.Id, LibrayDocument.Id, SpecificationViewModel.Id, File.Id and so on)
        /// </summary>
        public string SpecificationId1 { get; set; }
        /// <summary>
        /// Id of the compared specification (ids: Specification.Id, LibrayDocument.Id, SpecificationViewModel.Id, File.Id and so on)
        /// </summary>
        public string SpecificationId2 { get; set; }

        /// <summary>
        /// Name of the reference specification (ids: Specification.Name, LibrayDocument.Name, SpecificationViewModel.Name, File.Name and so on)
        /// </summary>
        public string SpecificationName1 { get; set; }

        /// <summary>
        /// Name of the compared specification (ids: Specification.Name, LibrayDocument.Name, SpecificationViewModel.Name, File.Name and so on)
        /// </summary>
        public string SpecificationName2 { get; set; }
        /// <summary>
        /// Gets or sets the LibraryDocument of the reference specification
        /// </summary>
        public LibraryDocument LibraryDocument1
        {
            get
            {
                return _libraryDocument1;
            }
            set
            {
                _libraryDocument1 = value;
                if (null != value)
                {
                    SpecificationId1 = value.Id;
                    SpecificationName1 = value.Name;
                }

            }
        }
        /// <summary>
        /// Gets or sets the LibraryDocument of the compared specification
        /// </summary>
        public LibraryDocument LibraryDocument2
        {
            get
            {
                return _libraryDocument2;
            }
            set
            {
                _libraryDocument2 = value;
                if (null != value)
                {
                    SpecificationId2 = value.Id;
                    SpecificationName2 = value.Name;
                }

            }
        }
        /// <summary>
        /// Gets or sets SpecificationDefinition of the reference specification
        /// </summary>
        public SpecificationDefinition Specification1 { get; set; }
        /// <summary>
        /// Gets or sets SpecificationDefinition of the compared specification
        /// </summary>
        public SpecificationDefinition Specification2 { get; set; }

        /// <summary>
        /// Gets or sets applied comparison filter
        /// </summary>
        public GapAnalysisFilter GapAnalysisFilter { get; set; }

        public ComparisonSendingSystemType SendingSystemType { get; set; }

        /// <summary>
        /// Get or set message differences
        /// </summary>
        public List<MessageDifference> MessageDifferences { get; set; }

        /// <summary>
        /// Get or set segment differences
        /// </summary>
        public List<SegmentDifference> SegmentDifferences { get; set; }

        /// <summary>
        /// Get or set datatype differences
        /// </summary>
        public List<DataTypeDifference> DataTypeDifferences { get; set; }

        /// <summary>
        /// Get or set table differences
        /// </summary>
        public List<TableDifference> TableDifferences { get; set; }

        /// <summary>
        /// Get or set field table link differences
        /// </summary>
        public List<FieldTableDifference> FieldTableDifferences { get; set; }
        #endregion

        #region Public Property
        /// <summary>
        /// Fast access to <see cref="MessageDifference"/> objects
        /// </summary>
        public Dictionary<string, MessageDifference> DictMessageDifferences
        {
            get
            {
                if (null == _dictMessageDifferences)
                {
                    _dictMessageDifferences = new Dictionary<string, MessageDifference>();
                    if (null != MessageDifferences)
                    {
                        foreach (var aa in MessageDifferences)
                        {
                            if (!_dictMessageDifferences.ContainsKey(aa.MsgStructID))
                            {
                                _dictMessageDifferences.Add(aa.MsgStructID, aa);
                            }
                        }
                    }
                }
                return _dictMessageDifferences;
            }
        }

        /// <summary>
        /// Fast access to <see cref="SegmentDifference"/> objects
        /// </summary>
        public Dictionary<string, SegmentDifference> DictSegmentDifferences
        {
            get
            {

                if (null == _dictSegmentDifferences)
                {
                    _dictSegmentDifferences = new Dictionary<string, SegmentDifference>();
                    if (null != SegmentDifferences)
                    {
                        foreach (var aa in SegmentDifferences)
                        {
                            if (!_dictSegmentDifferences.ContainsKey(aa.Name))
                            {
                                _dictSegmentDifferences.Add(aa.Name, aa);
                            }
                        }
                    }
                }
                return _dictSegmentDifferences;
            }
        }
        /// <summary>
        /// Fast access to <see cref="DataTypeDifference"/> objects
        /// </summary>
        public Dictionary<string, DataTypeDifference> DictDataTypeDifferences
        {
            get
            {

                if (null == _dictDataTypeDifferences)
                {
                    _dictDataTypeDifferences = new Dictionary<string, DataTypeDifference>();
                    if (null != DataTypeDifferences)
                    {
                        foreach (var aa in DataTypeDifferences)
                        {
                            if (!_dictDataTypeDifferences.ContainsKey(aa.DataType))
                            {
                                _dictDataTypeDifferences.Add(aa.DataType, aa);
                            }
                        }
                    }
                }
                return _dictDataTypeDifferences;
            }
        }

        /// <summary>
        /// Fast access to <see cref="FieldTableDifference"/> objects
        /// </summary>
        public Dictionary<string, FieldTableDifference> DictFieldTableDifferences
        {
            get
            {
                if (null == _dictFieldTableDifferences)
                {
                    _dictFieldTableDifferences = new Dictionary<string, FieldTableDifference>();
                    if (null != FieldTableDifferences)
                    {
                        foreach (var aa in FieldTableDifferences)
                        {
                            if (!_dictFieldTableDifferences.ContainsKey(aa.Field))
                            {
                                _dictFieldTableDifferences.Add(aa.Field, aa);
                            }
                        }
                    }
                }
                return _dictFieldTableDifferences;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Gets <see cref="MessageDifference"/> object by stuct ID of the compared specifications <see cref="Message"/> objects.
        /// </summary>
        /// <param name="msgStructID">struct ID of the compared specifications <see cref="Message"/> objects</param>
        /// <returns>the difference for required message</returns>
        public MessageDifference GetMessageDifference(string msgStructID)
        {
            if (DictMessageDifferences.ContainsKey(msgStructID))
            {
                return DictMessageDifferences[msgStructID];
            }
            return null;
        }

        /// <summary>
        /// Gets <see cref="SegmentDifference"/> object by name of the compared specifications <see cref="Segment"/> objects.
        /// </summary>
        /// <param name="name">name of the compared specifications <see cref="Segment"/> objects</param>
        /// <returns>the difference for required segment</returns>
        public SegmentDifference GetSegmentDifference(string name)
        {
            if (DictSegmentDifferences.ContainsKey(name))
            {
                return DictSegmentDifferences[name];
            }
            return null;
        }

        /// <summary>
        /// Gets <see cref="DataTypeDifference"/> object by DataType of the compared specifications <see cref="DataType"/> objects.
        /// </summary>
        /// <param name="dataType">DataType of the compared specifications <see cref="DataType"/> objects</param>
        /// <returns>the difference for required data type</returns>
        public DataTypeDifference GetDataTypeDifference(string dataType)
        {
            if (DictDataTypeDifferences.ContainsKey(dataType))
            {
                return DictDataTypeDifferences[dataType];
            }
            return null;
        }

        /// <summary>
        /// Gets <see cref="TableDifference"/> object by Id of the compared specifications <see cref="Table"/> objects.
        /// </summary>
        /// <param name="id">Id of the compared specifications <see cref="Table"/> objects</param>
        /// <returns>the difference for required table</returns>
        public TableDifference GetTableDifference(string id)
        {
            if (null != TableDifferences)
            {
                return TableDifferences.Where(s => s.Id == id).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Gets <see cref="FieldTableDifference"/> object by field of the compared specifications <see cref="FieldTableLink"/> objects.
        /// </summary>
        /// <param name="field">Field of the compared specifications <see cref="FieldTableLink"/> objects</param>
        /// <returns>the difference for required field</returns>
        public FieldTableDifference GetFieldTableDifference(string field)
        {
            if (DictFieldTableDifferences.ContainsKey(field))
            {
                return DictFieldTableDifferences[field];
            }
            return null;
        }

        /// <summary>
        /// Query difference by table type
        /// </summary>
        /// <param name="tableType">Table type to get</param>
        /// <param name="referenceSpecification">Difference all matching reference tables status</param>
        /// <param name="comparedSpecification">Difference all matching compare tables status</param>
        /// <returns>Difference table type collection based on the required option</returns>
        public List<TableDifference> GetTableDifferenceByTableType(TableType tableType, SpecificationDefinition referenceSpecification, SpecificationDefinition comparedSpecification)
        {
            List<TableDifference> listTableDifferenceByTableType = new List<TableDifference>();

            if (null != referenceSpecification && null != comparedSpecification)
            {
                var tableDictionary1 = referenceSpecification.GetAllTableMetadataByType();

                if (tableDictionary1.ContainsKey(tableType))
                {
                    var tableMetadata1 = tableDictionary1[tableType];

                    for (int i = 0; i < tableMetadata1.Count; i++)
                    {
                        var tableDifference = GetTableDifference(tableMetadata1.ElementAt(i).Value.Id);

                        if (null != tableDifference)
                        {
                            listTableDifferenceByTableType.Add(tableDifference);
                        }
                    }
                }

                var tableDictionary2 = comparedSpecification.GetAllTableMetadataByType();

                if (tableDictionary2.ContainsKey(tableType))
                {
                    var tableMetadata2 = tableDictionary2[tableType];

                    for (int i = 0; i < tableMetadata2.Count; i++)
                    {
                        var tableDifference = GetTableDifference(tableMetadata2.ElementAt(i).Value.Id);

                        if (null != tableDifference && !listTableDifferenceByTableType.Contains(tableDifference))
                        {
                            listTableDifferenceByTableType.Add(tableDifference);
                        }
                    }
                }
            }

            return listTableDifferenceByTableType;
        }

        /// <summary>
        /// Query for a table type difference existence
        /// </summary>
        /// <param name="tableType">Table type to test</param>
        /// <param name="specificationDefinition">Specification with tables to test difference</param>
        /// <returns>True if it exists</returns>
        public bool TableTypeChildrenDifferenceExists(TableType tableType, SpecificationDefinition specificationDefinition)
        {
            if (null != specificationDefinition)
            {
                var tableDictionary = specificationDefinition.GetAllTableMetadataByType();

                if (tableDictionary.ContainsKey(tableType))
                {
                    var tableMetadata = tableDictionary[tableType];

                    for (int i = 0; i < tableMetadata.Count; i++)
                    {
                        var differenceTable = GetTableDifference(tableMetadata.ElementAt(i).Value.Id);
                        if (null != differenceTable)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}

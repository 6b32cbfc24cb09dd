    
    /*
     * Holds a data type name and an optional table id, and reports whether a table id was given.
     */
    namespace Almevan.Connectors.BizTalk
    {
        public class DataTypeSimpleType
        {
            public DataTypeSimpleType()
            {
            }
    
            public DataTypeSimpleType(string dataType)
            {
                DataType = dataType;
            }
            public DataTypeSimpleType(string dataType, string tableId) :
                this(dataType)
            {
                TableId = tableId;
            }
            public string DataType { get; set; }
            public string TableId { get; set; }
            /// <summary>
            /// An empty or null TableId counts as absent, so passing "" to the two-argument
            /// constructor still gives false.
            /// </summary>
            public bool UseTable => !string.IsNullOrEmpty(TableId);
        }
    }

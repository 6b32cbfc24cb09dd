using System;

namespace Almevan.Connectors
{
    /// <summary>
    /// Base Custom Control Type
    /// </summary>
    public enum BaseCustomControlType
    {
        /// <summary>
        /// Custom Grid Control
        /// </summary>
        Grid,
        /// <summary>
        /// Custom Image Control
        /// </summary>
        Image,
        /// <summary>
        /// Custom Text Control
        /// </summary>
        Text,
        /// <summary>
        /// Custom List Control
        /// </summary>
        List
    };

    /// <summary>
    /// Base Database Type
    /// </summary>
    public enum BaseDatabaseType
    {
        /// <summary>
        /// Microsoft SQL Server Datasource
        /// </summary>
        MsSQL,
        /// <summary>
        /// Oracle Datasource
        /// </summary>
        Oracle,
        /// <summary>
        /// MySQL Datasource
        /// </summary>
        MySQL,
        /// <summary>
        /// OLE Database Datasource
        /// </summary>
        OleDb,
        /// <summary>
        /// ODBC Datasource
        /// </summary>
        Odbc,
        /// <summary>
        /// ODBC DSN Datasource
        /// </summary>
        OdbcDSN,
        /// <summary>
        /// PostgreSQL Datasource
        /// </summary>
        PostgreSQL,
        /// <summary>
        /// MSSQL
        /// </summary>
        MSSQL,
        /// <summary>
        /// Ms Access
        /// </summary>
        MsAccess,
        /// <summary>
        /// My Sql
        /// </summary>
        MySql,
        /// <summary>
        /// Other
        /// </summary>
        Other,
        /// <summary>
        /// Postgre Sql
        /// </summary>
        PostgreSql,
        /// <summary>
        /// Sql Server
        /// </summary>
        SqlServer,
        /// <summary>
        /// Ids
        /// </summary>
        Ids
    };

    /// <summary>
    /// Base Dataflow Segment Item Property Type
    /// </summary>
    public enum BaseDataflowSegmentItemPropertyType
    {
        /// <summary>
        /// Other item property type
        /// </summary>
        Other,
        /// <summary>
        /// URL item property type
        /// </summary>
        Url,
        /// <summary>
        /// Hostname item property type
        /// </summary>
        Host,
        /// <summary>
        /// Port number item property type
        /// </summary>
        Port,
        /// <summary>
        /// Web service method type
        /// </summary>
        Method,
        /// <summary>
        /// Directory path item property type
        /// </summary>
        Directory,
        /// <summary>
        /// File path item property type
        /// </summary>
        File,
        /// <summary>
        /// Path item property type
        /// </summary>
        Path,
        /// <summary>
        /// Extension filter item property type
        /// </summary>
        ExtensionFilter,
        /// <summary>
        /// Parameters item property type
        /// </summary>
        Parameters,
        /// <summary>
        /// Certificate file path item property type
        /// </summary>
        CertificatePath,
        /// <summary>
        /// Private Key file path item property type
        /// </summary>
        PrivateKeyPath,
        /// <summary>
        /// Database type item property type
        /// </summary>
        DatabaseType,
        /// <summary>
        /// Connection string item property type
        /// </summary>
        ConnectionString,
        /// <summary>
        /// Username item property type
        /// </summary>
        Username,
        /// <summary>
        /// Password item property type
        /// </summary>
        Password,
        /// <summary>
        /// Query item property type
        /// </summary>
        Query,
        /// <summary>
        /// Configuration name item property type
        /// </summary>
        ConfigurationName,
        /// <summary>
        /// Timeout item property type
        /// </summary>
        Timeout,
        /// <summary>
        /// Ack Code
        /// </summary>
        AckCode,
        /// <summary>
        /// Ack Message
        /// </summary>
        AckMessage,
        /// <summary>
        /// Alert Code
        /// </summary>
        AlertCode,
        /// <summary>
        /// Assigned Number
        /// </summary>
        AssignedNumber,
        /// <summary>
        /// Cert File Path
        /// </summary>
        CertFilePath,
        /// <summary>
        /// Channel Id
        /// </summary>
        ChannelId,
        /// <summary>
        /// Channel Name
        /// </summary>
        ChannelName,
        /// <summary>
        /// Database Protocol
        /// </summary>
        DatabaseProtocol,
        /// <summary>
        /// File Extension
        /// </summary>
        FileExtension,
        /// <summary>
        /// File Filter
        /// </summary>
        FileFilter,
        /// <summary>
        /// File Name
        /// </summary>
        FileName,
        /// <summary>
        /// Filler Order Number
        /// </summary>
        FillerOrderNumber,
        /// <summary>
        /// Filler Sub Id
        /// </summary>
        FillerSubId,
        /// <summary>
        /// Ip
        /// </summary>
        Ip,
        /// <summary>
        /// Key File Path
        /// </summary>
        KeyFilePath,
        /// <summary>
        /// Listener Host
        /// </summary>
        ListenerHost,
        /// <summary>
        /// Location
        /// </summary>
        Location,
        /// <summary>
        /// Message Type
        /// </summary>
        MessageType,
        /// <summary>
        /// NTEName
        /// </summary>
        NTEName,
        /// <summary>
        /// OBRId
        /// </summary>
        OBRId,
        /// <summary>
        /// OBRName
        /// </summary>
        OBRName,
        /// <summary>
        /// OBXId
        /// </summary>
        OBXId,
        /// <summary>
        /// Observation Value
        /// </summary>
        ObservationValue,
        /// <summary>
        /// Order Code
        /// </summary>
        OrderCode,
        /// <summary>
        /// Order Status
        /// </summary>
        OrderStatus,
        /// <summary>
        /// Output Path
        /// </summary>
        OutputPath,
        /// <summary>
        /// Parameter
        /// </summary>
        Parameter,
        /// <summary>
        /// Placer Order Number
        /// </summary>
        PlacerOrderNumber,
        /// <summary>
        /// Receive Timeout
        /// </summary>
        ReceiveTimeout,
        /// <summary>
        /// Security
        /// </summary>
        Security,
        /// <summary>
        /// Segment Name
        /// </summary>
        SegmentName,
        /// <summary>
        /// Service
        /// </summary>
        Service,
        /// <summary>
        /// Service Code
        /// </summary>
        ServiceCode,
        /// <summary>
        /// Service Name
        /// </summary>
        ServiceName,
        /// <summary>
        /// Trigger Event
        /// </summary>
        TriggerEvent,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// User Name
        /// </summary>
        UserName,
        /// <summary>
        /// Database Database Name
        /// </summary>
        Database_DatabaseName,
        /// <summary>
        /// Database Type
        /// </summary>
        Database_Type,
        /// <summary>
        /// File File Name Pattern
        /// </summary>
        File_FileNamePattern,
        /// <summary>
        /// File Path
        /// </summary>
        File_Path,
        /// <summary>
        /// File Recursively
        /// </summary>
        File_Recursively,
        /// <summary>
        /// Hl7 Server Socket Connect Time Out
        /// </summary>
        Hl7_ServerSocketConnectTimeOut,
        /// <summary>
        /// Uri
        /// </summary>
        Uri
    };

    /// <summary>
    /// Base Dataflow Segment Item Type
    /// </summary>
    public enum BaseDataflowSegmentItemType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// Internal item
        /// </summary>
        Other,
        /// <summary>
        /// InterfaceEngine Item
        /// </summary>
        InterfaceEngine,
        /// <summary>
        /// File item type
        /// </summary>
        File,
        /// <summary>
        /// Web service item type
        /// </summary>
        WebService,
        /// <summary>
        /// JavaScript item type
        /// </summary>
        JavaScript,
        /// <summary>
        /// Lower Layer Protocol item type
        /// </summary>
        LLP,
        /// <summary>
        /// TCP item type
        /// </summary>
        TCP,
        /// <summary>
        /// HTTP item type
        /// </summary>
        HTTP,
        /// <summary>
        /// HTTPS item type
        /// </summary>
        HTTPS,
        /// <summary>
        /// Database item type
        /// </summary>
        Database,
        /// <summary>
        /// DICOM item type
        /// </summary>
        Dicom,
        /// <summary>
        /// Email item type
        /// </summary>
        Email,
        /// <summary>
        /// FTP item type
        /// </summary>
        FTP,
        /// <summary>
        /// EDIT Channel item type
        /// </summary>
        Channel,
        /// <summary>
        /// EDIT Plugin item type
        /// </summary>
        Plugin,
        /// <summary>
        /// EDIT Translator item type
        /// </summary>
        Translator,
        /// <summary>
        /// AIG
        /// </summary>
        AIG,
        /// <summary>
        /// AIL
        /// </summary>
        AIL,
        /// <summary>
        /// AL1
        /// </summary>
        AL1,
        /// <summary>
        /// BLG
        /// </summary>
        BLG,
        /// <summary>
        /// Channel Private
        /// </summary>
        ChannelPrivate,
        /// <summary>
        /// Channel Reader
        /// </summary>
        ChannelReader,
        /// <summary>
        /// Connector
        /// </summary>
        Connector,
        /// <summary>
        /// DICOMDispatcher
        /// </summary>
        DICOMDispatcher,
        /// <summary>
        /// Database Receiver
        /// </summary>
        DatabaseReceiver,
        /// <summary>
        /// Database Dispatcher
        /// </summary>
        Database_Dispatcher,
        /// <summary>
        /// ERR
        /// </summary>
        ERR,
        /// <summary>
        /// EVN
        /// </summary>
        EVN,
        /// <summary>
        /// FT1
        /// </summary>
        FT1,
        /// <summary>
        /// File Receiver
        /// </summary>
        FileReceiver,
        /// <summary>
        /// Filesystem
        /// </summary>
        Filesystem,
        /// <summary>
        /// Ftp Receiver
        /// </summary>
        FtpReceiver,
        /// <summary>
        /// Http Connector
        /// </summary>
        HttpConnector,
        /// <summary>
        /// Http Receiver
        /// </summary>
        HttpReceiver,
        /// <summary>
        /// Ip Address
        /// </summary>
        IpAddress,
        /// <summary>
        /// Java Script Dispatcher
        /// </summary>
        JavaScriptDispatcher,
        /// <summary>
        /// Java Script Receiver
        /// </summary>
        JavaScriptReceiver,
        /// <summary>
        /// Jms Dispatcher
        /// </summary>
        JmsDispatcher,
        /// <summary>
        /// LLPListener
        /// </summary>
        LLPListener,
        /// <summary>
        /// Lower Layer Protocol Receiver
        /// </summary>
        LowerLayerProtocolReceiver,
        /// <summary>
        /// MSA
        /// </summary>
        MSA,
        /// <summary>
        /// MSH
        /// </summary>
        MSH,
        /// <summary>
        /// Mirth Connect
        /// </summary>
        MirthConnect,
        /// <summary>
        /// NK1
        /// </summary>
        NK1,
        /// <summary>
        /// NTE
        /// </summary>
        NTE,
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// OBR
        /// </summary>
        OBR,
        /// <summary>
        /// OBX
        /// </summary>
        OBX,
        /// <summary>
        /// ORC
        /// </summary>
        ORC,
        /// <summary>
        /// PID
        /// </summary>
        PID,
        /// <summary>
        /// PV1
        /// </summary>
        PV1,
        /// <summary>
        /// Queue
        /// </summary>
        Queue,
        /// <summary>
        /// TCP DISPATCHER MLLP OUTPUT
        /// </summary>
        TCP_DISPATCHER_MLLP_OUTPUT,
        /// <summary>
        /// TCP DISPATCHER OUTPUT
        /// </summary>
        TCP_DISPATCHER_OUTPUT,
        /// <summary>
        /// Tcp Ip
        /// </summary>
        TcpIp,
        /// <summary>
        /// Tcp Receiver
        /// </summary>
        TcpReceiver,
        /// <summary>
        /// VMRECEIVER
        /// </summary>
        VMRECEIVER,
        /// <summary>
        /// VM DISPATCHER
        /// </summary>
        VM_DISPATCHER,
        /// <summary>
        /// WEBSERVICESENDER
        /// </summary>
        WEBSERVICESENDER,
        /// <summary>
        /// Web Service Receiver
        /// </summary>
        WebServiceReceiver,
        /// <summary>
        /// Application
        /// </summary>
        Application,
        /// <summary>
        /// Ci
        /// </summary>
        Ci,
        /// <summary>
        /// Ftp
        /// </summary>
        Ftp,
        /// <summary>
        /// Hl7
        /// </summary>
        Hl7,
        /// <summary>
        /// Http
        /// </summary>
        Http,
        /// <summary>
        /// Jvm
        /// </summary>
        Jvm,
        /// <summary>
        /// Minlp
        /// </summary>
        Minlp
    }

    /// <summary>
    /// Base Dataflow Segment Type
    /// <remarks>Deprecated</remarks>
    /// </summary>
    public enum BaseDataflowSegmentType
    {
        /// <summary>
        /// Other segment type
        /// </summary>
        Other,
        /// <summary>
        /// HL7 Version 2.x segment type
        /// </summary>
        HL7v2_0,
        /// <summary>
        /// HL7 Version 3.x segment type
        /// </summary>
        HL7v3_0,
        /// <summary>
        /// SOAP segment type
        /// </summary>
        SOAP,
        /// <summary>
        /// REST segment type with XML content
        /// </summary>
        REST_XML,
        /// <summary>
        /// REST segment type with JSON content
        /// </summary>
        REST_JSON,
        /// <summary>
        /// ADT
        /// </summary>
        ADT,
        /// <summary>
        /// ORM
        /// </summary>
        ORM,
        /// <summary>
        /// ORU
        /// </summary>
        ORU,
        /// <summary>
        /// RAS
        /// </summary>
        RAS,
        /// <summary>
        /// RDE
        /// </summary>
        RDE,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown
    }

    /// <summary>
    /// Base Diagram Import Source Type
    /// </summary>
    public enum BaseDiagramImportSourceType
    {
        /// <summary>
        /// Unknown source
        /// </summary>
        Unknown,
        /// <summary>
        /// Excel file source
        /// </summary>
        ExcelFile,
        /// <summary>
        /// Messages source
        /// </summary>
        Messages,
        /// <summary>
        /// Connector source
        /// </summary>
        Connector,
        /// <summary>
        /// Connection
        /// </summary>
        Connection,
        /// <summary>
        /// File
        /// </summary>
        File,
        /// <summary>
        /// Live Data
        /// </summary>
        LiveData
    }

    /// <summary>
    /// Base document packge types
    /// </summary>
    public enum BaseDocumentPackageType
    {
        /// <summary>
        /// Generic type.
        /// </summary>
        Generic,
        /// <summary>
        /// Word document.
        /// </summary>
        WordProcessing,
        /// <summary>
        /// Excel workbook.
        /// </summary>
        Spreadsheet,
        /// <summary>
        /// PDF document.
        /// </summary>
        PDF,
        /// <summary>
        /// HL7 message file.
        /// </summary>
        HL7Messages,
        /// <summary>
        /// Gap analysis results.
        /// </summary>
        GapAnalysis,
        /// <summary>
        /// De-identification settings file.
        /// </summary>
        DeIdentificationSettings,
        /// <summary>
        /// De-identification settimgs XML file.
        /// </summary>
        DeIdentificationSettingsXml,
        /// <summary>
        /// HL7 scenario suite file.
        /// </summary>
        ScenarioSuite,
        /// <summary>
        /// Conformance profile (XML or Excel) file
        /// </summary>
        ConformanceProfile,
        /// <summary>
        /// Conformance profile XML file
        /// </summary>
        ConformanceProfileXml,
        /// <summary>
        /// Folder type
        /// </summary>
        Folder,
        /// <summary>
        /// Document library type
        /// </summary>
        DocumentLibrary,
        /// <summary>
        /// Search and Filter settings file
        /// </summary>
        SearchAndFilterSettings,
        /// <summary>
        /// Search and Filter settings XML file
        /// </summary>
        SearchAndFilterSettingsXml,
        /// <summary>
        /// Gap analysis filters file
        /// </summary>
        GapAnalysisFilters,
        /// <summary>
        /// Interface Engine conversion file
        /// </summary>
        InterfaceEngineConversion,
        /// <summary>
        /// XML file
        /// </summary>
        Xml,
        /// <summary>
        /// XML schema file
        /// </summary>
        XmlSchema,
        /// <summary>
        /// Image file
        /// </summary>
        Image,
        /// <summary>
        /// Coma separated values file
        /// </summary>
        CSV,
        /// <summary>
        /// Zip file
        /// </summary>
        Zip,
        /// <summary>
        /// Diagram type
        /// </summary>
        Diagram,
        /// <summary>
        /// Message Generation settings file
        /// </summary>
        MessageGeneratorSettings,
        /// <summary>
        /// FIELD EXTRACTION
        /// </summary>
        FIELD_EXTRACTION,
        /// <summary>
        /// FIELD EXTRACTION QUERY
        /// </summary>
        FIELD_EXTRACTION_QUERY,
        /// <summary>
        /// FIELD EXTRACTION QUERY TEMPLATE
        /// </summary>
        FIELD_EXTRACTION_QUERY_TEMPLATE,
        /// <summary>
        /// GROUP MESSAGE
        /// </summary>
        GROUP_MESSAGE,
        /// <summary>
        /// HL7 SCRIPT
        /// </summary>
        HL7_SCRIPT,
        /// <summary>
        /// HL7 SCRIPT MODULE
        /// </summary>
        HL7_SCRIPT_MODULE,
        /// <summary>
        /// HL7 SCRIPT TEST EXECUTION
        /// </summary>
        HL7_SCRIPT_TEST_EXECUTION,
        /// <summary>
        /// HL7 SCRIPT TEST PLAN
        /// </summary>
        HL7_SCRIPT_TEST_PLAN,
        /// <summary>
        /// HL7 STANDARD PARSER
        /// </summary>
        HL7_STANDARD_PARSER,
        /// <summary>
        /// HL7 SWIM LANE DIAGRAM
        /// </summary>
        HL7_SWIM_LANE_DIAGRAM,
        /// <summary>
        /// HL7 SYSTEM INFO
        /// </summary>
        HL7_SYSTEM_INFO,
        /// <summary>
        /// HL7 VIEW
        /// </summary>
        HL7_VIEW,
        /// <summary>
        /// LIBRARY FOLDER PACKAGE
        /// </summary>
        LIBRARY_FOLDER_PACKAGE,
        /// <summary>
        /// LIBRARY FOLDER PACKAGE LIST
        /// </summary>
        LIBRARY_FOLDER_PACKAGE_LIST,
        /// <summary>
        /// MAPPING RULE
        /// </summary>
        MAPPING_RULE,
        /// <summary>
        /// MODELING
        /// </summary>
        MODELING,
        /// <summary>
        /// REGEX
        /// </summary>
        REGEX,
        /// <summary>
        /// SYNTAX PARSER
        /// </summary>
        SYNTAX_PARSER,
        /// <summary>
        /// TABLE
        /// </summary>
        TABLE,
        /// <summary>
        /// TESTING MESSAGE
        /// </summary>
        TESTING_MESSAGE,
        /// <summary>
        /// TESTING PROFILE
        /// </summary>
        TESTING_PROFILE,
        /// <summary>
        /// TESTING PROFILE PACKAGE
        /// </summary>
        TESTING_PROFILE_PACKAGE,
        /// <summary>
        /// UNKNOWN
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// VALIDATION QUERY
        /// </summary>
        VALIDATION_QUERY
    }

    /// <summary>
    /// Base Insert Diagram Item Type
    /// </summary>
    public enum BaseInsertDiagramItemType
    {
        /// <summary>
        /// External system which sends data
        /// </summary>
        In,
        /// <summary>
        /// Internal system
        /// </summary>
        InterfaceEngine,
        /// <summary>
        /// External system which receives data
        /// </summary>
        Out,
        /// <summary>
        /// After Location
        /// </summary>
        AfterLocation,
        /// <summary>
        /// Application
        /// </summary>
        Application,
        /// <summary>
        /// Before Location
        /// </summary>
        BeforeLocation,
        /// <summary>
        /// Channel
        /// </summary>
        Channel,
        /// <summary>
        /// Child
        /// </summary>
        Child,
        /// <summary>
        /// Destination
        /// </summary>
        Destination,
        /// <summary>
        /// Endpoint
        /// </summary>
        Endpoint,
        /// <summary>
        /// Receiver
        /// </summary>
        Receiver,
        /// <summary>
        /// Server
        /// </summary>
        Server,
        /// <summary>
        /// Source
        /// </summary>
        Source,
        /// <summary>
        /// Sub Location
        /// </summary>
        SubLocation,
        /// <summary>
        /// System
        /// </summary>
        System,
        /// <summary>
        /// Cell
        /// </summary>
        Cell,
        /// <summary>
        /// Eigrp Stars
        /// </summary>
        EigrpStars,
        /// <summary>
        /// Eigrp Triangles
        /// </summary>
        EigrpTriangles
    }

    /// <summary>
    /// Base Library Document Property Type
    /// </summary>
    public enum BaseLibraryDocumentPropertyType
    {
        /// <summary>
        /// HL7 Version
        /// </summary>
        HL7Version,
        /// <summary>
        /// NONE
        /// </summary>
        NONE
    }

    /// <summary>
    /// Base Table Type
    /// </summary>
    public enum BaseTableType
    {
        /// <summary>
        /// Dynamic table attribute data for all tables
        /// </summary>
        /// <remarks>
        /// This value is only used as an input: Returned values will always have a type of one of the other types.
        /// </remarks>
        All,
        /// <summary>
        /// Table has come from HL7 standard
        /// </summary>
        HL7,
        /// <summary>
        /// Table has been user made
        /// </summary>
        User,
        /// <summary>
        /// Table source is a local attachment of a Library document
        /// </summary>
        Local,
        /// <summary>
        /// Table source is the PreLoaded HL7 Library
        /// </summary>
        PreLoaded,
        /// <summary>
        /// EXTERNAL URL
        /// </summary>
        EXTERNAL_URL,
        /// <summary>
        /// ICD
        /// </summary>
        ICD,
        /// <summary>
        /// USER
        /// </summary>
        USER,
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined,
        /// <summary>
        /// Z
        /// </summary>
        Z
    }

    /// <summary>
    /// Connector Error Type
    /// </summary>
    public enum ConnectorErrorType
    {
        /// <summary>
        /// Fatal connector error
        /// </summary>
        Fatal = 0,

        /// <summary>
        /// Non fatal connector error
        /// </summary>
        NonFatal,

        /// <summary>
        /// Connector warning
        /// </summary>
        Warning
    }

    /// <summary>
    /// Execute Select Query Type
    /// </summary>
    public enum ExecuteSelectQueryType
    {
        /// <summary>
        /// Select Query results as DataSet
        /// </summary>
        DataSet,
        /// <summary>
        /// Select Query results as DataReader
        /// </summary>
        DataReader
    }

    /// <summary>
    /// File Selection Type
    /// </summary>
    public enum FileSelectionType
    {
        /// <summary>
        /// Select one file
        /// </summary>
        Single,
        /// <summary>
        /// Select multiple file
        /// </summary>
        Multiple,
        /// <summary>
        /// Select folder
        /// </summary>
        Folder
    }

    /// <summary>
    /// Log Type
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Debug Log
        /// </summary>
        Debug,
        /// <summary>
        /// Information Log
        /// </summary>
        Info,
        /// <summary>
        /// Warning Log
        /// </summary>
        Warning,
        /// <summary>
        /// Error Log
        /// </summary>
        Error
    }
}

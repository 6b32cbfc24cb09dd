/*
 * Names each setting the AppSettings class can hold: a setting is found by comparing its Key with
 * one of these members, so each member is its own key with its own number. Members up to 141 carry
 * explicit numbers, grouped by blank lines, and each member after them takes the next number in
 * turn.
 */
using System;

namespace Almevan.Shared
{
    /// <summary>
    /// GetSetting matches keys by exact equality, so members with similar names stay separate keys:
    /// MaximizeWindow (4) and MainWindowMaximized (184), HiddenToolTips (9) and HIDDEN_TOOLTIPS
    /// (170), ShowDidYouKnow (12) and SHOW_DID_YOU_KNOW (191) each keep their own value.
    /// </summary>
    public enum AppSettingType
    {
        /// <summary>
        /// Zero, so it is also default(AppSettingType), the value of any field of this type left
        /// unset.
        /// </summary>
        None = 0,

        /// <summary>
        /// From here to 141 each member states its number, so reordering these lines or inserting
        /// one between them leaves every value unchanged.
        /// </summary>
        ShowWelcomeAtStartup = 1,
        CheckForUpdate = 2,
        LastCheckForUpdateVersion = 3,
        MaximizeWindow = 4,
        RecentlyOpenedFiles = 5,
        StartupScreen = 6,
        DocumentLibrarySortType = 7,
        ShowTips = 8,
        HiddenToolTips = 9,
        DisplayElementCount = 10,
        DisplayElementPercentage = 11,
        ShowDidYouKnow = 12,
        CanUseHL7MessageEditor = 13,
        GridLayoutCollection = 14,

        UseReferenceSpecification = 15,
        ReferenceSpecificationLibraryPath = 16,
        ReferenceSpecificationPath = 17,
        ReferenceSpecificationId = 18,
        ReferenceSpecificationXmlId = 19,
        DatabaseConnectionName = 20,
        DataSourceName = 21,

        UseRegexMessageBeginningDelimiter = 22,
        MessageBeginningDelimiterRegex = 23,
        UseRegexMessageEndingDelimiter = 24,
        MessageEndingDelimiterRegex = 25,
        UseRegexSegmentEndingDelimiter = 26,
        SegmentEndingDelimiterRegex = 27,
        HL7ReaderDefaultEncoding = 28,
        /// <summary>
        /// The Obsolete mark makes the compiler warn where the member is used, while the member and
        /// its number 29 stay defined, so no later member takes that number.
        /// </summary>
        [Obsolete] UseTableIdInsteadOfValue = 29,
        MessageGenerationOptions = 30,

        FileEncoding = 31,
        GenerateMessageTemplateConfiguration = 32,

        CaseSensitiveDataFilter = 33,
        AddMetadataToResult = 34,
        AutoApplyChanges = 35,
        DataFilterAdvancedMode = 36,
        CanUseMessagePlayer = 37,

        AlwaysShowPlayOption = 38,
        AlwaysShowRecordOption = 39,
        PlayPageDisplayed = 40,
        RecordPageDisplayed = 41,

        DestinationAddress = 42,
        DestinationPort = 43,
        DestinationEncoding = 44,

        ListeningAddress = 45,
        ListeningPort = 46,
        ListeningEncoding = 47,

        FileCountEnabled = 48,
        FileSizeEnabled = 49,
        SplitFileCount = 50,
        SplitFileSize = 51,
        SplitResultsOptions = 52,

        HL7MessageValidatorOptions = 53,

        DefaultMessageConformanceSummaryGroupByType = 54,

        DeIdentificationRulesPath = 55,

        LogDeIdentificationResult = 56,

        DeIdentificationOptions = 57,
        PersistDeIdentificationContext = 58,
        PersistentDictionarySaveFrequency = 59,
        PersistDeIdentificationContextPath = 60,

        DeIdentificationOptionsXml = 61,
        PersistDeIdentificationContextXml = 62,
        PersistentDictionaryXmlSaveFrequency = 63,
        PersistDeIdentificationContextPathXml = 64,

        ExportScenarioSuiteFullReport = 65,

        LogExecution = 66,
        LogExecutionPath = 67,
        LogExecutionFileName = 68,

        RememberAnswerOnAffectChangeEverywhere = 69,
        AnswerOnAffectChangeEverywhere = 70,

        RememberAnswerOnDelete = 71,
        AnswerOnDelete = 72,

        GapAnalysisFilterPath = 73,

        LibraryPreference = 74,
        GapAnalysisMostRecentFiles = 75,

        GapAnalysisDifferenceFilterAdvancedMode = 76,
        AnswerOnImportGapAnalysisDifferenceAdvancedFilters = 77,

        DefaultGapAnalysisFilters = 78,

        FieldCreatorConfiguration = 79,

        TableImportTextConfiguration = 80,

        ImportTablesExcelColumnConfiguration = 81,

        TestEmptySetting = 82,
        TestNumericSetting = 83,
        TestDateSetting = 84,
        TestBigFafouinValue = 85,

        ExportConformanceProfileExcelReport = 86,

        CanUseServer = 87,
        CanUseLocalLibrary = 88,

        UseServer = 89,
        RefreshServerDelay = 90,

        ServerUrl = 91,
        ServerAdminUrl = 92,
        ServerUsername = 93,
        ServerLibraryDisplayName = 94,
        ServerLibraryPath = 95,

        /// <summary>
        /// ServerPassword, SMTPServerPassword (103) and ProxyPassword (118) are keys like any
        /// other: SetAppSettingsEntry with a string value stores it as the text itself, converted
        /// with the invariant culture, with no XML wrapping.
        /// </summary>
        ServerPassword = 96,

        ECMProviderType = 97,
        ECMProviderUrl = 98,
        ECMProviderPath = 99,
        SMTPServerUrl = 100,
        SMTPServerPort = 101,
        SMTPServerUser = 102,
        SMTPServerPassword = 103,
        ECMProviderDatabaseConnectionString = 104,

        UserCreationAllowed = 105,
        LibraryCreationAllowed = 106,
        SendUserCreationEmailToSupport = 107,
        SupportEmail = 108,

        ConfigureWebServiceUrl_HL7 = 109,
        ConfigureWebServiceUrl_Cloak = 110,
        ConfigureWebServiceUrl_Pinpoint = 111,

        AlwaysSaveWithoutVersioning = 112,

        HideMissingElements = 113,

        HideContent = 114,

        CustomTemplateEditorAffectChangeEverywhere = 115,

        ProxyUrl = 116,
        ProxyUsername = 117,
        ProxyPassword = 118,

        HideIdenticalMessages = 119,
        HideChangedMessages = 120,
        HideUnmatchedMessages = 121,

        MessageComparisonConfiguration = 122,
        /// <summary>
        /// Members 123 to 129 are each marked Obsolete on their own; each keeps its explicit
        /// number, so 130 onward are unaffected and removing a mark changes no value.
        /// </summary>
        [Obsolete]
        CompareMessageBy = 123,

        [Obsolete]
        HL7MessageComparisonIdentification = 124,
        [Obsolete]
        HL7MessageComparisonFilter = 125,
        [Obsolete]
        IgnoreEmptyFields = 126,
        [Obsolete]
        CaseSensitiveComparison = 127,
        [Obsolete]
        CompareSegmentPosition = 128,
        [Obsolete]
        IncludeLeadingZeros = 129,

        DefaultOutboundNetworkConnectionId = 130,
        DefaultInboundNetworkConnectionId = 131,
        DefaultWebServiceNetworkConnectionId = 132,
        SslCertificateVerification = 133,

        UseGMTTime = 134,

        HideEmptyElement = 135,

        DiagramItemIconManager = 136,

        RegexCriteriaManager = 137,

        SortByReportOrder = 138,

        ExcludeIgnoredElements = 139,

        IncludeComponentsAndSubComponentsInSegmentTable = 140,

        /// <summary>
        /// This is the last member with an explicit number; every member below it has none, so the
        /// compiler numbers them from 142 upward in the order written.
        /// </summary>
        AppendExtraContentColumnsToMainGrid = 141,
        /// <summary>
        /// Gets 141 + 1 = 142; the run below is listed in ordinal order of the names (uppercase
        /// before lowercase, so CLOAK_WEB_SERVICE_URL precedes
        /// ControlTable_ImportConfiguration_Default), and inserting a new name inside the run
        /// shifts the number of every member after it by one, while appending after the last member
        /// leaves them all as they are.
        /// </summary>
        AllowAccessReferenceLibrary,
        AllowWorkgroupLocalMode,
        AlwaysDisplayAlmevanServerStatus,
        AlwaysShowChangeConfirmation,
        AlwaysShowDontAskConfirmation,
        AutoLoginDisabled,
        CLOAK_WEB_SERVICE_URL,
        ControlTable_ImportConfiguration_Default,
        DONT_ALWAYS_SHOW_CHANGE_CONFIRMATION,
        DONT_ALWAYS_SHOW_DELETE_CONFIRMATION,
        DeIdentificationControlWebServiceUrl,
        DefaultDeidentificationOptions,
        DefaultDeidentificationSettingsPath,
        DefaultEncodingOfHl7File,
        DisableVersioning,
        EnableCacheMode,
        EnableExcelExportGeneration,
        EnableProfileXlsxExport,
        EndOfLineDelimiter,
        ExcelTableColumnMapping,
        ExecutionShowTimestampForReplaceMessage,
        ExperimentalIntegration,
        ExtraContentSQLLastDatabaseConnection,
        FilterAdvanceMode,
        FilterCaseSensitive,
        General_EnabledAlmevanServerStatus,
        GlobalAutoloadLocalLib,
        GridLayouts,
        HIDDEN_TOOLTIPS,
        HL7LibraryPreference,
        HL7MessageEditorHideEmptyElement,
        HL7MessageValidationWebServiceUrl,
        HL7_VALIDATOR_OPTIONS,
        HideMessageContent,
        IsProfileTemplateMenuEnabled,
        LastResultsFileDatabaseConnection,
        LibraryEditor_SortByReportOrder,
        LibraryName,
        LibraryPath,
        LibrarySetting,
        LocalLibraryPath,
        LogMessageSegmentFilterAutoFilter_Enabled,
        MainWindowMaximized,
        MessageConformanceSummaryGroupByType,
        MessageEditorHideContent,
        MessageEditorHideMissingElements,
        MessageEditor_AutoApplyChanges,
        PersistAnonymizationContextPath,
        ProbeMessagesInEditor,
        SHOW_DID_YOU_KNOW,
        SHOW_TOOLTIP,
        ScenarioSuiteExecuteExportEnabled,
        ScenarioSuiteExecuteExportFileName,
        ScenarioSuiteExecuteExportPath,
        SearchAndFilterAutoPopulateMessages,
        ServerAvailable,
        ShowAlmevanServerStatus,
        ShowHiddenTables,
        SortDocumentLibraryBy,
        SpecificationFilterAppendExtraContentColumnsToMainGrid,
        SpecificationFilterExcludeIgnoredElements,
        SpecificationFilterIncludeComponentsAndSubComponentsInSegmentTable,
        UISyncOrderFilterTableSelection,
        UPDATE_CHECK_ON_STARTUP,
        UseLocalLibraryAsDefault,
        UseServer_v3_5,
        /// <summary>
        /// As the last member it gets 142 + 66 = 208, the highest number in the enum; a member
        /// appended after it would get 209.
        /// </summary>
        WorkgroupUseLocalFolderSupport
    }
}

namespace Almevan.Connectors.Iguana.UI.Presentation.Resources {
    /// <summary>
    ///   Klasa zasobu ściśle typizowana elementów zasobu itp.
    /// </summary>
    // Klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element, wyedytuj plik zasobu ResX, a następnie ponownie uruchom narzędzie ResGen
    // lub ponownie utwórz projekt w programie VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.Connectors.Iguana.UI.Presentation.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Określa kulturę, której w bieżącym wątku bieżącego użytkownika używa procedura 
        ///   przeszukująca zasób na potrzeby tej klasy zasobu ściśle typizowanego.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string lblAckErrorHandlingType_SkipMessage {
            get {
                return ResourceManager.GetString("lblAckErrorHandlingType_SkipMessage", resourceCulture);
            }
        }

        internal static string lblAckErrorHandlingType_StopChannel {
            get {
                return ResourceManager.GetString("lblAckErrorHandlingType_StopChannel", resourceCulture);
            }
        }

        internal static string lblAckStyleType_Fast {
            get {
                return ResourceManager.GetString("lblAckStyleType_Fast", resourceCulture);
            }
        }

        internal static string lblAckStyleType_LegacyVMD {
            get {
                return ResourceManager.GetString("lblAckStyleType_LegacyVMD", resourceCulture);
            }
        }

        internal static string lblAckStyleType_Translator {
            get {
                return ResourceManager.GetString("lblAckStyleType_Translator", resourceCulture);
            }
        }

        internal static string lblAckVerificationType_AnyAckMessage {
            get {
                return ResourceManager.GetString("lblAckVerificationType_AnyAckMessage", resourceCulture);
            }
        }

        internal static string lblAckVerificationType_AnyMessage {
            get {
                return ResourceManager.GetString("lblAckVerificationType_AnyMessage", resourceCulture);
            }
        }

        internal static string lblAckVerificationType_VerifiedAckMessage {
            get {
                return ResourceManager.GetString("lblAckVerificationType_VerifiedAckMessage", resourceCulture);
            }
        }

        internal static string lblActionAfterDownloadType_Delete {
            get {
                return ResourceManager.GetString("lblActionAfterDownloadType_Delete", resourceCulture);
            }
        }

        internal static string lblActionAfterDownloadType_Move {
            get {
                return ResourceManager.GetString("lblActionAfterDownloadType_Move", resourceCulture);
            }
        }

        internal static string lblActionAfterProcessType_Delete {
            get {
                return ResourceManager.GetString("lblActionAfterProcessType_Delete", resourceCulture);
            }
        }

        internal static string lblActionAfterProcessType_Move {
            get {
                return ResourceManager.GetString("lblActionAfterProcessType_Move", resourceCulture);
            }
        }

        internal static string lblActionOnDbErrorType_SkipMessage {
            get {
                return ResourceManager.GetString("lblActionOnDbErrorType_SkipMessage", resourceCulture);
            }
        }

        internal static string lblActionOnDbErrorType_StopChannel {
            get {
                return ResourceManager.GetString("lblActionOnDbErrorType_StopChannel", resourceCulture);
            }
        }

        internal static string lblActionOnParseErrorType_SkipMessage {
            get {
                return ResourceManager.GetString("lblActionOnParseErrorType_SkipMessage", resourceCulture);
            }
        }

        internal static string lblActionOnParseErrorType_StopChannel {
            get {
                return ResourceManager.GetString("lblActionOnParseErrorType_StopChannel", resourceCulture);
            }
        }

        internal static string lblAuthenticationType_PrivatePublicKey {
            get {
                return ResourceManager.GetString("lblAuthenticationType_PrivatePublicKey", resourceCulture);
            }
        }

        internal static string lblAuthenticationType_UsernamePassword {
            get {
                return ResourceManager.GetString("lblAuthenticationType_UsernamePassword", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_API {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_API", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_ChannelIds {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_ChannelIds", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_CustomFields {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_CustomFields", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_Database {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_Database", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DestMaxReconnects {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DestMaxReconnects", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DestMaxReconnectsChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DestMaxReconnectsChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DestReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DestReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DoPurge {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DoPurge", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAckErrorHandling {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAckErrorHandling", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAckReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAckReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAckTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAckTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAckVerificationType {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAckVerificationType", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAckVmdPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAckVmdPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstActionOnDbError {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstActionOnDbError", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstActionOnParseError {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstActionOnParseError", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstAutoRun {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstAutoRun", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstConnectionLostReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstConnectionLostReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstConnectionTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstConnectionTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstCountOfPaddedDigit {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstCountOfPaddedDigit", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstDatabaseApi {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstDatabaseApi", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstDatabasePassword {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstDatabasePassword", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstDatabaseUserName {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstDatabaseUserName", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstDataSource {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstDataSource", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstDisconnectBetweenRetries {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstDisconnectBetweenRetries", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstEncoding {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstEncoding", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstEscape {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstEscape", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstEscapeChar {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstEscapeChar", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstEscapeMethod {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstEscapeMethod", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstExecutablePath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstExecutablePath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFileIdType {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFileIdType", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpMaxReconnects {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpMaxReconnects", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpMaxReconnectsChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpMaxReconnectsChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpOverride {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpOverride", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpPassword {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpPassword", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpPort {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpPort", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpProtocol {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpProtocol", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSecureShellHostFingerprint {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSecureShellHostFingerprint", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSecureShellPasswordAuthentication {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSecureShellPasswordAuthentication", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSecureShellPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSecureShellPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSecureShellPublicKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSecureShellPublicKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSecureShellVerifyHostFingerprint {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSecureShellVerifyHostFingerprint", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpServer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpServer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSslCertificateAuthorityFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSslCertificateAuthorityFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSslCertificateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSslCertificateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSslPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSslPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpSslVerifyPeer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpSslVerifyPeer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpUseRemoteTempFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpUseRemoteTempFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstFtpUsername {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstFtpUsername", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstHostAddress {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstHostAddress", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstHostPort {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstHostPort", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstHttpTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstHttpTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstInsertSorted {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstInsertSorted", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstKeepLocalFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstKeepLocalFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstLlpEnd {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstLlpEnd", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstLlpNormal {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstLlpNormal", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstLlpStart {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstLlpStart", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstMaxReconnects {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstMaxReconnects", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstMaxReconnectsChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstMaxReconnectsChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstNextFileIndex {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstNextFileIndex", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstNumberOfRetries {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstNumberOfRetries", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstOutputDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstOutputDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstOutputFilenameMask {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstOutputFilenameMask", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstParserVmdPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstParserVmdPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstPersistentConnectionChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstPersistentConnectionChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstProgramParameters {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstProgramParameters", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRemoteChannelName {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRemoteChannelName", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRemoteHost {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRemoteHost", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRemotePort {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRemotePort", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryNonFatal {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryNonFatal", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryNonFatalDelay {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryNonFatalDelay", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryNonFatalLimit {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryNonFatalLimit", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryNonFatalPattern {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryNonFatalPattern", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryOnAckTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryOnAckTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRetryOnAckVerificationFailed {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRetryOnAckVerificationFailed", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstRpcTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstRpcTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstShutdownTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstShutdownTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstSingleOutputFilename {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstSingleOutputFilename", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstSslCertificateAuthorityFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstSslCertificateAuthorityFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstSslCertificateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstSslCertificateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstSslPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstSslPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstSslVerifyPeer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstSslVerifyPeer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstStartupTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstStartupTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstTemporaryFileExtensions {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstTemporaryFileExtensions", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstUnlimitedNumberOfRetries {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstUnlimitedNumberOfRetries", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstUseDefaultWorkingDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstUseDefaultWorkingDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstUseFtp {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstUseFtp", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstUseMostRecent {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstUseMostRecent", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstUseSsl {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstUseSsl", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstWaitForAck {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstWaitForAck", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstWorkingDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstWorkingDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_DstWriteToSeparateFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_DstWriteToSeparateFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_FromType {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_FromType", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_LoggingActive {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_LoggingActive", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_MainContent {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_MainContent", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_Milestone {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_Milestone", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_Password {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_Password", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_PurgeTime {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_PurgeTime", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcAckStyle {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcAckStyle", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcAckVmdPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcAckVmdPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcAlternateRemoteHost {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcAlternateRemoteHost", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcArchiveProcessedFiles {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcArchiveProcessedFiles", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcAutoRun {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcAutoRun", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcCheckRemoteHost {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcCheckRemoteHost", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcConnectionTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcConnectionTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcCustomHeader {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcCustomHeader", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDatabaseApi {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDatabaseApi", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDatabasePassword {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDatabasePassword", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDatabaseTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDatabaseTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDatabaseUserName {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDatabaseUserName", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDataSource {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDataSource", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcEncoding {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcEncoding", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcEndOfFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcEndOfFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcErrorDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcErrorDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcEscape {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcEscape", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcEscapeChar {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcEscapeChar", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcEscapeMethod {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcEscapeMethod", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcExecutablePath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcExecutablePath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcExtension {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcExtension", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFileFormat {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFileFormat", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFromHttpType {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFromHttpType", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpDeleteAfterDownload {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpDeleteAfterDownload", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpMaxReconnects {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpMaxReconnects", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpMaxReconnectsChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpMaxReconnectsChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpPassword {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpPassword", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpPort {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpPort", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpProtocol {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpProtocol", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpRemoteDownloadedDir {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpRemoteDownloadedDir", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSecureShellHostFingerprint {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSecureShellHostFingerprint", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSecureShellPasswordAuthentication {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSecureShellPasswordAuthentication", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSecureShellPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSecureShellPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSecureShellPublicKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSecureShellPublicKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSecureShellVerifyHostFingerprint {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSecureShellVerifyHostFingerprint", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpServer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpServer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSslCertificateAuthorityFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSslCertificateAuthorityFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSslCertificateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSslCertificateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSslPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSslPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpSslVerifyPeer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpSslVerifyPeer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcFtpUsername {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcFtpUsername", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcGeneratorVmdPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcGeneratorVmdPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcIgnoredSegments {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcIgnoredSegments", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcIpV6Supported {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcIpV6Supported", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcLlpNormal {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcLlpNormal", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcLlpStart {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcLlpStart", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcMapperUrlPath {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcMapperUrlPath", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcMaxReconnects {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcMaxReconnects", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcMaxReconnectsChoiceBox {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcMaxReconnectsChoiceBox", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcMessageDelimiter {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcMessageDelimiter", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcMinimumFileAge {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcMinimumFileAge", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcOrderByColumn {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcOrderByColumn", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcOrderColumnName {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcOrderColumnName", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcOrderDescending {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcOrderDescending", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcPollTime {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcPollTime", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcPort {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcPort", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcProcessedDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcProcessedDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcProgramParameters {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcProgramParameters", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcReconnectInterval {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcReconnectInterval", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcRemoteHost {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcRemoteHost", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcRpcTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcRpcTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcSegmentDelimiter {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcSegmentDelimiter", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcShutdownTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcShutdownTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcSslCertificateAuthorityFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcSslCertificateAuthorityFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcSslCertificateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcSslCertificateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcSslPrivateKeyFile {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcSslPrivateKeyFile", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcSslVerifyPeer {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcSslVerifyPeer", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcStartupTimeOut {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcStartupTimeOut", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcUseConnectionTimeout {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcUseConnectionTimeout", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcUseDefaultWorkingDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcUseDefaultWorkingDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcUseFtp {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcUseFtp", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcUseMostRecent {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcUseMostRecent", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcUseSsl {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcUseSsl", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_SrcWorkingDirectory {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_SrcWorkingDirectory", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_Tablename {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_Tablename", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_ToType {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_ToType", resourceCulture);
            }
        }

        internal static string lblChannelPropertyType_Username {
            get {
                return ResourceManager.GetString("lblChannelPropertyType_Username", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_AcknowledgmentVerification {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_AcknowledgmentVerification", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_AckStyle {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_AckStyle", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_ConnectionTimeout {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_ConnectionTimeout", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_ConnectionToHost {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_ConnectionToHost", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_DatabaseAPI {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_DatabaseAPI", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_DatabaseUsername {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_DatabaseUsername", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_DataSource {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_DataSource", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_DestinationDirectory {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_DestinationDirectory", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_ExecutableParameters {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_ExecutableParameters", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_ExtensionOfFilesToRead {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_ExtensionOfFilesToRead", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_File {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_File", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_FullExecutablePath {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_FullExecutablePath", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_FullParserVMDPath {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_FullParserVMDPath", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_Host {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_Host", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_IPv6Support {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_IPv6Support", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_Milestone {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_Milestone", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_Other {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_Other", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_PluginTimeout {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_PluginTimeout", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_PollTime {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_PollTime", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_Port {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_Port", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_ReconnectToDb {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_ReconnectToDb", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_RemoteChannelName {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_RemoteChannelName", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_RemoteHostPort {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_RemoteHostPort", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_RemoteHttpsHostName {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_RemoteHttpsHostName", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_SourceChannel {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_SourceChannel", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_SourceDirectory {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_SourceDirectory", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_Speed {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_Speed", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_SSLCertificate {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_SSLCertificate", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_SSLPrivateKey {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_SSLPrivateKey", resourceCulture);
            }
        }

        internal static string lblChannelStatusPropertyType_UrlPath {
            get {
                return ResourceManager.GetString("lblChannelStatusPropertyType_UrlPath", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_MySQL {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_MySQL", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_OCI_Oracle {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_OCI_Oracle", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_Filemaker {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_Filemaker", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_IBM_DB2 {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_IBM_DB2", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_IBM_Informix {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_IBM_Informix", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_InterBase_Firebird {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_InterBase_Firebird", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_MS_ACCESS {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_MS_ACCESS", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_MS_SQL_Server {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_MS_SQL_Server", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_Oracle {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_Oracle", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_PostgreSQL {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_PostgreSQL", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_Sybase_ASA {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_Sybase_ASA", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_ODBC_Sybase_ASE {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_ODBC_Sybase_ASE", resourceCulture);
            }
        }

        internal static string lblDatabaseAPI_SQLite {
            get {
                return ResourceManager.GetString("lblDatabaseAPI_SQLite", resourceCulture);
            }
        }

        internal static string lblDataInsertionOrderType_AlphabeticalOrder {
            get {
                return ResourceManager.GetString("lblDataInsertionOrderType_AlphabeticalOrder", resourceCulture);
            }
        }

        internal static string lblDataInsertionOrderType_GrammarOrder {
            get {
                return ResourceManager.GetString("lblDataInsertionOrderType_GrammarOrder", resourceCulture);
            }
        }

        internal static string lblEscapeCharacterMethodType_Automatically {
            get {
                return ResourceManager.GetString("lblEscapeCharacterMethodType_Automatically", resourceCulture);
            }
        }

        internal static string lblEscapeCharacterMethodType_Specific {
            get {
                return ResourceManager.GetString("lblEscapeCharacterMethodType_Specific", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_Big5 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_Big5", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_Big5HKSCS {
            get {
                return ResourceManager.GetString("lblFileEncodingType_Big5HKSCS", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_Default {
            get {
                return ResourceManager.GetString("lblFileEncodingType_Default", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_EUCJP {
            get {
                return ResourceManager.GetString("lblFileEncodingType_EUCJP", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_GB18030 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_GB18030", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_GB2312 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_GB2312", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_GBK {
            get {
                return ResourceManager.GetString("lblFileEncodingType_GBK", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO2022JP {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO2022JP", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO2022KR {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO2022KR", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88591 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88591", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88592 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88592", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88593 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88593", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88594 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88594", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88595 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88595", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88596 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88596", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88597 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88597", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88598 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88598", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ISO88599 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ISO88599", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_ShiftJIS {
            get {
                return ResourceManager.GetString("lblFileEncodingType_ShiftJIS", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_UTF8 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_UTF8", resourceCulture);
            }
        }

        internal static string lblFileEncodingType_Windows1252 {
            get {
                return ResourceManager.GetString("lblFileEncodingType_Windows1252", resourceCulture);
            }
        }

        internal static string lblFileFormatType_ArbitraryText {
            get {
                return ResourceManager.GetString("lblFileFormatType_ArbitraryText", resourceCulture);
            }
        }

        internal static string lblFileFormatType_CustomHeader {
            get {
                return ResourceManager.GetString("lblFileFormatType_CustomHeader", resourceCulture);
            }
        }

        internal static string lblFileFormatType_HL7 {
            get {
                return ResourceManager.GetString("lblFileFormatType_HL7", resourceCulture);
            }
        }

        internal static string lblFileFormatType_X12 {
            get {
                return ResourceManager.GetString("lblFileFormatType_X12", resourceCulture);
            }
        }

        internal static string lblFileIDType_CustomTimestamp {
            get {
                return ResourceManager.GetString("lblFileIDType_CustomTimestamp", resourceCulture);
            }
        }

        internal static string lblFileIDType_IntegerIndex {
            get {
                return ResourceManager.GetString("lblFileIDType_IntegerIndex", resourceCulture);
            }
        }

        internal static string lblFileIDType_PaddedIntegerIndex {
            get {
                return ResourceManager.GetString("lblFileIDType_PaddedIntegerIndex", resourceCulture);
            }
        }

        internal static string lblFileIDType_Timestamp {
            get {
                return ResourceManager.GetString("lblFileIDType_Timestamp", resourceCulture);
            }
        }

        internal static string lblFileIDType_UniqueID {
            get {
                return ResourceManager.GetString("lblFileIDType_UniqueID", resourceCulture);
            }
        }

        internal static string lblFilterLoggingType_After {
            get {
                return ResourceManager.GetString("lblFilterLoggingType_After", resourceCulture);
            }
        }

        internal static string lblFilterLoggingType_Before {
            get {
                return ResourceManager.GetString("lblFilterLoggingType_Before", resourceCulture);
            }
        }

        internal static string lblFilterType_Legacy {
            get {
                return ResourceManager.GetString("lblFilterType_Legacy", resourceCulture);
            }
        }

        internal static string lblFilterType_Translator {
            get {
                return ResourceManager.GetString("lblFilterType_Translator", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromChannel {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromChannel", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromDatabase {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromDatabase", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromFile {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromFile", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromHTTPS {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromHTTPS", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromPlugin {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromPlugin", resourceCulture);
            }
        }

        internal static string lblFromChannelType_FromTranslator {
            get {
                return ResourceManager.GetString("lblFromChannelType_FromTranslator", resourceCulture);
            }
        }

        internal static string lblFromChannelType_LLPListener {
            get {
                return ResourceManager.GetString("lblFromChannelType_LLPListener", resourceCulture);
            }
        }

        internal static string lblFTPOverrideType_Override {
            get {
                return ResourceManager.GetString("lblFTPOverrideType_Override", resourceCulture);
            }
        }

        internal static string lblFTPOverrideType_Skip {
            get {
                return ResourceManager.GetString("lblFTPOverrideType_Skip", resourceCulture);
            }
        }

        internal static string lblFTPOverrideType_StopChannel {
            get {
                return ResourceManager.GetString("lblFTPOverrideType_StopChannel", resourceCulture);
            }
        }

        internal static string lblFTPProtocolType_FTP {
            get {
                return ResourceManager.GetString("lblFTPProtocolType_FTP", resourceCulture);
            }
        }

        internal static string lblFTPProtocolType_FTPS {
            get {
                return ResourceManager.GetString("lblFTPProtocolType_FTPS", resourceCulture);
            }
        }

        internal static string lblFTPProtocolType_SFTP {
            get {
                return ResourceManager.GetString("lblFTPProtocolType_SFTP", resourceCulture);
            }
        }

        internal static string lblHttpType_Legacy {
            get {
                return ResourceManager.GetString("lblHttpType_Legacy", resourceCulture);
            }
        }

        internal static string lblHttpType_Translator {
            get {
                return ResourceManager.GetString("lblHttpType_Translator", resourceCulture);
            }
        }

        internal static string lblLLPDelimiterType_Custom {
            get {
                return ResourceManager.GetString("lblLLPDelimiterType_Custom", resourceCulture);
            }
        }

        internal static string lblLLPDelimiterType_Normal {
            get {
                return ResourceManager.GetString("lblLLPDelimiterType_Normal", resourceCulture);
            }
        }

        internal static string lblLoggingLevelType_Debug {
            get {
                return ResourceManager.GetString("lblLoggingLevelType_Debug", resourceCulture);
            }
        }

        internal static string lblLoggingLevelType_Error {
            get {
                return ResourceManager.GetString("lblLoggingLevelType_Error", resourceCulture);
            }
        }

        internal static string lblLoggingLevelType_Normal {
            get {
                return ResourceManager.GetString("lblLoggingLevelType_Normal", resourceCulture);
            }
        }

        internal static string lblMaxReconnectsType_No {
            get {
                return ResourceManager.GetString("lblMaxReconnectsType_No", resourceCulture);
            }
        }

        internal static string lblMaxReconnectsType_Yes_Unlimited {
            get {
                return ResourceManager.GetString("lblMaxReconnectsType_Yes_Unlimited", resourceCulture);
            }
        }

        internal static string lblMaxReconnectsType_Yes_With_Limit {
            get {
                return ResourceManager.GetString("lblMaxReconnectsType_Yes_With_Limit", resourceCulture);
            }
        }

        internal static string lblMessageDelimiterType_NL {
            get {
                return ResourceManager.GetString("lblMessageDelimiterType_NL", resourceCulture);
            }
        }

        internal static string lblMessageDelimiterType_None {
            get {
                return ResourceManager.GetString("lblMessageDelimiterType_None", resourceCulture);
            }
        }

        internal static string lblMessageDestinationType_SeparateFiles {
            get {
                return ResourceManager.GetString("lblMessageDestinationType_SeparateFiles", resourceCulture);
            }
        }

        internal static string lblMessageDestinationType_SingleFile {
            get {
                return ResourceManager.GetString("lblMessageDestinationType_SingleFile", resourceCulture);
            }
        }

        internal static string lblOrderDirectionType_Ascending {
            get {
                return ResourceManager.GetString("lblOrderDirectionType_Ascending", resourceCulture);
            }
        }

        internal static string lblOrderDirectionType_Descending {
            get {
                return ResourceManager.GetString("lblOrderDirectionType_Descending", resourceCulture);
            }
        }

        internal static string lblPersistentConnectionType_NoDisconnectImmediately {
            get {
                return ResourceManager.GetString("lblPersistentConnectionType_NoDisconnectImmediately", resourceCulture);
            }
        }

        internal static string lblPersistentConnectionType_NoDisconnectTimeout {
            get {
                return ResourceManager.GetString("lblPersistentConnectionType_NoDisconnectTimeout", resourceCulture);
            }
        }

        internal static string lblPersistentConnectionType_Yes {
            get {
                return ResourceManager.GetString("lblPersistentConnectionType_Yes", resourceCulture);
            }
        }

        internal static string lblRetryType_Specific {
            get {
                return ResourceManager.GetString("lblRetryType_Specific", resourceCulture);
            }
        }

        internal static string lblRetryType_Unlimited {
            get {
                return ResourceManager.GetString("lblRetryType_Unlimited", resourceCulture);
            }
        }

        internal static string lblSegmentDelimiterType_CR {
            get {
                return ResourceManager.GetString("lblSegmentDelimiterType_CR", resourceCulture);
            }
        }

        internal static string lblSegmentDelimiterType_CRNL {
            get {
                return ResourceManager.GetString("lblSegmentDelimiterType_CRNL", resourceCulture);
            }
        }

        internal static string lblSegmentDelimiterType_NL {
            get {
                return ResourceManager.GetString("lblSegmentDelimiterType_NL", resourceCulture);
            }
        }

        internal static string lblToChannelType_LLPClient {
            get {
                return ResourceManager.GetString("lblToChannelType_LLPClient", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToChannel {
            get {
                return ResourceManager.GetString("lblToChannelType_ToChannel", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToDatabase {
            get {
                return ResourceManager.GetString("lblToChannelType_ToDatabase", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToFile {
            get {
                return ResourceManager.GetString("lblToChannelType_ToFile", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToHTTPS {
            get {
                return ResourceManager.GetString("lblToChannelType_ToHTTPS", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToPlugin {
            get {
                return ResourceManager.GetString("lblToChannelType_ToPlugin", resourceCulture);
            }
        }

        internal static string lblToChannelType_ToTranslator {
            get {
                return ResourceManager.GetString("lblToChannelType_ToTranslator", resourceCulture);
            }
        }

        internal static string lblTransformationModeType_GraphicalTransformation {
            get {
                return ResourceManager.GetString("lblTransformationModeType_GraphicalTransformation", resourceCulture);
            }
        }

        internal static string lblTransformationModeType_Hl7ToXml {
            get {
                return ResourceManager.GetString("lblTransformationModeType_Hl7ToXml", resourceCulture);
            }
        }

        internal static string lblTransformationModeType_NoTransformation {
            get {
                return ResourceManager.GetString("lblTransformationModeType_NoTransformation", resourceCulture);
            }
        }

        internal static string lblTransformationModeType_ScriptedTransformation {
            get {
                return ResourceManager.GetString("lblTransformationModeType_ScriptedTransformation", resourceCulture);
            }
        }

        internal static string lblTransformationModeType_XmlToHl7 {
            get {
                return ResourceManager.GetString("lblTransformationModeType_XmlToHl7", resourceCulture);
            }
        }

        internal static string lblWorkingDirectoryType_Alternate {
            get {
                return ResourceManager.GetString("lblWorkingDirectoryType_Alternate", resourceCulture);
            }
        }

        internal static string lblWorkingDirectoryType_Executable {
            get {
                return ResourceManager.GetString("lblWorkingDirectoryType_Executable", resourceCulture);
            }
        }

        internal static string namAckErrorHandlingType_SkipMessage {
            get {
                return ResourceManager.GetString("namAckErrorHandlingType_SkipMessage", resourceCulture);
            }
        }

        internal static string namAckErrorHandlingType_StopChannel {
            get {
                return ResourceManager.GetString("namAckErrorHandlingType_StopChannel", resourceCulture);
            }
        }

        internal static string namAckStyleType_Fast {
            get {
                return ResourceManager.GetString("namAckStyleType_Fast", resourceCulture);
            }
        }

        internal static string namAckStyleType_LegacyVMD {
            get {
                return ResourceManager.GetString("namAckStyleType_LegacyVMD", resourceCulture);
            }
        }

        internal static string namAckStyleType_Translator {
            get {
                return ResourceManager.GetString("namAckStyleType_Translator", resourceCulture);
            }
        }

        internal static string namAckVerificationType_AnyAckMessage {
            get {
                return ResourceManager.GetString("namAckVerificationType_AnyAckMessage", resourceCulture);
            }
        }

        internal static string namAckVerificationType_AnyMessage {
            get {
                return ResourceManager.GetString("namAckVerificationType_AnyMessage", resourceCulture);
            }
        }

        internal static string namAckVerificationType_VerifiedAckMessage {
            get {
                return ResourceManager.GetString("namAckVerificationType_VerifiedAckMessage", resourceCulture);
            }
        }

        internal static string namActionAfterDownloadType_Delete {
            get {
                return ResourceManager.GetString("namActionAfterDownloadType_Delete", resourceCulture);
            }
        }

        internal static string namActionAfterDownloadType_Move {
            get {
                return ResourceManager.GetString("namActionAfterDownloadType_Move", resourceCulture);
            }
        }

        internal static string namActionAfterProcessType_Delete {
            get {
                return ResourceManager.GetString("namActionAfterProcessType_Delete", resourceCulture);
            }
        }

        internal static string namActionAfterProcessType_Move {
            get {
                return ResourceManager.GetString("namActionAfterProcessType_Move", resourceCulture);
            }
        }

        internal static string namActionOnDbErrorType_SkipMessage {
            get {
                return ResourceManager.GetString("namActionOnDbErrorType_SkipMessage", resourceCulture);
            }
        }

        internal static string namActionOnDbErrorType_StopChannel {
            get {
                return ResourceManager.GetString("namActionOnDbErrorType_StopChannel", resourceCulture);
            }
        }

        internal static string namActionOnParseErrorType_SkipMessage {
            get {
                return ResourceManager.GetString("namActionOnParseErrorType_SkipMessage", resourceCulture);
            }
        }

        internal static string namActionOnParseErrorType_StopChannel {
            get {
                return ResourceManager.GetString("namActionOnParseErrorType_StopChannel", resourceCulture);
            }
        }

        internal static string namAuthenticationType_PrivatePublicKey {
            get {
                return ResourceManager.GetString("namAuthenticationType_PrivatePublicKey", resourceCulture);
            }
        }

        internal static string namAuthenticationType_UsernamePassword {
            get {
                return ResourceManager.GetString("namAuthenticationType_UsernamePassword", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_AcknowledgmentVerification {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_AcknowledgmentVerification", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_AckStyle {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_AckStyle", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_ConnectionTimeout {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_ConnectionTimeout", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_ConnectionToHost {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_ConnectionToHost", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_DatabaseAPI {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_DatabaseAPI", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_DatabaseUsername {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_DatabaseUsername", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_DataSource {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_DataSource", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_DestinationDirectory {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_DestinationDirectory", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_ExecutableParameters {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_ExecutableParameters", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_ExtensionOfFilesToRead {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_ExtensionOfFilesToRead", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_File {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_File", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_FullExecutablePath {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_FullExecutablePath", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_FullParserVMDPath {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_FullParserVMDPath", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_Host {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_Host", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_IPv6Support {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_IPv6Support", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_Milestone {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_Milestone", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_Other {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_Other", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_PluginTimeout {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_PluginTimeout", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_PollTime {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_PollTime", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_Port {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_Port", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_ReconnectToDb {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_ReconnectToDb", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_RemoteChannelName {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_RemoteChannelName", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_RemoteHostPort {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_RemoteHostPort", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_RemoteHttpsHostName {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_RemoteHttpsHostName", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_SourceChannel {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_SourceChannel", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_SourceDirectory {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_SourceDirectory", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_Speed {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_Speed", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_SSLCertificate {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_SSLCertificate", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_SSLPrivateKey {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_SSLPrivateKey", resourceCulture);
            }
        }

        internal static string namChannelStatusPropertyType_UrlPath {
            get {
                return ResourceManager.GetString("namChannelStatusPropertyType_UrlPath", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_MySQL {
            get {
                return ResourceManager.GetString("namDatabaseAPI_MySQL", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_OCI_Oracle {
            get {
                return ResourceManager.GetString("namDatabaseAPI_OCI_Oracle", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_Filemaker {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_Filemaker", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_IBM_DB2 {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_IBM_DB2", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_IBM_Informix {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_IBM_Informix", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_InterBase_Firebird {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_InterBase_Firebird", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_MS_ACCESS {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_MS_ACCESS", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_MS_SQL_Server {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_MS_SQL_Server", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_Oracle {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_Oracle", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_PostgreSQL {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_PostgreSQL", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_Sybase_ASA {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_Sybase_ASA", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_ODBC_Sybase_ASE {
            get {
                return ResourceManager.GetString("namDatabaseAPI_ODBC_Sybase_ASE", resourceCulture);
            }
        }

        internal static string namDatabaseAPI_SQLite {
            get {
                return ResourceManager.GetString("namDatabaseAPI_SQLite", resourceCulture);
            }
        }

        internal static string namDataInsertionOrderType_AlphabeticalOrder {
            get {
                return ResourceManager.GetString("namDataInsertionOrderType_AlphabeticalOrder", resourceCulture);
            }
        }

        internal static string namDataInsertionOrderType_GrammarOrder {
            get {
                return ResourceManager.GetString("namDataInsertionOrderType_GrammarOrder", resourceCulture);
            }
        }

        internal static string namEscapeCharacterMethodType_Automatically {
            get {
                return ResourceManager.GetString("namEscapeCharacterMethodType_Automatically", resourceCulture);
            }
        }

        internal static string namEscapeCharacterMethodType_Specific {
            get {
                return ResourceManager.GetString("namEscapeCharacterMethodType_Specific", resourceCulture);
            }
        }

        internal static string namFileEncodingType_Big5 {
            get {
                return ResourceManager.GetString("namFileEncodingType_Big5", resourceCulture);
            }
        }

        internal static string namFileEncodingType_Big5HKSCS {
            get {
                return ResourceManager.GetString("namFileEncodingType_Big5HKSCS", resourceCulture);
            }
        }

        internal static string namFileEncodingType_Default {
            get {
                return ResourceManager.GetString("namFileEncodingType_Default", resourceCulture);
            }
        }

        internal static string namFileEncodingType_EUCJP {
            get {
                return ResourceManager.GetString("namFileEncodingType_EUCJP", resourceCulture);
            }
        }

        internal static string namFileEncodingType_GB18030 {
            get {
                return ResourceManager.GetString("namFileEncodingType_GB18030", resourceCulture);
            }
        }

        internal static string namFileEncodingType_GB2312 {
            get {
                return ResourceManager.GetString("namFileEncodingType_GB2312", resourceCulture);
            }
        }

        internal static string namFileEncodingType_GBK {
            get {
                return ResourceManager.GetString("namFileEncodingType_GBK", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO2022JP {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO2022JP", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO2022KR {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO2022KR", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88591 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88591", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88592 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88592", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88593 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88593", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88594 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88594", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88595 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88595", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88596 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88596", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88597 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88597", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88598 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88598", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ISO88599 {
            get {
                return ResourceManager.GetString("namFileEncodingType_ISO88599", resourceCulture);
            }
        }

        internal static string namFileEncodingType_ShiftJIS {
            get {
                return ResourceManager.GetString("namFileEncodingType_ShiftJIS", resourceCulture);
            }
        }

        internal static string namFileEncodingType_UTF8 {
            get {
                return ResourceManager.GetString("namFileEncodingType_UTF8", resourceCulture);
            }
        }

        internal static string namFileEncodingType_Windows1252 {
            get {
                return ResourceManager.GetString("namFileEncodingType_Windows1252", resourceCulture);
            }
        }

        internal static string namFileFormatType_ArbitraryText {
            get {
                return ResourceManager.GetString("namFileFormatType_ArbitraryText", resourceCulture);
            }
        }

        internal static string namFileFormatType_CustomHeader {
            get {
                return ResourceManager.GetString("namFileFormatType_CustomHeader", resourceCulture);
            }
        }

        internal static string namFileFormatType_HL7 {
            get {
                return ResourceManager.GetString("namFileFormatType_HL7", resourceCulture);
            }
        }

        internal static string namFileFormatType_X12 {
            get {
                return ResourceManager.GetString("namFileFormatType_X12", resourceCulture);
            }
        }

        internal static string namFileIDType_CustomTimestamp {
            get {
                return ResourceManager.GetString("namFileIDType_CustomTimestamp", resourceCulture);
            }
        }

        internal static string namFileIDType_IntegerIndex {
            get {
                return ResourceManager.GetString("namFileIDType_IntegerIndex", resourceCulture);
            }
        }

        internal static string namFileIDType_PaddedIntegerIndex {
            get {
                return ResourceManager.GetString("namFileIDType_PaddedIntegerIndex", resourceCulture);
            }
        }

        internal static string namFileIDType_Timestamp {
            get {
                return ResourceManager.GetString("namFileIDType_Timestamp", resourceCulture);
            }
        }

        internal static string namFileIDType_UniqueID {
            get {
                return ResourceManager.GetString("namFileIDType_UniqueID", resourceCulture);
            }
        }

        internal static string namFilterLoggingType_After {
            get {
                return ResourceManager.GetString("namFilterLoggingType_After", resourceCulture);
            }
        }

        internal static string namFilterLoggingType_Before {
            get {
                return ResourceManager.GetString("namFilterLoggingType_Before", resourceCulture);
            }
        }

        internal static string namFilterType_Legacy {
            get {
                return ResourceManager.GetString("namFilterType_Legacy", resourceCulture);
            }
        }

        internal static string namFilterType_Translator {
            get {
                return ResourceManager.GetString("namFilterType_Translator", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromChannel {
            get {
                return ResourceManager.GetString("namFromChannelType_FromChannel", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromDatabase {
            get {
                return ResourceManager.GetString("namFromChannelType_FromDatabase", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromFile {
            get {
                return ResourceManager.GetString("namFromChannelType_FromFile", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromHTTPS {
            get {
                return ResourceManager.GetString("namFromChannelType_FromHTTPS", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromPlugin {
            get {
                return ResourceManager.GetString("namFromChannelType_FromPlugin", resourceCulture);
            }
        }

        internal static string namFromChannelType_FromTranslator {
            get {
                return ResourceManager.GetString("namFromChannelType_FromTranslator", resourceCulture);
            }
        }

        internal static string namFromChannelType_LLPListener {
            get {
                return ResourceManager.GetString("namFromChannelType_LLPListener", resourceCulture);
            }
        }

        internal static string namFTPOverrideType_Override {
            get {
                return ResourceManager.GetString("namFTPOverrideType_Override", resourceCulture);
            }
        }

        internal static string namFTPOverrideType_Skip {
            get {
                return ResourceManager.GetString("namFTPOverrideType_Skip", resourceCulture);
            }
        }

        internal static string namFTPOverrideType_StopChannel {
            get {
                return ResourceManager.GetString("namFTPOverrideType_StopChannel", resourceCulture);
            }
        }

        internal static string namFTPProtocolType_FTP {
            get {
                return ResourceManager.GetString("namFTPProtocolType_FTP", resourceCulture);
            }
        }

        internal static string namFTPProtocolType_FTPS {
            get {
                return ResourceManager.GetString("namFTPProtocolType_FTPS", resourceCulture);
            }
        }

        internal static string namFTPProtocolType_SFTP {
            get {
                return ResourceManager.GetString("namFTPProtocolType_SFTP", resourceCulture);
            }
        }

        internal static string namHttpType_Legacy {
            get {
                return ResourceManager.GetString("namHttpType_Legacy", resourceCulture);
            }
        }

        internal static string namHttpType_Translator {
            get {
                return ResourceManager.GetString("namHttpType_Translator", resourceCulture);
            }
        }

        internal static string namLLPDelimiterType_Custom {
            get {
                return ResourceManager.GetString("namLLPDelimiterType_Custom", resourceCulture);
            }
        }

        internal static string namLLPDelimiterType_Normal {
            get {
                return ResourceManager.GetString("namLLPDelimiterType_Normal", resourceCulture);
            }
        }

        internal static string namLoggingLevelType_Debug {
            get {
                return ResourceManager.GetString("namLoggingLevelType_Debug", resourceCulture);
            }
        }

        internal static string namLoggingLevelType_Error {
            get {
                return ResourceManager.GetString("namLoggingLevelType_Error", resourceCulture);
            }
        }

        internal static string namLoggingLevelType_Normal {
            get {
                return ResourceManager.GetString("namLoggingLevelType_Normal", resourceCulture);
            }
        }

        internal static string namMaxReconnectsType_No {
            get {
                return ResourceManager.GetString("namMaxReconnectsType_No", resourceCulture);
            }
        }

        internal static string namMaxReconnectsType_Yes_Unlimited {
            get {
                return ResourceManager.GetString("namMaxReconnectsType_Yes_Unlimited", resourceCulture);
            }
        }

        internal static string namMaxReconnectsType_Yes_With_Limit {
            get {
                return ResourceManager.GetString("namMaxReconnectsType_Yes_With_Limit", resourceCulture);
            }
        }

        internal static string namMessageDelimiterType_NL {
            get {
                return ResourceManager.GetString("namMessageDelimiterType_NL", resourceCulture);
            }
        }

        internal static string namMessageDelimiterType_None {
            get {
                return ResourceManager.GetString("namMessageDelimiterType_None", resourceCulture);
            }
        }

        internal static string namMessageDestinationType_SeparateFiles {
            get {
                return ResourceManager.GetString("namMessageDestinationType_SeparateFiles", resourceCulture);
            }
        }

        internal static string namMessageDestinationType_SingleFile {
            get {
                return ResourceManager.GetString("namMessageDestinationType_SingleFile", resourceCulture);
            }
        }

        internal static string namOrderDirectionType_Ascending {
            get {
                return ResourceManager.GetString("namOrderDirectionType_Ascending", resourceCulture);
            }
        }

        internal static string namOrderDirectionType_Descending {
            get {
                return ResourceManager.GetString("namOrderDirectionType_Descending", resourceCulture);
            }
        }

        internal static string namPersistentConnectionType_NoDisconnectImmediately {
            get {
                return ResourceManager.GetString("namPersistentConnectionType_NoDisconnectImmediately", resourceCulture);
            }
        }

        internal static string namPersistentConnectionType_NoDisconnectTimeout {
            get {
                return ResourceManager.GetString("namPersistentConnectionType_NoDisconnectTimeout", resourceCulture);
            }
        }

        internal static string namPersistentConnectionType_Yes {
            get {
                return ResourceManager.GetString("namPersistentConnectionType_Yes", resourceCulture);
            }
        }

        internal static string namRetryType_Specific {
            get {
                return ResourceManager.GetString("namRetryType_Specific", resourceCulture);
            }
        }

        internal static string namRetryType_Unlimited {
            get {
                return ResourceManager.GetString("namRetryType_Unlimited", resourceCulture);
            }
        }

        internal static string namSegmentDelimiterType_CR {
            get {
                return ResourceManager.GetString("namSegmentDelimiterType_CR", resourceCulture);
            }
        }

        internal static string namSegmentDelimiterType_CRNL {
            get {
                return ResourceManager.GetString("namSegmentDelimiterType_CRNL", resourceCulture);
            }
        }

        internal static string namSegmentDelimiterType_NL {
            get {
                return ResourceManager.GetString("namSegmentDelimiterType_NL", resourceCulture);
            }
        }

        internal static string namToChannelType_LLPClient {
            get {
                return ResourceManager.GetString("namToChannelType_LLPClient", resourceCulture);
            }
        }

        internal static string namToChannelType_ToChannel {
            get {
                return ResourceManager.GetString("namToChannelType_ToChannel", resourceCulture);
            }
        }

        internal static string namToChannelType_ToDatabase {
            get {
                return ResourceManager.GetString("namToChannelType_ToDatabase", resourceCulture);
            }
        }

        internal static string namToChannelType_ToFile {
            get {
                return ResourceManager.GetString("namToChannelType_ToFile", resourceCulture);
            }
        }

        internal static string namToChannelType_ToHTTPS {
            get {
                return ResourceManager.GetString("namToChannelType_ToHTTPS", resourceCulture);
            }
        }

        internal static string namToChannelType_ToPlugin {
            get {
                return ResourceManager.GetString("namToChannelType_ToPlugin", resourceCulture);
            }
        }

        internal static string namToChannelType_ToTranslator {
            get {
                return ResourceManager.GetString("namToChannelType_ToTranslator", resourceCulture);
            }
        }

        internal static string namTransformationModeType_GraphicalTransformation {
            get {
                return ResourceManager.GetString("namTransformationModeType_GraphicalTransformation", resourceCulture);
            }
        }

        internal static string namTransformationModeType_Hl7ToXml {
            get {
                return ResourceManager.GetString("namTransformationModeType_Hl7ToXml", resourceCulture);
            }
        }

        internal static string namTransformationModeType_NoTransformation {
            get {
                return ResourceManager.GetString("namTransformationModeType_NoTransformation", resourceCulture);
            }
        }

        internal static string namTransformationModeType_ScriptedTransformation {
            get {
                return ResourceManager.GetString("namTransformationModeType_ScriptedTransformation", resourceCulture);
            }
        }

        internal static string namTransformationModeType_XmlToHl7 {
            get {
                return ResourceManager.GetString("namTransformationModeType_XmlToHl7", resourceCulture);
            }
        }

        internal static string namWorkingDirectoryType_Alternate {
            get {
                return ResourceManager.GetString("namWorkingDirectoryType_Alternate", resourceCulture);
            }
        }

        internal static string namWorkingDirectoryType_Executable {
            get {
                return ResourceManager.GetString("namWorkingDirectoryType_Executable", resourceCulture);
            }
        }
    }
}

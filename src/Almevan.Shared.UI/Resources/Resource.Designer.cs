namespace Almevan.Shared.UI.Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.Shared.UI.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*.
        /// </summary>
        public static string ffrOpenExcelFileDialog {
            get {
                return ResourceManager.GetString("ffrOpenExcelFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Text files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*.
        /// </summary>
        public static string ffrOpenTextFileDialog {
            get {
                return ResourceManager.GetString("ffrOpenTextFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All compatible files (*.xsd, *.xml)|*.xsd;*.xml|Taskflow dictionary schema (*.xsd)|*.xsd|Taskflow root profile library definition file (*.xml)|*.xml|All files (*.*)|*.*.
        /// </summary>
        public static string fltAddShortcutShowLocalOpenDialog {
            get {
                return ResourceManager.GetString("fltAddShortcutShowLocalOpenDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All compatible files (*.xsd, *.xml)|*.xsd;*.xml|Taskflow dictionary schema (*.xsd)|*.xsd|All files (*.*)|*.*.
        /// </summary>
        public static string fltImportDocumentsShowLocalOpenDialog {
            get {
                return ResourceManager.GetString("fltImportDocumentsShowLocalOpenDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*.
        /// </summary>
        public static string fltOpenExcelFileDialog {
            get {
                return ResourceManager.GetString("fltOpenExcelFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Text files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*.
        /// </summary>
        public static string fltOpenTextFileDialog {
            get {
                return ResourceManager.GetString("fltOpenTextFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Keyboard shortcut.
        /// </summary>
        public static string lblAboutControl_Shortcut {
            get {
                return ResourceManager.GetString("lblAboutControl_Shortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File.
        /// </summary>
        public static string lblAboutControlGeneralNoticeFile {
            get {
                return ResourceManager.GetString("lblAboutControlGeneralNoticeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folder.
        /// </summary>
        public static string lblAboutControlGeneralNoticeFolder {
            get {
                return ResourceManager.GetString("lblAboutControlGeneralNoticeFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This shortcut or one of its parent does not exist in the library anymore. Do you confirm the creation of the shortcut?.
        /// </summary>
        public static string lblAddShortcutShowQuestion_NameAlreadyExist {
            get {
                return ResourceManager.GetString("lblAddShortcutShowQuestion_NameAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Creation requests.
        /// </summary>
        public static string lblAlertTypeDisplayName_Creation {
            get {
                return ResourceManager.GetString("lblAlertTypeDisplayName_Creation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification requests.
        /// </summary>
        public static string lblAlertTypeDisplayName_Modification {
            get {
                return ResourceManager.GetString("lblAlertTypeDisplayName_Modification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Always save without versionning.
        /// </summary>
        public static string lblAlwaysSaveWithoutVersionning {
            get {
                return ResourceManager.GetString("lblAlwaysSaveWithoutVersionning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Copy {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cut.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Cut {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Delete {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import file(s)....
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_ImportDocument {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_ImportDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_New {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New folder.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_NewFolder {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_NewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New shortcut.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_NewShortcut {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_NewShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paste.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Paste {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refresh.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Refresh {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_Rename {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sort by....
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_SortBy {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last modification.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_SortByDate {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_SortByDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_SortByName {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_SortByName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_MenuEntry_SortByType {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_MenuEntry_SortByType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string lblBaseDocumentSelectionControl_Warning {
            get {
                return ResourceManager.GetString("lblBaseDocumentSelectionControl_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You are about to delete the document {0}.
        ///
        ///Do you confirm that you want to delete this document?.
        /// </summary>
        public static string lblCheckIfCanDeleteConfirmation_Document {
            get {
                return ResourceManager.GetString("lblCheckIfCanDeleteConfirmation_Document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You are about to delete the folder {0} and all its content.
        ///
        ///Do you confirm that you want to delete this folder?.
        /// </summary>
        public static string lblCheckIfCanDeleteConfirmation_Folder {
            get {
                return ResourceManager.GetString("lblCheckIfCanDeleteConfirmation_Folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy.
        /// </summary>
        public static string lblCopyWaitIconCopy {
            get {
                return ResourceManager.GetString("lblCopyWaitIconCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create new scenario using messages from file(s).
        /// </summary>
        public static string lblCreateScenarioUsingMessageMakerWindowText {
            get {
                return ResourceManager.GetString("lblCreateScenarioUsingMessageMakerWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all.
        /// </summary>
        public static string lblCustomDetailControl_CustomControlDeleteAll {
            get {
                return ResourceManager.GetString("lblCustomDetailControl_CustomControlDeleteAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Browse....
        /// </summary>
        public static string lblCustomDetailControl_Image_BrowseLink {
            get {
                return ResourceManager.GetString("lblCustomDetailControl_Image_BrowseLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear.
        /// </summary>
        public static string lblCustomDetailControl_Image_ClearLink {
            get {
                return ResourceManager.GetString("lblCustomDetailControl_Image_ClearLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ({0} type set by template).
        /// </summary>
        public static string lblCustomDetailControlIsCustomTemplateSet {
            get {
                return ResourceManager.GetString("lblCustomDetailControlIsCustomTemplateSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This change will affect every occurence of this type everywhere in this project..
        /// </summary>
        public static string lblCustomTemplateEditorAffectChangeEverywhere {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorAffectChangeEverywhere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Column type has been changed to Comment (no possible value)..
        /// </summary>
        public static string lblCustomTemplateEditorColumnWithoutPossibleValue {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorColumnWithoutPossibleValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all column possible values in the custom template (they will remain in message format).
        ///       
        ///Do you want to continue?.
        /// </summary>
        public static string lblCustomTemplateEditorDeleteAllCustomColumnPossibleValues {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorDeleteAllCustomColumnPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all column in the custom template (they will remain in message format).
        ///       
        ///Do you want to continue?.
        /// </summary>
        public static string lblCustomTemplateEditorDeleteAllCustomColumns {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorDeleteAllCustomColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all custom control in the custom template?.
        /// </summary>
        public static string lblCustomTemplateEditorDeleteAllCustomControls {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorDeleteAllCustomControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This custom template is currently in use by the message format below and this change will affect them as well.
        ///       
        ///
        ///Do you want to continue?.
        /// </summary>
        public static string lblCustomTemplateEditorDeleteConfirmation {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorDeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grid type must have at least one column..
        /// </summary>
        public static string lblCustomTemplateEditorGridWithoutColumn {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorGridWithoutColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to rename all&apos;{0}&apos;&apos;{1}&apos; to &apos;{2}&apos;&apos;{3}&apos;.
        /// </summary>
        public static string lblCustomTemplateEditorPresenter_RenameExistingGroupQuestion {
            get {
                return ResourceManager.GetString("lblCustomTemplateEditorPresenter_RenameExistingGroupQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do Not Use No Custom Template.
        /// </summary>
        public static string lblCustomTemplateSelectorNone {
            get {
                return ResourceManager.GetString("lblCustomTemplateSelectorNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred while exporting the grid..
        /// </summary>
        public static string lblCxGridView_ExportError {
            get {
                return ResourceManager.GetString("lblCxGridView_ExportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grid {0} {1}.
        /// </summary>
        public static string lblCxGridView_ExportGridFilename {
            get {
                return ResourceManager.GetString("lblCxGridView_ExportGridFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The export destination file last extension doesn&apos;t correspond to the current save as type..
        /// </summary>
        public static string lblCxGridView_ExportUnsupportedFormat {
            get {
                return ResourceManager.GetString("lblCxGridView_ExportUnsupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Destination file in use..
        /// </summary>
        public static string lblCxGridView_TargetFileInUse {
            get {
                return ResourceManager.GetString("lblCxGridView_TargetFileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t reorder rows when the grid is sorted or filtered or has a group . Do you want to remove such sort, filter or group?.
        /// </summary>
        public static string lblCxGridViewRowDragDropWithGroupSortFilterQuestion {
            get {
                return ResourceManager.GetString("lblCxGridViewRowDragDropWithGroupSortFilterQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data access connection name {0} is already used in another data access connection..
        /// </summary>
        public static string lblDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError {
            get {
                return ResourceManager.GetString("lblDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot connect using this database connection..
        /// </summary>
        public static string lblDataAccessConnectionEditor_UnableToConnectDatabase {
            get {
                return ResourceManager.GetString("lblDataAccessConnectionEditor_UnableToConnectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Database connection name {0} is already used in another database connection..
        /// </summary>
        public static string lblDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError {
            get {
                return ResourceManager.GetString("lblDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string lblDeleteDocumentWaitIconDeleteDocument {
            get {
                return ResourceManager.GetString("lblDeleteDocumentWaitIconDeleteDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Did you know.
        /// </summary>
        public static string lblDidYouKnow_Title {
            get {
                return ResourceManager.GetString("lblDidYouKnow_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Did you know (empty).
        /// </summary>
        public static string lblDidYouKnow_TitleEmpty {
            get {
                return ResourceManager.GetString("lblDidYouKnow_TitleEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Directory does not exist : {0}.
        /// </summary>
        public static string lblDirectoryNotExistsWarning {
            get {
                return ResourceManager.GetString("lblDirectoryNotExistsWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t change a manager permission for the folder owner..
        /// </summary>
        public static string lblEditPermissionNotificationControlAlert {
            get {
                return ResourceManager.GetString("lblEditPermissionNotificationControlAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A notification already exists for this user on this folder..
        /// </summary>
        public static string lblEditPermissionNotificationControlNotificationForUserAlreadyExists {
            get {
                return ResourceManager.GetString("lblEditPermissionNotificationControlNotificationForUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A permission already exists for this user on this folder..
        /// </summary>
        public static string lblEditPermissionNotificationControlPermissionForUserAlreadyExists {
            get {
                return ResourceManager.GetString("lblEditPermissionNotificationControlPermissionForUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manager.
        /// </summary>
        public static string lblEditPermissionNotificationControlRole {
            get {
                return ResourceManager.GetString("lblEditPermissionNotificationControlRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all environments?.
        /// </summary>
        public static string lblEnvironmentEditorDeleteAllEnvironment {
            get {
                return ResourceManager.GetString("lblEnvironmentEditorDeleteAllEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User Administration.
        /// </summary>
        public static string lblErrorMessageAdminType {
            get {
                return ResourceManager.GetString("lblErrorMessageAdminType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User Administration, Technician Administration.
        /// </summary>
        public static string lblErrorMessageTechnicianType {
            get {
                return ResourceManager.GetString("lblErrorMessageTechnicianType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User Administration, Technician Administration, Standard License.
        /// </summary>
        public static string lblErrorMessageUserType {
            get {
                return ResourceManager.GetString("lblErrorMessageUserType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred while trying to create the folder associated to the current user. The software behavior will not be reliable..
        /// </summary>
        public static string lblErrorMessageUserTypeWithException {
            get {
                return ResourceManager.GetString("lblErrorMessageUserTypeWithException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export.
        /// </summary>
        public static string lblExportDocumentWaitIconExportDocument {
            get {
                return ResourceManager.GetString("lblExportDocumentWaitIconExportDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The excel file is not a valid excel file or is empty..
        /// </summary>
        public static string lblExtraContentImportExcelControlFileNotExcelOrEmpty {
            get {
                return ResourceManager.GetString("lblExtraContentImportExcelControlFileNotExcelOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading file, please wait.
        /// </summary>
        public static string lblExtraContentImportExcelControlLoadingFile {
            get {
                return ResourceManager.GetString("lblExtraContentImportExcelControlLoadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must select at least one file. Please use the file browser button to select a file..
        /// </summary>
        public static string lblExtraContentImportExcelControlNoFileSelected {
            get {
                return ResourceManager.GetString("lblExtraContentImportExcelControlNoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value {0} not in possible values..
        /// </summary>
        public static string lblExtraContentImportExcelControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("lblExtraContentImportExcelControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You did not defined the right number of columns on your SQL query. Two columns (value, comment) are mandatory..
        /// </summary>
        public static string lblExtraContentImportSQLControlInvalidNumberOfColumn {
            get {
                return ResourceManager.GetString("lblExtraContentImportSQLControlInvalidNumberOfColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New SQL query.
        /// </summary>
        public static string lblExtraContentImportSQLControlNewSQLQuery {
            get {
                return ResourceManager.GetString("lblExtraContentImportSQLControlNewSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must select a database connection..
        /// </summary>
        public static string lblExtraContentImportSQLControlNoDatabaseConnectionSelected {
            get {
                return ResourceManager.GetString("lblExtraContentImportSQLControlNoDatabaseConnectionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must define at least one SQL query. Please use the SQL editor to define your SQL query..
        /// </summary>
        public static string lblExtraContentImportSQLControlNoSQLQuery {
            get {
                return ResourceManager.GetString("lblExtraContentImportSQLControlNoSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value {0} not in possible values..
        /// </summary>
        public static string lblExtraContentImportSQLControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("lblExtraContentImportSQLControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à occurrences.
        /// </summary>
        public static string lblFindOccurrences {
            get {
                return ResourceManager.GetString("lblFindOccurrences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all the preprocessors?.
        /// </summary>
        public static string lblGeneratorPreprocessorEditor_DeletePreprocessors {
            get {
                return ResourceManager.GetString("lblGeneratorPreprocessorEditor_DeletePreprocessors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Find what can&apos;t be empty.
        /// </summary>
        public static string lblGeneratorPreprocessorEditor_EmptyFindWhat {
            get {
                return ResourceManager.GetString("lblGeneratorPreprocessorEditor_EmptyFindWhat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to create a condition to change the generator behavior?.
        /// </summary>
        public static string lblGeneratorSettingsControl_AddPrecondition {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_AddPrecondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This will change the type of this field from {0} to unstructured data..
        /// </summary>
        public static string lblGeneratorSettingsControl_ChangeTypeToUnstructuredData {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_ChangeTypeToUnstructuredData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Editor.
        /// </summary>
        public static string lblGeneratorSettingsControl_EditPrecondition {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_EditPrecondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à [Invalid format].
        /// </summary>
        public static string lblGeneratorSettingsControl_Example_InvalidFormat {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_Example_InvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à [Null value].
        /// </summary>
        public static string lblGeneratorSettingsControl_Example_NullValue {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_Example_NullValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Are you sure you want to remove this precondition?.
        /// </summary>
        public static string lblGeneratorSettingsControl_RemovePreconditionQuestion {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_RemovePreconditionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Preprocessors.
        /// </summary>
        public static string lblGeneratorSettingsControl_ShowPreprocessors {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_ShowPreprocessors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Preprocessors ({0}).
        /// </summary>
        public static string lblGeneratorSettingsControl_ShowPreprocessorsWithNumber {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_ShowPreprocessorsWithNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to switch to the basic generator settings panel? You will lost any changes made on missing maximum field value tracker and overall data generation control configuration..
        /// </summary>
        public static string lblGeneratorSettingsControl_SwitchToBasicModeQuestion {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsControl_SwitchToBasicModeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recheche une chaîne localisée comme Keep actual field format (don&apos;t update during generation or preprocessing).
        /// </summary>
        public static string lblGeneratorSettingsDateTimeControl_KeepActualFieldFormat {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsDateTimeControl_KeepActualFieldFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This will delete all values and replace them with a simple environment value..
        /// </summary>
        public static string lblGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The library file is not available anymore..
        /// </summary>
        public static string lblGeneratorSettingsExcelFileControlCannotGetLibraryFile {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsExcelFileControlCannotGetLibraryFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;obsolete library elements&gt;.
        /// </summary>
        public static string lblGeneratorSettingsExcelFileFileNotExists {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsExcelFileFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;obsolete library element&gt;.
        /// </summary>
        public static string lblGeneratorSettingsTableFileNotExists {
            get {
                return ResourceManager.GetString("lblGeneratorSettingsTableFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} already exists. Do you want to overwrite it?.
        /// </summary>
        public static string lblImportDocumentsShowQuestion_NameAlreadyExist {
            get {
                return ResourceManager.GetString("lblImportDocumentsShowQuestion_NameAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import.
        /// </summary>
        public static string lblImportDocumentsWaitIconImportDocument {
            get {
                return ResourceManager.GetString("lblImportDocumentsWaitIconImportDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert code snippet.
        /// </summary>
        public static string lblJavascriptDebuggerControl_MenuEntry_InsertCodeSnippet {
            get {
                return ResourceManager.GetString("lblJavascriptDebuggerControl_MenuEntry_InsertCodeSnippet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert network creation snippet.
        /// </summary>
        public static string lblJavascriptDebuggerControl_MenuEntry_InsertNetworkConnection {
            get {
                return ResourceManager.GetString("lblJavascriptDebuggerControl_MenuEntry_InsertNetworkConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert profile element snippet.
        /// </summary>
        public static string lblJavascriptDebuggerControl_MenuEntry_InsertProfile {
            get {
                return ResourceManager.GetString("lblJavascriptDebuggerControl_MenuEntry_InsertProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Would you like to delete all validation rules script?.
        /// </summary>
        public static string lblJavascriptValidationRulesControl_DeleteAllScriptConfirmation {
            get {
                return ResourceManager.GetString("lblJavascriptValidationRulesControl_DeleteAllScriptConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string lblJavascriptValidationRulesControl_DeleteScriptConfirmation {
            get {
                return ResourceManager.GetString("lblJavascriptValidationRulesControl_DeleteScriptConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Will end in {0} days..
        /// </summary>
        public static string lblLicenseKeyLimitDateDaysRemaining {
            get {
                return ResourceManager.GetString("lblLicenseKeyLimitDateDaysRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trial version.
        /// </summary>
        public static string lblLicenseKeyTrialRegistration {
            get {
                return ResourceManager.GetString("lblLicenseKeyTrialRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Only one historic version open at once..
        /// </summary>
        public static string lblManageDocumentVersion_OnlySelectOneVersion {
            get {
                return ResourceManager.GetString("lblManageDocumentVersion_OnlySelectOneVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Deleting document version....
        /// </summary>
        public static string lblManageDocumentVersionDeleteDocumentVersionLoading {
            get {
                return ResourceManager.GetString("lblManageDocumentVersionDeleteDocumentVersionLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you confirm that you want to delete this document version?.
        /// </summary>
        public static string lblManageDocumentVersionDeleteDocumentVersionQuestion {
            get {
                return ResourceManager.GetString("lblManageDocumentVersionDeleteDocumentVersionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All users are already assigned to the group..
        /// </summary>
        public static string lblManageLibraryAllMembersAssigned {
            get {
                return ResourceManager.GetString("lblManageLibraryAllMembersAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All notifications are already assigned for this folder..
        /// </summary>
        public static string lblManageLibraryAllNotificationAssigned {
            get {
                return ResourceManager.GetString("lblManageLibraryAllNotificationAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t delete the library administrator account associated to your credentials..
        /// </summary>
        public static string lblManageLibraryCannotDeleteCurrentUser {
            get {
                return ResourceManager.GetString("lblManageLibraryCannotDeleteCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t delete the library administrator account used to create the library..
        /// </summary>
        public static string lblManageLibraryCannotDeleteLibraryOwner {
            get {
                return ResourceManager.GetString("lblManageLibraryCannotDeleteLibraryOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t remove administrator rights for the library administrator account associated to your credentials.
        /// </summary>
        public static string lblManageLibraryCannotRemoveAdministratorRightForCurrentUser {
            get {
                return ResourceManager.GetString("lblManageLibraryCannotRemoveAdministratorRightForCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Are you sure you want to remove this group from this library?.
        /// </summary>
        public static string lblManageLibraryConfirmGroupDeletion {
            get {
                return ResourceManager.GetString("lblManageLibraryConfirmGroupDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Are you sure you want to remove this permission from selected folder?.
        /// </summary>
        public static string lblManageLibraryConfirmPermissionDeletion {
            get {
                return ResourceManager.GetString("lblManageLibraryConfirmPermissionDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Are you sure you want to remove this user from this library?.
        /// </summary>
        public static string lblManageLibraryConfirmUserDeletion {
            get {
                return ResourceManager.GetString("lblManageLibraryConfirmUserDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folders with higher permissions will inherit lower level permission.
        ///
        ///Example : a folder with manager permission will allow contribution permission and guest permission..
        /// </summary>
        public static string lblManageLibraryGeneralNoticeFolder {
            get {
                return ResourceManager.GetString("lblManageLibraryGeneralNoticeFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administrator account associated to your credentials can&apos;t be removed from the profile library managers..
        /// </summary>
        public static string lblManageLibraryGeneralNoticeProfileLibrary {
            get {
                return ResourceManager.GetString("lblManageLibraryGeneralNoticeProfileLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No folder available for permission.
        /// </summary>
        public static string lblManageLibraryNoFolderAvailableForPermission {
            get {
                return ResourceManager.GetString("lblManageLibraryNoFolderAvailableForPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No folder has been defined in this profile library.
        /// </summary>
        public static string lblManageLibraryNoFolderCreated {
            get {
                return ResourceManager.GetString("lblManageLibraryNoFolderCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No group has been defined in this profile library.
        /// </summary>
        public static string lblManageLibraryNoGroupCreated {
            get {
                return ResourceManager.GetString("lblManageLibraryNoGroupCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Not member of any group..
        /// </summary>
        public static string lblManageLibraryNoGroupMembershipAvailable {
            get {
                return ResourceManager.GetString("lblManageLibraryNoGroupMembershipAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No group selected.
        /// </summary>
        public static string lblManageLibraryNoGroupSelected {
            get {
                return ResourceManager.GetString("lblManageLibraryNoGroupSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No group available to be member..
        /// </summary>
        public static string lblManageLibraryNoMemberAvailableForNotification {
            get {
                return ResourceManager.GetString("lblManageLibraryNoMemberAvailableForNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No group available to inherit permission..
        /// </summary>
        public static string lblManageLibraryNoMemberAvailableForPermission {
            get {
                return ResourceManager.GetString("lblManageLibraryNoMemberAvailableForPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No group is selected..
        /// </summary>
        public static string lblManageLibraryNoMembershipSelected {
            get {
                return ResourceManager.GetString("lblManageLibraryNoMembershipSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No notification selected.
        /// </summary>
        public static string lblManageLibraryNoNotificationSelected {
            get {
                return ResourceManager.GetString("lblManageLibraryNoNotificationSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No permission selected.
        /// </summary>
        public static string lblManageLibraryNoPermissionSelected {
            get {
                return ResourceManager.GetString("lblManageLibraryNoPermissionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à At least read only permission must be assigned to a user or group to be notified..
        /// </summary>
        public static string lblManageLibraryNoSufficientFolderRightsForNotification {
            get {
                return ResourceManager.GetString("lblManageLibraryNoSufficientFolderRightsForNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No user has been defined in this profile library.
        /// </summary>
        public static string lblManageLibraryNoUserCreated {
            get {
                return ResourceManager.GetString("lblManageLibraryNoUserCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No user selected.
        /// </summary>
        public static string lblManageLibraryNoUserSelected {
            get {
                return ResourceManager.GetString("lblManageLibraryNoUserSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group Summary.
        /// </summary>
        public static string lblManageLibraryReadOnlySummaryGroup {
            get {
                return ResourceManager.GetString("lblManageLibraryReadOnlySummaryGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group Summary for &quot;{0}&quot;.
        /// </summary>
        public static string lblManageLibrarySummaryGroupGroup {
            get {
                return ResourceManager.GetString("lblManageLibrarySummaryGroupGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folder &quot;{0}&quot;.
        /// </summary>
        public static string lblManageLibraryTitleFolder {
            get {
                return ResourceManager.GetString("lblManageLibraryTitleFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Profile Library &quot;{0}&quot;.
        /// </summary>
        public static string lblManageLibraryTitleProfileLibrary {
            get {
                return ResourceManager.GetString("lblManageLibraryTitleProfileLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abort.
        /// </summary>
        public static string lblMessageBoxButton_Abort {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All.
        /// </summary>
        public static string lblMessageBoxButton_All {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string lblMessageBoxButton_Cancel {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discard.
        /// </summary>
        public static string lblMessageBoxButton_Discard {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Discard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à List the failed..
        /// </summary>
        public static string lblMessageBoxButton_Failed {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à First only.
        /// </summary>
        public static string lblMessageBoxButton_FirstOnly {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_FirstOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ignore.
        /// </summary>
        public static string lblMessageBoxButton_Ignore {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Ignore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import.
        /// </summary>
        public static string lblMessageBoxButton_Import {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No.
        /// </summary>
        public static string lblMessageBoxButton_No {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string lblMessageBoxButton_Ok {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Overwrite.
        /// </summary>
        public static string lblMessageBoxButton_Overwrite {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Replace.
        /// </summary>
        public static string lblMessageBoxButton_Replace {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Replace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retry.
        /// </summary>
        public static string lblMessageBoxButton_Retry {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save as....
        /// </summary>
        public static string lblMessageBoxButton_SaveAs {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à List the succeeded..
        /// </summary>
        public static string lblMessageBoxButton_Succeeded {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Succeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Yes.
        /// </summary>
        public static string lblMessageBoxButton_Yes {
            get {
                return ResourceManager.GetString("lblMessageBoxButton_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The element {0} already exists as {1}. It cannot be {2}. Please enter another name..
        /// </summary>
        public static string lblMoveOrCopyWarning_ElementAlreadyExists {
            get {
                return ResourceManager.GetString("lblMoveOrCopyWarning_ElementAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move.
        /// </summary>
        public static string lblMoveWaitIconMove {
            get {
                return ResourceManager.GetString("lblMoveWaitIconMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connection name {0} is already in use..
        /// </summary>
        public static string lblNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists {
            get {
                return ResourceManager.GetString("lblNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all network connections?.
        /// </summary>
        public static string lblNetworkConnectionEditorDeleteAllNetworkConnection {
            get {
                return ResourceManager.GetString("lblNetworkConnectionEditorDeleteAllNetworkConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The document {0} already exists into the folder {1}. Do you confirm that you want to overwrite it?.
        /// </summary>
        public static string lblOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion {
            get {
                return ResourceManager.GetString("lblOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You need to select a folder to save your document..
        /// </summary>
        public static string lblOpenSaveLibraryItemControl_NoFolderSelectedWarning {
            get {
                return ResourceManager.GetString("lblOpenSaveLibraryItemControl_NoFolderSelectedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t save in a read-only folder..
        /// </summary>
        public static string lblOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning {
            get {
                return ResourceManager.GetString("lblOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Local.
        /// </summary>
        public static string lblOpenSaveLibraryItemLibraryRootLocal {
            get {
                return ResourceManager.GetString("lblOpenSaveLibraryItemLibraryRootLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à server :.
        /// </summary>
        public static string lblOpenSaveLibraryItemLibraryRootServer {
            get {
                return ResourceManager.GetString("lblOpenSaveLibraryItemLibraryRootServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Displayed elements :.
        /// </summary>
        public static string lblPageControl_DisplayedElements {
            get {
                return ResourceManager.GetString("lblPageControl_DisplayedElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add.
        /// </summary>
        public static string lblPushButtonBarAdd {
            get {
                return ResourceManager.GetString("lblPushButtonBarAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Drag a column header and drop it here to group by that column.
        /// </summary>
        public static string lblRadGridStringIdColumnChooserFormMessage {
            get {
                return ResourceManager.GetString("lblRadGridStringIdColumnChooserFormMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show Rows with value that.
        /// </summary>
        public static string lblRadGridStringIdCustomFilterDialogCaption {
            get {
                return ResourceManager.GetString("lblRadGridStringIdCustomFilterDialogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all regex criteria?.
        /// </summary>
        public static string lblRegexCriteriaControl_DeleteAllRegexCriteria {
            get {
                return ResourceManager.GetString("lblRegexCriteriaControl_DeleteAllRegexCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter and validate license key before continuing..
        /// </summary>
        public static string lblRegistration_EnterLicenseKey {
            get {
                return ResourceManager.GetString("lblRegistration_EnterLicenseKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please validate the license key..
        /// </summary>
        public static string lblRegistrationActivateEnterKeyManually {
            get {
                return ResourceManager.GetString("lblRegistrationActivateEnterKeyManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License tied to email {0} has expired on {1}.
        /// </summary>
        public static string lblRegistrationActivateExpired {
            get {
                return ResourceManager.GetString("lblRegistrationActivateExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The request was not processed by the server (e-mail maybe invalid).
        /// </summary>
        public static string lblRegistrationActivateInvalidRequest {
            get {
                return ResourceManager.GetString("lblRegistrationActivateInvalidRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot reach the registration server.
        ///
        ///Check your firewall configuration. The application must be able to connect to the registration server using the HTTPS protocol (port 443)..
        /// </summary>
        public static string lblRegistrationActivateServerUnreachable {
            get {
                return ResourceManager.GetString("lblRegistrationActivateServerUnreachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation succeeded..
        /// </summary>
        public static string lblRegistrationActivateSucceeded {
            get {
                return ResourceManager.GetString("lblRegistrationActivateSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Requested connector is not authorized by the current license.
        /// </summary>
        public static string lblRegistrationActivateUnauthorizedConnector {
            get {
                return ResourceManager.GetString("lblRegistrationActivateUnauthorizedConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License tied to email {0} needs to be updated.
        /// </summary>
        public static string lblRegistrationActivateUpdateNeeded {
            get {
                return ResourceManager.GetString("lblRegistrationActivateUpdateNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Upgrade for version on {1} for the license tied to email {0} has expired..
        /// </summary>
        public static string lblRegistrationActivateUpgradeExpired {
            get {
                return ResourceManager.GetString("lblRegistrationActivateUpgradeExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license information has been removed.
        ///       .
        /// </summary>
        public static string lblRegistrationErrorType_Corrupted {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_Corrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .
        /// </summary>
        public static string lblRegistrationErrorType_EmailMissing {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_EmailMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .
        /// </summary>
        public static string lblRegistrationErrorType_EnterKeyManually {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_EnterKeyManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license has expired..
        /// </summary>
        public static string lblRegistrationErrorType_Expired {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_Expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No license found to apply to this email address.
        ///       .
        /// </summary>
        public static string lblRegistrationErrorType_LicenseNotFound {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_LicenseNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The registration server didnt respond.
        ///       .
        /// </summary>
        public static string lblRegistrationErrorType_ServerMismatch {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_ServerMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license does not authorize this connector. A different license must be activated..
        /// </summary>
        public static string lblRegistrationErrorType_UnauthorizedConnector {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_UnauthorizedConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license is expired for this version. A new version must be installed or a different license must be activated..
        /// </summary>
        public static string lblRegistrationErrorType_UpgradeExpired {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_UpgradeExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license is not valid for this computer..
        /// </summary>
        public static string lblRegistrationErrorType_WrongMachineId {
            get {
                return ResourceManager.GetString("lblRegistrationErrorType_WrongMachineId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid email address.
        /// </summary>
        public static string lblRegistrationInvalidEmailAddress {
            get {
                return ResourceManager.GetString("lblRegistrationInvalidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address host is invalid.
        /// </summary>
        public static string lblRegistrationInvalidEmailAddressHost {
            get {
                return ResourceManager.GetString("lblRegistrationInvalidEmailAddressHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free email host not accepted.
        /// </summary>
        public static string lblRegistrationInvalidEmailAddressHostFree {
            get {
                return ResourceManager.GetString("lblRegistrationInvalidEmailAddressHostFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to write license information on disk.
        ///
        ///Verify that the license location is read-write. You might have to execute the application with administrator privileges..
        /// </summary>
        public static string lblRegistrationUnableToWriteLicenseInfoOnDisk {
            get {
                return ResourceManager.GetString("lblRegistrationUnableToWriteLicenseInfoOnDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license key was not validated because the last activation happened too long ago..
        /// </summary>
        public static string lblRegistrationValidateKeyOnServerFailed {
            get {
                return ResourceManager.GetString("lblRegistrationValidateKeyOnServerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The license key was successfully validated on the server..
        /// </summary>
        public static string lblRegistrationValidateKeySucceeded {
            get {
                return ResourceManager.GetString("lblRegistrationValidateKeySucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename.
        /// </summary>
        public static string lblRenameDocumentWaitIconRenameDocument {
            get {
                return ResourceManager.GetString("lblRenameDocumentWaitIconRenameDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contributor.
        /// </summary>
        public static string lblRoleTypeDisplayName_Contributor {
            get {
                return ResourceManager.GetString("lblRoleTypeDisplayName_Contributor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guest.
        /// </summary>
        public static string lblRoleTypeDisplayName_Guest {
            get {
                return ResourceManager.GetString("lblRoleTypeDisplayName_Guest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manager.
        /// </summary>
        public static string lblRoleTypeDisplayName_Manager {
            get {
                return ResourceManager.GetString("lblRoleTypeDisplayName_Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Your new password and confirmation password are different..
        /// </summary>
        public static string lblServerChangePasswordDifferentConfirmPasswordError {
            get {
                return ResourceManager.GetString("lblServerChangePasswordDifferentConfirmPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occured changing your password..
        /// </summary>
        public static string lblServerChangePasswordError {
            get {
                return ResourceManager.GetString("lblServerChangePasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The current session expired..
        /// </summary>
        public static string lblServerChangePasswordSessionExpired {
            get {
                return ResourceManager.GetString("lblServerChangePasswordSessionExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password changed with success..
        /// </summary>
        public static string lblServerChangePasswordSuccess {
            get {
                return ResourceManager.GetString("lblServerChangePasswordSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The old password is invalid..
        /// </summary>
        public static string lblServerChangePasswordUnauthorized {
            get {
                return ResourceManager.GetString("lblServerChangePasswordUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Company server is unreachable. Is your computer connected to the network?.
        /// </summary>
        public static string lblServerChangePasswordUnreachableServer {
            get {
                return ResourceManager.GetString("lblServerChangePasswordUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The new password must have 8 to 15 characters, without spaces..
        /// </summary>
        public static string lblServerChangePasswordValueError {
            get {
                return ResourceManager.GetString("lblServerChangePasswordValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version control is unavailable for this profile library.
        ///
        ///Do you want to proceed with the save operation?.
        /// </summary>
        public static string lblServerCommit_DisableVersioning {
            get {
                return ResourceManager.GetString("lblServerCommit_DisableVersioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;a href=&quot;{0}&quot;&gt;Connect to account&lt;/a&gt; to manage team activities.
        /// </summary>
        public static string lblServerLogin_Connect {
            get {
                return ResourceManager.GetString("lblServerLogin_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password must be at least {0} characters, contain one capital letter ({1}) and include at least one number or symbol..
        /// </summary>
        public static string lblServerLogin_InvalidPasswordFormat {
            get {
                return ResourceManager.GetString("lblServerLogin_InvalidPasswordFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password and confirm password are different..
        /// </summary>
        public static string lblServerLogin_PasswordAndConfirmPasswordDifferent {
            get {
                return ResourceManager.GetString("lblServerLogin_PasswordAndConfirmPasswordDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email or password is incorrect.
        /// </summary>
        public static string lblServerLogin_ResetPasswordError {
            get {
                return ResourceManager.GetString("lblServerLogin_ResetPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Your request has been sent, please check your inbox..
        /// </summary>
        public static string lblServerLogin_ResetPasswordSucceeded {
            get {
                return ResourceManager.GetString("lblServerLogin_ResetPasswordSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occured during the library account creation..
        /// </summary>
        public static string lblServerLoginCreateError {
            get {
                return ResourceManager.GetString("lblServerLoginCreateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t access to that account with your credentials..
        /// </summary>
        public static string lblServerLoginCreateUnauthorized {
            get {
                return ResourceManager.GetString("lblServerLoginCreateUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Company server is unreachable. Is your computer connected to the network?.
        /// </summary>
        public static string lblServerLoginCreateUnreachableServer {
            get {
                return ResourceManager.GetString("lblServerLoginCreateUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occured during the connection..
        /// </summary>
        public static string lblServerLoginError {
            get {
                return ResourceManager.GetString("lblServerLoginError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Library creation is not allowed for your user..
        /// </summary>
        public static string lblServerLoginLibraryCreationNotAllowed {
            get {
                return ResourceManager.GetString("lblServerLoginLibraryCreationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée du nom par défaut d'une nouvelle bibliothèque.
        /// </summary>
        public static string lblServerLoginNewLibraryNameDefault {
            get {
                return ResourceManager.GetString("lblServerLoginNewLibraryNameDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No library is available with your credentials..
        /// </summary>
        public static string lblServerLoginNoLibraryAvailable {
            get {
                return ResourceManager.GetString("lblServerLoginNoLibraryAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address or password is invalid..
        /// </summary>
        public static string lblServerLoginUnauthorized {
            get {
                return ResourceManager.GetString("lblServerLoginUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The user already exists..
        /// </summary>
        public static string lblServerLoginUnauthorizedUserAlreadyExists {
            get {
                return ResourceManager.GetString("lblServerLoginUnauthorizedUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Company server is unreachable. Is your computer connected to the network?.
        /// </summary>
        public static string lblServerLoginUnreachableServer {
            get {
                return ResourceManager.GetString("lblServerLoginUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application must be updated before connecting to the library..
        /// </summary>
        public static string lblServerLoginUpdateRequired {
            get {
                return ResourceManager.GetString("lblServerLoginUpdateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Account creation is not available for that library..
        /// </summary>
        public static string lblServerLoginUserCreationDisabled {
            get {
                return ResourceManager.GetString("lblServerLoginUserCreationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Account creation is not allowed for your user..
        /// </summary>
        public static string lblServerLoginUserCreationNotAllowed {
            get {
                return ResourceManager.GetString("lblServerLoginUserCreationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source and destination folder can&apos;t be the same.
        /// </summary>
        public static string lblSourceFolderMustDifferFromDestination {
            get {
                return ResourceManager.GetString("lblSourceFolderMustDifferFromDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File {0} already exists. Do you want to overwrite it?.
        /// </summary>
        public static string lblSplittedResultsFile_DocumentAlreadyExistsQuestion {
            get {
                return ResourceManager.GetString("lblSplittedResultsFile_DocumentAlreadyExistsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Some result files may already exist. Do you want to overwrite them?.
        /// </summary>
        public static string lblSplittedResultsFile_DocumentMayAlreadyExistsQuestion {
            get {
                return ResourceManager.GetString("lblSplittedResultsFile_DocumentMayAlreadyExistsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The selected file is already in use in another splitting..
        /// </summary>
        public static string lblSplittedResultsFileSelectedFileInAvoidList {
            get {
                return ResourceManager.GetString("lblSplittedResultsFileSelectedFileInAvoidList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The selected file is locked or read-only..
        /// </summary>
        public static string lblSplittedResultsFileSelectedFileLockedOrReadOnly {
            get {
                return ResourceManager.GetString("lblSplittedResultsFileSelectedFileLockedOrReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot connect using this database connection..
        /// </summary>
        public static string lblSQLQueryControl_UnableToConnectDatabase {
            get {
                return ResourceManager.GetString("lblSQLQueryControl_UnableToConnectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Table ID {0} already exists. ID must be unique among all tables in a same library. Duplicate Table ID will not be saved..
        /// </summary>
        public static string lblTableDetailControl_AlreadyExistingTableIdError {
            get {
                return ResourceManager.GetString("lblTableDetailControl_AlreadyExistingTableIdError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à External file {0} no longer exist. The Table no longer has a source for that Table.
        ///
        ///Do you for certain want to save this Table?.
        /// </summary>
        public static string lblTableEditorReloadExternalSourceMissing {
            get {
                return ResourceManager.GetString("lblTableEditorReloadExternalSourceMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à External file {0} is more recent than the library version. The library version is going to be updated with the external file..
        /// </summary>
        public static string lblTableEditorReloadExternalSourceTables {
            get {
                return ResourceManager.GetString("lblTableEditorReloadExternalSourceTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tables ID must be unique but the following ID are already attributed (choose another ID):
        ///{0}Click on Ok to force saving ignoring duplicates (eventually some tables will be unaccessible)..
        /// </summary>
        public static string lblTableEditorview_Ok_ClickedSaveTablesError {
            get {
                return ResourceManager.GetString("lblTableEditorview_Ok_ClickedSaveTablesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all entries?.
        /// </summary>
        public static string lblTableEntryControlDeleteAllEntries {
            get {
                return ResourceManager.GetString("lblTableEntryControlDeleteAllEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string lblTableImportColumnMapping_Comment {
            get {
                return ResourceManager.GetString("lblTableImportColumnMapping_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import description.
        /// </summary>
        public static string lblTableImportColumnMapping_Description {
            get {
                return ResourceManager.GetString("lblTableImportColumnMapping_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value.
        /// </summary>
        public static string lblTableImportColumnMapping_Value {
            get {
                return ResourceManager.GetString("lblTableImportColumnMapping_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The excel file is not a valid excel file or is empty..
        /// </summary>
        public static string lblTableImportExcelControlFileNotExcelOrEmpty {
            get {
                return ResourceManager.GetString("lblTableImportExcelControlFileNotExcelOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading file, please wait.
        /// </summary>
        public static string lblTableImportExcelControlLoadingFile {
            get {
                return ResourceManager.GetString("lblTableImportExcelControlLoadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must select at least one file. Please use the file browser button to select a file..
        /// </summary>
        public static string lblTableImportExcelControlNoFileSelected {
            get {
                return ResourceManager.GetString("lblTableImportExcelControlNoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value {0} not in possible values..
        /// </summary>
        public static string lblTableImportExcelControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("lblTableImportExcelControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You did not defined the right number of columns on your SQL query. Two columns (value, description) are mandatory..
        /// </summary>
        public static string lblTableImportSQLControlInvalidNumberOfColumn {
            get {
                return ResourceManager.GetString("lblTableImportSQLControlInvalidNumberOfColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New SQL query.
        /// </summary>
        public static string lblTableImportSQLControlNewSQLQuery {
            get {
                return ResourceManager.GetString("lblTableImportSQLControlNewSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must select a database connection..
        /// </summary>
        public static string lblTableImportSQLControlNoDatabaseConnectionSelected {
            get {
                return ResourceManager.GetString("lblTableImportSQLControlNoDatabaseConnectionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must define at least one SQL query. Please use the SQL editor to define your SQL query..
        /// </summary>
        public static string lblTableImportSQLControlNoSQLQuery {
            get {
                return ResourceManager.GetString("lblTableImportSQLControlNoSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value {0} not in possible values..
        /// </summary>
        public static string lblTableImportSQLControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("lblTableImportSQLControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Test Connection Failed.
        /// </summary>
        public static string lblTestDatabaseConnectionFailed {
            get {
                return ResourceManager.GetString("lblTestDatabaseConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Test Connection Succeeded.
        /// </summary>
        public static string lblTestDatabaseConnectionSucceeded {
            get {
                return ResourceManager.GetString("lblTestDatabaseConnectionSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lock document.
        /// </summary>
        public static string lblTryLockDocumentWaitIconLockDocument {
            get {
                return ResourceManager.GetString("lblTryLockDocumentWaitIconLockDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close without saving.
        /// </summary>
        public static string lblVariableFilterPatternEditorControl_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("lblVariableFilterPatternEditorControl_CloseWithoutSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete all variables filter pattern entry?.
        /// </summary>
        public static string lblVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry {
            get {
                return ResourceManager.GetString("lblVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to include nothing? The filter pattern will be empty..
        /// </summary>
        public static string lblVariableFilterPatternEditorControl_IncludeNothingWarning {
            get {
                return ResourceManager.GetString("lblVariableFilterPatternEditorControl_IncludeNothingWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Could not generate value..
        /// </summary>
        public static string lblVariableValuePreviewCannotGenerate {
            get {
                return ResourceManager.GetString("lblVariableValuePreviewCannotGenerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;null value&gt;.
        /// </summary>
        public static string lblVariableValuePreviewNullValue {
            get {
                return ResourceManager.GetString("lblVariableValuePreviewNullValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activiting....
        /// </summary>
        public static string msgActivating {
            get {
                return ResourceManager.GetString("msgActivating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading..
        /// </summary>
        public static string msgBaseControlShowLoadingIcon {
            get {
                return ResourceManager.GetString("msgBaseControlShowLoadingIcon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saving..
        /// </summary>
        public static string msgBaseControlShowSavingIcon {
            get {
                return ResourceManager.GetString("msgBaseControlShowSavingIcon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t assign multiple permissions for one user in the same folder..
        /// </summary>
        public static string msgCannotAssignMultiplePermissionForOneUser {
            get {
                return ResourceManager.GetString("msgCannotAssignMultiplePermissionForOneUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t change a manager permission for the folder owner..
        /// </summary>
        public static string msgCannotChangeManagerPermissionForFolderOwner {
            get {
                return ResourceManager.GetString("msgCannotChangeManagerPermissionForFolderOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administrator account associated to the profile library owner can not be removed from the profile library managers..
        /// </summary>
        public static string msgCannotRemoveLibraryOwnerFromProfileLibraryManagers {
            get {
                return ResourceManager.GetString("msgCannotRemoveLibraryOwnerFromProfileLibraryManagers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à At least one user must have manager permission for the folder..
        /// </summary>
        public static string msgCannotRemoveManagerPermissionForFolderOwner {
            get {
                return ResourceManager.GetString("msgCannotRemoveManagerPermissionForFolderOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address is already in use within this profile library..
        /// </summary>
        public static string msgEmailAlreadyUsed {
            get {
                return ResourceManager.GetString("msgEmailAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address cannot be changed once created..
        /// </summary>
        public static string msgEmailCannotBeChanged {
            get {
                return ResourceManager.GetString("msgEmailCannotBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address is not valid..
        /// </summary>
        public static string msgEmailNotValid {
            get {
                return ResourceManager.GetString("msgEmailNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importing excel file, please wait.
        /// </summary>
        public static string msgExtraContentImportExcelControlImporting {
            get {
                return ResourceManager.GetString("msgExtraContentImportExcelControlImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importing SQL query, please wait.
        /// </summary>
        public static string msgExtraContentImportSQLControlImporting {
            get {
                return ResourceManager.GetString("msgExtraContentImportSQLControlImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User is already assigned to this group..
        /// </summary>
        public static string msgGroupMemberAlreadyAssigned {
            get {
                return ResourceManager.GetString("msgGroupMemberAlreadyAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group name is already in use within this profile library..
        /// </summary>
        public static string msgGroupNameAlreadyUsed {
            get {
                return ResourceManager.GetString("msgGroupNameAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group name cannot be changed once created..
        /// </summary>
        public static string msgGroupNameCannotBeChanged {
            get {
                return ResourceManager.GetString("msgGroupNameCannotBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading local machine id..
        /// </summary>
        public static string msgLoadingLocalMachineId {
            get {
                return ResourceManager.GetString("msgLoadingLocalMachineId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading table library, please wait.
        /// </summary>
        public static string msgLoadingTableLibrary {
            get {
                return ResourceManager.GetString("msgLoadingTableLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User already has a notification for this folder..
        /// </summary>
        public static string msgNotificationAlreadyExists {
            get {
                return ResourceManager.GetString("msgNotificationAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maximum number of search results reached. Please change your search text..
        /// </summary>
        public static string msgSearchResultsControl_MaxSearchResults {
            get {
                return ResourceManager.GetString("msgSearchResultsControl_MaxSearchResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No match found, please change your search text..
        /// </summary>
        public static string msgSearchResultsControl_NoItem {
            get {
                return ResourceManager.GetString("msgSearchResultsControl_NoItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importing excel file, please wait.
        /// </summary>
        public static string msgTableImportExcelControlImporting {
            get {
                return ResourceManager.GetString("msgTableImportExcelControlImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importing SQL query, please wait.
        /// </summary>
        public static string msgTableImportSQLControlImporting {
            get {
                return ResourceManager.GetString("msgTableImportSQLControlImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trying to test database connection....
        /// </summary>
        public static string msgTryDatabaseConnection {
            get {
                return ResourceManager.GetString("msgTryDatabaseConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy of {0}.
        /// </summary>
        public static string namCopyDocumentNewName {
            get {
                return ResourceManager.GetString("namCopyDocumentNewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy of {0}.
        /// </summary>
        public static string namCopyTableNewName {
            get {
                return ResourceManager.GetString("namCopyTableNewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy of {0}.
        /// </summary>
        public static string namCustomTemplateEditorCopyCustomTemplateName {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorCopyCustomTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Column {0}.
        /// </summary>
        public static string namCustomTemplateEditorNewCustomColumnName {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorNewCustomColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter a new item....
        /// </summary>
        public static string namCustomTemplateEditorNewCustomColumnPossibleValueKey {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorNewCustomColumnPossibleValueKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter a new item....
        /// </summary>
        public static string namCustomTemplateEditorNewCustomColumnPossibleValueValue {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorNewCustomColumnPossibleValueValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sub Control {0}.
        /// </summary>
        public static string namCustomTemplateEditorNewCustomControlName {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorNewCustomControlName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New custom type.
        /// </summary>
        public static string namCustomTemplateEditorNewCustomTemplateName {
            get {
                return ResourceManager.GetString("namCustomTemplateEditorNewCustomTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter description here....
        /// </summary>
        public static string namNewTableEntryDescription {
            get {
                return ResourceManager.GetString("namNewTableEntryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter value here....
        /// </summary>
        public static string namNewTableEntryValue {
            get {
                return ResourceManager.GetString("namNewTableEntryValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New Table.
        /// </summary>
        public static string namNewTableName {
            get {
                return ResourceManager.GetString("namNewTableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NEW_TABLE_ID.
        /// </summary>
        public static string namNewTablePrefixId {
            get {
                return ResourceManager.GetString("namNewTablePrefixId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add.
        /// </summary>
        public static string tipCommonActionAdd {
            get {
                return ResourceManager.GetString("tipCommonActionAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Browse folder.
        /// </summary>
        public static string tipCommonActionBrowseFolder {
            get {
                return ResourceManager.GetString("tipCommonActionBrowseFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change.
        /// </summary>
        public static string tipCommonActionChange {
            get {
                return ResourceManager.GetString("tipCommonActionChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit.
        /// </summary>
        public static string tipCommonActionEdit {
            get {
                return ResourceManager.GetString("tipCommonActionEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import.
        /// </summary>
        public static string tipCommonActionImport {
            get {
                return ResourceManager.GetString("tipCommonActionImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refresh.
        /// </summary>
        public static string tipCommonActionRefresh {
            get {
                return ResourceManager.GetString("tipCommonActionRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import shortcut from local.
        /// </summary>
        public static string ttlAddShortcutShowLocalOpenDialog {
            get {
                return ResourceManager.GetString("ttlAddShortcutShowLocalOpenDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add shortcut confirmation.
        /// </summary>
        public static string ttlAddShortcutShowQuestion_NameAlreadyExist {
            get {
                return ResourceManager.GetString("ttlAddShortcutShowQuestion_NameAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlCannotAssignMultiplePermissionForOneUser {
            get {
                return ResourceManager.GetString("ttlCannotAssignMultiplePermissionForOneUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlCannotChangeManagerPermissionForFolderOwner {
            get {
                return ResourceManager.GetString("ttlCannotChangeManagerPermissionForFolderOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlCannotRemoveLibraryOwnerFromProfileLibraryManagers {
            get {
                return ResourceManager.GetString("ttlCannotRemoveLibraryOwnerFromProfileLibraryManagers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlCannotRemoveManagerPermissionForFolderOwner {
            get {
                return ResourceManager.GetString("ttlCannotRemoveManagerPermissionForFolderOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete confirmation.
        /// </summary>
        public static string ttlCheckIfCanDeleteConfirmation {
            get {
                return ResourceManager.GetString("ttlCheckIfCanDeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all.
        /// </summary>
        public static string ttlCustomDetailControl_CustomControlDeleteAll {
            get {
                return ResourceManager.GetString("ttlCustomDetailControl_CustomControlDeleteAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select file.
        /// </summary>
        public static string ttlCustomDetailControl_Image_OpenDialog {
            get {
                return ResourceManager.GetString("ttlCustomDetailControl_Image_OpenDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grid Control.
        /// </summary>
        public static string ttlCustomTemplateEditor_CustomControlDetail_Grid {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditor_CustomControlDetail_Grid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ComboBox Control.
        /// </summary>
        public static string ttlCustomTemplateEditor_SubCustomControlDetail_Grid_ComboBox {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditor_SubCustomControlDetail_Grid_ComboBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entry Control.
        /// </summary>
        public static string ttlCustomTemplateEditor_SubCustomControlDetail_Grid_TableEntries {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditor_SubCustomControlDetail_Grid_TableEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impact confirmation.
        /// </summary>
        public static string ttlCustomTemplateEditorAffectChangeEverywhere {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorAffectChangeEverywhere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Column type has been changed to Comment.
        /// </summary>
        public static string ttlCustomTemplateEditorColumnWithoutPossibleValue {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorColumnWithoutPossibleValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy item name.
        /// </summary>
        public static string ttlCustomTemplateEditorCopyCustomTemplateName {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorCopyCustomTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlCustomTemplateEditorDeleteAllCustomColumnPossibleValues {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorDeleteAllCustomColumnPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlCustomTemplateEditorDeleteAllCustomColumns {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorDeleteAllCustomColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlCustomTemplateEditorDeleteAllCustomControls {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorDeleteAllCustomControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Custom template in use confirmation.
        /// </summary>
        public static string ttlCustomTemplateEditorDeleteConfirmation {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorDeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit custom template.
        /// </summary>
        public static string ttlCustomTemplateEditorEditTemplate {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorEditTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlCustomTemplateEditorGridWithoutColumn {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorGridWithoutColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New item name.
        /// </summary>
        public static string ttlCustomTemplateEditorNewCustomTemplateName {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorNewCustomTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename confirmation.
        /// </summary>
        public static string ttlCustomTemplateEditorPresenter_RenameExistingGroupQuestion {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorPresenter_RenameExistingGroupQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename item.
        /// </summary>
        public static string ttlCustomTemplateEditorRenameCustomTemplateName {
            get {
                return ResourceManager.GetString("ttlCustomTemplateEditorRenameCustomTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export grid error.
        /// </summary>
        public static string ttlCxGridView_ExportError {
            get {
                return ResourceManager.GetString("ttlCxGridView_ExportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export grid.
        /// </summary>
        public static string ttlCxGridView_ExportGrid {
            get {
                return ResourceManager.GetString("ttlCxGridView_ExportGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unsupported format.
        /// </summary>
        public static string ttlCxGridView_ExportUnsupportedFormat {
            get {
                return ResourceManager.GetString("ttlCxGridView_ExportUnsupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Destination file in use.
        /// </summary>
        public static string ttlCxGridView_TargetFileInUse {
            get {
                return ResourceManager.GetString("ttlCxGridView_TargetFileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sort, group or filter confirmation request.
        /// </summary>
        public static string ttlCxGridViewRowDragDropWithGroupSortFilterQuestion {
            get {
                return ResourceManager.GetString("ttlCxGridViewRowDragDropWithGroupSortFilterQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duplicated data access connection Name.
        /// </summary>
        public static string ttlDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError {
            get {
                return ResourceManager.GetString("ttlDataAccessConnectionEditor_DuplicatedDataAccessConnectionNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to connect database.
        /// </summary>
        public static string ttlDataAccessConnectionEditor_UnableToConnectDatabase {
            get {
                return ResourceManager.GetString("ttlDataAccessConnectionEditor_UnableToConnectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duplicated database connection name.
        /// </summary>
        public static string ttlDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError {
            get {
                return ResourceManager.GetString("ttlDatabaseConnectionEditorDuplicatedDatabaseConnectionNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Directory does not exist warning.
        /// </summary>
        public static string ttlDirectoryNotExistsWarning {
            get {
                return ResourceManager.GetString("ttlDirectoryNotExistsWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit permission error.
        /// </summary>
        public static string ttlEditPermissionNotificationControlNotificationForUserAlreadyExists {
            get {
                return ResourceManager.GetString("ttlEditPermissionNotificationControlNotificationForUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit permission error.
        /// </summary>
        public static string ttlEditPermissionNotificationControlPermissionForUserAlreadyExists {
            get {
                return ResourceManager.GetString("ttlEditPermissionNotificationControlPermissionForUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlEmailAlreadyUsed {
            get {
                return ResourceManager.GetString("ttlEmailAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlEmailCannotBeChanged {
            get {
                return ResourceManager.GetString("ttlEmailCannotBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlEmailNotValid {
            get {
                return ResourceManager.GetString("ttlEmailNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all environments?.
        /// </summary>
        public static string ttlEnvironmentEditorEditorDeleteAllEnvironment {
            get {
                return ResourceManager.GetString("ttlEnvironmentEditorEditorDeleteAllEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid files.
        /// </summary>
        public static string ttlExtraContentImportExcelControlFileNotExcelOrEmpty {
            get {
                return ResourceManager.GetString("ttlExtraContentImportExcelControlFileNotExcelOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No file selected.
        /// </summary>
        public static string ttlExtraContentImportExcelControlNoFileSelected {
            get {
                return ResourceManager.GetString("ttlExtraContentImportExcelControlNoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid value.
        /// </summary>
        public static string ttlExtraContentImportExcelControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("ttlExtraContentImportExcelControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid file path.
        /// </summary>
        public static string ttlExtraContentImportExcelControlview_PathSource_ChangedError {
            get {
                return ResourceManager.GetString("ttlExtraContentImportExcelControlview_PathSource_ChangedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid SQL query.
        /// </summary>
        public static string ttlExtraContentImportSQLControlInvalidNumberOfColumn {
            get {
                return ResourceManager.GetString("ttlExtraContentImportSQLControlInvalidNumberOfColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No database connection selected.
        /// </summary>
        public static string ttlExtraContentImportSQLControlNoDatabaseConnectionSelected {
            get {
                return ResourceManager.GetString("ttlExtraContentImportSQLControlNoDatabaseConnectionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No SQL query selected.
        /// </summary>
        public static string ttlExtraContentImportSQLControlNoSQLQuery {
            get {
                return ResourceManager.GetString("ttlExtraContentImportSQLControlNoSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid value.
        /// </summary>
        public static string ttlExtraContentImportSQLControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("ttlExtraContentImportSQLControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete confirmation.
        /// </summary>
        public static string ttlGeneratorPreprocessorEditor_DeletePreprocessors {
            get {
                return ResourceManager.GetString("ttlGeneratorPreprocessorEditor_DeletePreprocessors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlGeneratorPreprocessorEditor_EmptyFindWhat {
            get {
                return ResourceManager.GetString("ttlGeneratorPreprocessorEditor_EmptyFindWhat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changing field type.
        /// </summary>
        public static string ttlGeneratorSettingsControl_ChangeTypeToUnstructuredData {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsControl_ChangeTypeToUnstructuredData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Removal confirmation.
        /// </summary>
        public static string ttlGeneratorSettingsControl_RemovePreconditionQuestion {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsControl_RemovePreconditionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Switch to generator settings panel.
        /// </summary>
        public static string ttlGeneratorSettingsControl_SwitchToBasicModeQuestion {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsControl_SwitchToBasicModeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose directory.
        /// </summary>
        public static string ttlGeneratorSettingsDirectoryListingControl_BrowseDirectory {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsDirectoryListingControl_BrowseDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string ttlGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot get library file.
        /// </summary>
        public static string ttlGeneratorSettingsExcelFileControlCannotGetLibraryFile {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsExcelFileControlCannotGetLibraryFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Can not load file.
        /// </summary>
        public static string ttlGeneratorSettingsExcelFileControlCannotLoadFile {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsExcelFileControlCannotLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File not found.
        /// </summary>
        public static string ttlGeneratorSettingsExcelFileFileNotExists {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsExcelFileFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Can not load file.
        /// </summary>
        public static string ttlGeneratorSettingsTableCannotLoadFile {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsTableCannotLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose folder.
        /// </summary>
        public static string ttlGeneratorSettingsTableControl_BrowseTableLibrary {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsTableControl_BrowseTableLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File not found.
        /// </summary>
        public static string ttlGeneratorSettingsTableFileNotExists {
            get {
                return ResourceManager.GetString("ttlGeneratorSettingsTableFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group membership error.
        /// </summary>
        public static string ttlGroupMemberAlreadyAssigned {
            get {
                return ResourceManager.GetString("ttlGroupMemberAlreadyAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlGroupNameAlreadyUsed {
            get {
                return ResourceManager.GetString("ttlGroupNameAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlGroupNameCannotBeChanged {
            get {
                return ResourceManager.GetString("ttlGroupNameCannotBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select files to import.
        /// </summary>
        public static string ttlImportDocumentsShowLocalOpenDialog {
            get {
                return ResourceManager.GetString("ttlImportDocumentsShowLocalOpenDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import document confirmation.
        /// </summary>
        public static string ttlImportDocumentsShowQuestion_NameAlreadyExist {
            get {
                return ResourceManager.GetString("ttlImportDocumentsShowQuestion_NameAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Javascript Debugger.
        /// </summary>
        public static string ttlJavascriptDebuggerControl {
            get {
                return ResourceManager.GetString("ttlJavascriptDebuggerControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose profile.
        /// </summary>
        public static string ttlJavascriptDebuggerControl_BrowseProfile {
            get {
                return ResourceManager.GetString("ttlJavascriptDebuggerControl_BrowseProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all scripts confirmation.
        /// </summary>
        public static string ttlJavascriptValidationRulesControl_DeleteAllScriptConfirmation {
            get {
                return ResourceManager.GetString("ttlJavascriptValidationRulesControl_DeleteAllScriptConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete script confirmation.
        /// </summary>
        public static string ttlJavascriptValidationRulesControl_DeleteScriptConfirmation {
            get {
                return ResourceManager.GetString("ttlJavascriptValidationRulesControl_DeleteScriptConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid selection.
        /// </summary>
        public static string ttlManageDocumentVersion_OnlySelectOneVersion {
            get {
                return ResourceManager.GetString("ttlManageDocumentVersion_OnlySelectOneVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete document version.
        /// </summary>
        public static string ttlManageDocumentVersionDeleteDocumentVersionQuestion {
            get {
                return ResourceManager.GetString("ttlManageDocumentVersionDeleteDocumentVersionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group membership error.
        /// </summary>
        public static string ttlManageLibraryAllMembersAssigned {
            get {
                return ResourceManager.GetString("ttlManageLibraryAllMembersAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notification settings error.
        /// </summary>
        public static string ttlManageLibraryAllNotificationAssigned {
            get {
                return ResourceManager.GetString("ttlManageLibraryAllNotificationAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlManageLibraryCannotDeleteCurrentUser {
            get {
                return ResourceManager.GetString("ttlManageLibraryCannotDeleteCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlManageLibraryCannotDeleteLibraryOwner {
            get {
                return ResourceManager.GetString("ttlManageLibraryCannotDeleteLibraryOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Account creation error.
        /// </summary>
        public static string ttlManageLibraryCannotRemoveAdministratorRightForCurrentUser {
            get {
                return ResourceManager.GetString("ttlManageLibraryCannotRemoveAdministratorRightForCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remove group confirmation.
        /// </summary>
        public static string ttlManageLibraryConfirmGroupDeletion {
            get {
                return ResourceManager.GetString("ttlManageLibraryConfirmGroupDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remove permission confirmation.
        /// </summary>
        public static string ttlManageLibraryConfirmPermissionDeletion {
            get {
                return ResourceManager.GetString("ttlManageLibraryConfirmPermissionDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remove user confirmation.
        /// </summary>
        public static string ttlManageLibraryConfirmUserDeletion {
            get {
                return ResourceManager.GetString("ttlManageLibraryConfirmUserDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Permission assignment error.
        /// </summary>
        public static string ttlManageLibraryNoFolderAvailableForPermission {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoFolderAvailableForPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folder creation assistance.
        /// </summary>
        public static string ttlManageLibraryNoFolderCreated {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoFolderCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group creation assistance.
        /// </summary>
        public static string ttlManageLibraryNoGroupCreated {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoGroupCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group assignment error.
        /// </summary>
        public static string ttlManageLibraryNoGroupMembershipAvailable {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoGroupMembershipAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group selection error.
        /// </summary>
        public static string ttlManageLibraryNoGroupSelected {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoGroupSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notification assignment error.
        /// </summary>
        public static string ttlManageLibraryNoMemberAvailableForNotification {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoMemberAvailableForNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Permission assignment error.
        /// </summary>
        public static string ttlManageLibraryNoMemberAvailableForPermission {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoMemberAvailableForPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Membership deletion error.
        /// </summary>
        public static string ttlManageLibraryNoMembershipSelected {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoMembershipSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notification selection error.
        /// </summary>
        public static string ttlManageLibraryNoNotificationSelected {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoNotificationSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Permission deletion error.
        /// </summary>
        public static string ttlManageLibraryNoPermissionSelected {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoPermissionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notification configuration error.
        /// </summary>
        public static string ttlManageLibraryNoSufficientFolderRightsForNotification {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoSufficientFolderRightsForNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Account creation assistance.
        /// </summary>
        public static string ttlManageLibraryNoUserCreated {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoUserCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User selection error.
        /// </summary>
        public static string ttlManageLibraryNoUserSelected {
            get {
                return ResourceManager.GetString("ttlManageLibraryNoUserSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File already exists.
        /// </summary>
        public static string ttlMoveOrCopyWarning_ElementAlreadyExists {
            get {
                return ResourceManager.GetString("ttlMoveOrCopyWarning_ElementAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network connection name already exists.
        /// </summary>
        public static string ttlNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists {
            get {
                return ResourceManager.GetString("ttlNetworkConnectionEditor_ImportConnectorNetworkConnection_ConnectionAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all network connections.
        /// </summary>
        public static string ttlNetworkConnectionEditorDeleteAllNetworkConnection {
            get {
                return ResourceManager.GetString("ttlNetworkConnectionEditorDeleteAllNetworkConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notification settings error.
        /// </summary>
        public static string ttlNotificationAlreadyExists {
            get {
                return ResourceManager.GetString("ttlNotificationAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*.
        /// </summary>
        public static string ttlOpenExcelFileDialog {
            get {
                return ResourceManager.GetString("ttlOpenExcelFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save confirmation.
        /// </summary>
        public static string ttlOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion {
            get {
                return ResourceManager.GetString("ttlOpenSaveLibraryItemControl_DocumentAlreadyExistsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folder selection error.
        /// </summary>
        public static string ttlOpenSaveLibraryItemControl_NoFolderSelectedFolderWarning {
            get {
                return ResourceManager.GetString("ttlOpenSaveLibraryItemControl_NoFolderSelectedFolderWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Folder access type error.
        /// </summary>
        public static string ttlOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning {
            get {
                return ResourceManager.GetString("ttlOpenSaveLibraryItemControl_SaveInReadOnlyFolderWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Text files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*.
        /// </summary>
        public static string ttlOpenTextFileDialog {
            get {
                return ResourceManager.GetString("ttlOpenTextFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Action canceled.
        /// </summary>
        public static string ttlQueryBuilderExecuteQueryError {
            get {
                return ResourceManager.GetString("ttlQueryBuilderExecuteQueryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No database connection selected.
        /// </summary>
        public static string ttlQueryBuilderInstantiateConnectionError {
            get {
                return ResourceManager.GetString("ttlQueryBuilderInstantiateConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Find library.
        /// </summary>
        public static string ttlReferenceSpecificationConfigurationControl_BrowseLocalLibrary {
            get {
                return ResourceManager.GetString("ttlReferenceSpecificationConfigurationControl_BrowseLocalLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete regex criteria.
        /// </summary>
        public static string ttlRegexCriteriaControl_DeleteAllRegexCriteria {
            get {
                return ResourceManager.GetString("ttlRegexCriteriaControl_DeleteAllRegexCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter and validate license key before continuing..
        /// </summary>
        public static string ttlRegistrationActivateEnterKeyManually {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateEnterKeyManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Expired..
        /// </summary>
        public static string ttlRegistrationActivateExpired {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid request.
        /// </summary>
        public static string ttlRegistrationActivateInvalidRequest {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateInvalidRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Server unreachable..
        /// </summary>
        public static string ttlRegistrationActivateServerUnreachable {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateServerUnreachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation succeeded..
        /// </summary>
        public static string ttlRegistrationActivateSucceeded {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unauthorized Connector.
        /// </summary>
        public static string ttlRegistrationActivateUnauthorizedConnector {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateUnauthorizedConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License needs update..
        /// </summary>
        public static string ttlRegistrationActivateUpdateNeeded {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateUpdateNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Upgrade expired..
        /// </summary>
        public static string ttlRegistrationActivateUpgradeExpired {
            get {
                return ResourceManager.GetString("ttlRegistrationActivateUpgradeExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid email address.
        /// </summary>
        public static string ttlRegistrationInvalidEmailAddress {
            get {
                return ResourceManager.GetString("ttlRegistrationInvalidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address host is invalid..
        /// </summary>
        public static string ttlRegistrationInvalidEmailAddressHost {
            get {
                return ResourceManager.GetString("ttlRegistrationInvalidEmailAddressHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free email host not accepted..
        /// </summary>
        public static string ttlRegistrationInvalidEmailAddressHostFree {
            get {
                return ResourceManager.GetString("ttlRegistrationInvalidEmailAddressHostFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot update license file window..
        /// </summary>
        public static string ttlRegistrationUnableToWriteLicenseInfoOnDisk {
            get {
                return ResourceManager.GetString("ttlRegistrationUnableToWriteLicenseInfoOnDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validation failed..
        /// </summary>
        public static string ttlRegistrationValidateKeyOnServerFailed {
            get {
                return ResourceManager.GetString("ttlRegistrationValidateKeyOnServerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validation succeeded..
        /// </summary>
        public static string ttlRegistrationValidateKeySucceeded {
            get {
                return ResourceManager.GetString("ttlRegistrationValidateKeySucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activate error.
        /// </summary>
        public static string ttlRegistrationview_Activate_ClickedError {
            get {
                return ResourceManager.GetString("ttlRegistrationview_Activate_ClickedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validate error.
        /// </summary>
        public static string ttlRegistrationview_ValidateKey_ClickedError {
            get {
                return ResourceManager.GetString("ttlRegistrationview_ValidateKey_ClickedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save file to import.
        /// </summary>
        public static string ttlSaveSplittedResultsFile {
            get {
                return ResourceManager.GetString("ttlSaveSplittedResultsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordDifferentConfirmPasswordError {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordDifferentConfirmPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordError {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordSessionExpired {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordSessionExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordSuccess {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordUnauthorized {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordUnreachableServer {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change password.
        /// </summary>
        public static string ttlServerChangePasswordValueError {
            get {
                return ResourceManager.GetString("ttlServerChangePasswordValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version Control is not available.
        /// </summary>
        public static string ttlServerCommit_DisableVersioning {
            get {
                return ResourceManager.GetString("ttlServerCommit_DisableVersioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save document on server.
        /// </summary>
        public static string ttlServerCommit_MultipleEntries {
            get {
                return ResourceManager.GetString("ttlServerCommit_MultipleEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save document on server.
        /// </summary>
        public static string ttlServerCommit_SingleEntry {
            get {
                return ResourceManager.GetString("ttlServerCommit_SingleEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login.
        /// </summary>
        public static string ttlServerLogin {
            get {
                return ResourceManager.GetString("ttlServerLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password invalid.
        /// </summary>
        public static string ttlServerLogin_InvalidPasswordFormat {
            get {
                return ResourceManager.GetString("ttlServerLogin_InvalidPasswordFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password don&apos;t match.
        /// </summary>
        public static string ttlServerLogin_PasswordAndConfirmPasswordDifferent {
            get {
                return ResourceManager.GetString("ttlServerLogin_PasswordAndConfirmPasswordDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error.
        /// </summary>
        public static string ttlServerLogin_ResetPasswordError {
            get {
                return ResourceManager.GetString("ttlServerLogin_ResetPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email sent.
        /// </summary>
        public static string ttlServerLogin_ResetPasswordSucceeded {
            get {
                return ResourceManager.GetString("ttlServerLogin_ResetPasswordSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginCantAccessAccount {
            get {
                return ResourceManager.GetString("ttlServerLoginCantAccessAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginCreateError {
            get {
                return ResourceManager.GetString("ttlServerLoginCreateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginCreateNewLibrary {
            get {
                return ResourceManager.GetString("ttlServerLoginCreateNewLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginCreateUnauthorized {
            get {
                return ResourceManager.GetString("ttlServerLoginCreateUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginCreateUnreachableServer {
            get {
                return ResourceManager.GetString("ttlServerLoginCreateUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginError {
            get {
                return ResourceManager.GetString("ttlServerLoginError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginLibraryCreationNotAllowed {
            get {
                return ResourceManager.GetString("ttlServerLoginLibraryCreationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginNoLibraryAvailable {
            get {
                return ResourceManager.GetString("ttlServerLoginNoLibraryAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Account creation.
        /// </summary>
        public static string ttlServerLoginRegister {
            get {
                return ResourceManager.GetString("ttlServerLoginRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a library.
        /// </summary>
        public static string ttlServerLoginSelectLibrary {
            get {
                return ResourceManager.GetString("ttlServerLoginSelectLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUnauthorized {
            get {
                return ResourceManager.GetString("ttlServerLoginUnauthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUnauthorizedUserAlreadyExists {
            get {
                return ResourceManager.GetString("ttlServerLoginUnauthorizedUserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUnreachableServer {
            get {
                return ResourceManager.GetString("ttlServerLoginUnreachableServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUpdateRequired {
            get {
                return ResourceManager.GetString("ttlServerLoginUpdateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUserCreationDisabled {
            get {
                return ResourceManager.GetString("ttlServerLoginUserCreationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administration.
        /// </summary>
        public static string ttlServerLoginUserCreationNotAllowed {
            get {
                return ResourceManager.GetString("ttlServerLoginUserCreationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save confirmation.
        /// </summary>
        public static string ttlSplittedResultsFile_DocumentAlreadyExistsQuestion {
            get {
                return ResourceManager.GetString("ttlSplittedResultsFile_DocumentAlreadyExistsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File already in use.
        /// </summary>
        public static string ttlSplittedResultsFileSelectedFileInAvoidList {
            get {
                return ResourceManager.GetString("ttlSplittedResultsFileSelectedFileInAvoidList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid selection.
        /// </summary>
        public static string ttlSplittedResultsFileSelectedFileLockedOrReadOnly {
            get {
                return ResourceManager.GetString("ttlSplittedResultsFileSelectedFileLockedOrReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to connect database.
        /// </summary>
        public static string ttlSQLQueryControl_UnableToConnectDatabase {
            get {
                return ResourceManager.GetString("ttlSQLQueryControl_UnableToConnectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duplicated table ID.
        /// </summary>
        public static string ttlTableDetailControl_AlreadyExistingTableIdError {
            get {
                return ResourceManager.GetString("ttlTableDetailControl_AlreadyExistingTableIdError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Missing table source.
        /// </summary>
        public static string ttlTableEditorReloadExternalSourceMissing {
            get {
                return ResourceManager.GetString("ttlTableEditorReloadExternalSourceMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Newer external table source.
        /// </summary>
        public static string ttlTableEditorReloadExternalSourceTables {
            get {
                return ResourceManager.GetString("ttlTableEditorReloadExternalSourceTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save tables error.
        /// </summary>
        public static string ttlTableEditorview_Ok_ClickedSaveTablesError {
            get {
                return ResourceManager.GetString("ttlTableEditorview_Ok_ClickedSaveTablesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all entries.
        /// </summary>
        public static string ttlTableEntryControlDeleteAllEntries {
            get {
                return ResourceManager.GetString("ttlTableEntryControlDeleteAllEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid file.
        /// </summary>
        public static string ttlTableImportExcelControlFileNotExcelOrEmpty {
            get {
                return ResourceManager.GetString("ttlTableImportExcelControlFileNotExcelOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No file selected.
        /// </summary>
        public static string ttlTableImportExcelControlNoFileSelected {
            get {
                return ResourceManager.GetString("ttlTableImportExcelControlNoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid value.
        /// </summary>
        public static string ttlTableImportExcelControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("ttlTableImportExcelControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid file path.
        /// </summary>
        public static string ttlTableImportExcelControlview_PathSource_ChangedError {
            get {
                return ResourceManager.GetString("ttlTableImportExcelControlview_PathSource_ChangedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid SQL query.
        /// </summary>
        public static string ttlTableImportSQLControlInvalidNumberOfColumn {
            get {
                return ResourceManager.GetString("ttlTableImportSQLControlInvalidNumberOfColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No database connection selected.
        /// </summary>
        public static string ttlTableImportSQLControlNoDatabaseConnectionSelected {
            get {
                return ResourceManager.GetString("ttlTableImportSQLControlNoDatabaseConnectionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No SQL query selected.
        /// </summary>
        public static string ttlTableImportSQLControlNoSQLQuery {
            get {
                return ResourceManager.GetString("ttlTableImportSQLControlNoSQLQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid value.
        /// </summary>
        public static string ttlTableImportSQLControlValueNotInPossibleValues {
            get {
                return ResourceManager.GetString("ttlTableImportSQLControlValueNotInPossibleValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Test connection error.
        /// </summary>
        public static string ttlTestDatabaseConnectionFailed {
            get {
                return ResourceManager.GetString("ttlTestDatabaseConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Test connection.
        /// </summary>
        public static string ttlTestDatabaseConnectionSucceeded {
            get {
                return ResourceManager.GetString("ttlTestDatabaseConnectionSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close without saving.
        /// </summary>
        public static string ttlVariableFilterPatternEditorControl_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("ttlVariableFilterPatternEditorControl_CloseWithoutSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete all Variable Filter Pattern entry.
        /// </summary>
        public static string ttlVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry {
            get {
                return ResourceManager.GetString("ttlVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit Variable Filter Pattern.
        /// </summary>
        public static string ttlVariableFilterPatternEditorControl_DialogTitle {
            get {
                return ResourceManager.GetString("ttlVariableFilterPatternEditorControl_DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Empty variable filter pattern.
        /// </summary>
        public static string ttlVariableFilterPatternEditorControl_IncludeNothingWarning {
            get {
                return ResourceManager.GetString("ttlVariableFilterPatternEditorControl_IncludeNothingWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée de l'adresse des informations sur les connecteurs.
        /// </summary>
        public static string urlConnectorsInfo {
            get {
                return ResourceManager.GetString("urlConnectorsInfo", resourceCulture);
            }
        }
    }
}

namespace Almevan.Shared.UI.Resources {
    /// <summary>
    ///   Branded images of the suite (toolbar, grid, diagram and document icons), read from its resources.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ResourceBranding {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceBranding() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.Shared.UI.Resources.ResourceBranding", typeof(ResourceBranding).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AlmevanLogo {
            get {
                object obj = ResourceManager.GetObject("AlmevanLogo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AlmevanServerConnected {
            get {
                object obj = ResourceManager.GetObject("AlmevanServerConnected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AlmevanServerConnected_Hovered {
            get {
                object obj = ResourceManager.GetObject("AlmevanServerConnected_Hovered", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AlmevanServerDisconnected {
            get {
                object obj = ResourceManager.GetObject("AlmevanServerDisconnected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AlmevanServerDisconnected_Hovered {
            get {
                object obj = ResourceManager.GetObject("AlmevanServerDisconnected_Hovered", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ArrowDown {
            get {
                object obj = ResourceManager.GetObject("ArrowDown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Button_Hover_BottomRight {
            get {
                object obj = ResourceManager.GetObject("Button_Hover_BottomRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonExpandCollapse_Collapsed {
            get {
                object obj = ResourceManager.GetObject("ButtonExpandCollapse_Collapsed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonExpandCollapse_Expanded {
            get {
                object obj = ResourceManager.GetObject("ButtonExpandCollapse_Expanded", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonExpandCollapse_Horizontal {
            get {
                object obj = ResourceManager.GetObject("ButtonExpandCollapse_Horizontal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonExpandCollapse_Horizontal_Down {
            get {
                object obj = ResourceManager.GetObject("ButtonExpandCollapse_Horizontal_Down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonExpandCollapse_Horizontal_Up {
            get {
                object obj = ResourceManager.GetObject("ButtonExpandCollapse_Horizontal_Up", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Dataflow {
            get {
                object obj = ResourceManager.GetObject("Dataflow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataflowCursor {
            get {
                object obj = ResourceManager.GetObject("DataflowCursor", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Actions {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Actions", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Actions_Hovered {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Actions_Hovered", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Add {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Delete {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Delete_Hovered {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Delete_Hovered", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Edit {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Edit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_Import {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_Import", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_MoveDown {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_MoveDown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridCell_MoveUp {
            get {
                object obj = ResourceManager.GetObject("DataGridCell_MoveUp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DataGridRow_Edit {
            get {
                object obj = ResourceManager.GetObject("DataGridRow_Edit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_CommonSystem {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_CommonSystem", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_DeviceParent {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_DeviceParent", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_DeviceParent_Highlight {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_DeviceParent_Highlight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_HL7System {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_HL7System", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_Hospital {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_Hospital", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_InterfaceEngine {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_InterfaceEngine", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_Server {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_Server", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_UnknownDevice {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_UnknownDevice", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DiagramItem_UnknownDevice_Highlight {
            get {
                object obj = ResourceManager.GetObject("DiagramItem_UnknownDevice_Highlight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_Bottom {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_Bottom", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_BottomLeft {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_BottomLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_BottomRight {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_BottomRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_Left {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_Right {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_Top {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_Top", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_TopLeft {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_TopLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DialogHeaderless_TopRight {
            get {
                object obj = ResourceManager.GetObject("DialogHeaderless_TopRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfile_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfile_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfile_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfile_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfile_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfile_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfile_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfile_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfileXml_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfileXml_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfileXml_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfileXml_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfileXml_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfileXml_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ConformanceProfileXml_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ConformanceProfileXml_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettings_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettings_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettings_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettings_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettings_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettings_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettings_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettings_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettingsXml_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettingsXml_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettingsXml_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettingsXml_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettingsXml_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettingsXml_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DeIdentificationSettingsXml_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DeIdentificationSettingsXml_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Diagram_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Diagram_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Diagram_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Diagram_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Diagram_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Diagram_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Diagram_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Diagram_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DocumentLibrary_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DocumentLibrary_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_DocumentLibrary_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_DocumentLibrary_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Folder_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Folder_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Folder_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Folder_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysis_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysis_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysis_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysis_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysis_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysis_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysis_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysis_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysisFilters_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysisFilters_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysisFilters_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysisFilters_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysisFilters_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysisFilters_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_GapAnalysisFilters_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_GapAnalysisFilters_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Generic_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Generic_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Generic_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Generic_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Generic_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Generic_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Generic_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Generic_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_HL7Messages_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_HL7Messages_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_HL7Messages_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_HL7Messages_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_HL7Messages_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_HL7Messages_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_HL7Messages_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_HL7Messages_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Image_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Image_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Image_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Image_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Image_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Image_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Image_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Image_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_MessageGeneratorSettings_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_MessageGeneratorSettings_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_MessageGeneratorSettings_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_MessageGeneratorSettings_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_MessageGeneratorSettings_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_MessageGeneratorSettings_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_MessageGeneratorSettings_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_MessageGeneratorSettings_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_PDF_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_PDF_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_PDF_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_PDF_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_PDF_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_PDF_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_PDF_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_PDF_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ScenarioSuite_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ScenarioSuite_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ScenarioSuite_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ScenarioSuite_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ScenarioSuite_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ScenarioSuite_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_ScenarioSuite_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_ScenarioSuite_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettings_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettings_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettings_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettings_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettings_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettings_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettings_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettings_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettingsXml_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettingsXml_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettingsXml_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettingsXml_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettingsXml_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettingsXml_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_SearchAndFilterSettingsXml_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_SearchAndFilterSettingsXml_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Spreadsheet_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Spreadsheet_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Spreadsheet_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Spreadsheet_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Spreadsheet_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Spreadsheet_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Spreadsheet_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Spreadsheet_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_WordProcessing_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_WordProcessing_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_WordProcessing_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_WordProcessing_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_WordProcessing_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_WordProcessing_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_WordProcessing_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_WordProcessing_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Xml_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Xml_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Xml_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Xml_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Xml_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Xml_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Xml_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Xml_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Zip_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Zip_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Zip_16_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Zip_16_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Zip_32 {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Zip_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap DocumentPackageType_Zip_32_Shortcut {
            get {
                object obj = ResourceManager.GetObject("DocumentPackageType_Zip_32_Shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap EnhancedEncryption {
            get {
                object obj = ResourceManager.GetObject("EnhancedEncryption", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ErrorIndicator_Red {
            get {
                object obj = ResourceManager.GetObject("ErrorIndicator_Red", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap FilterEmpty {
            get {
                object obj = ResourceManager.GetObject("FilterEmpty", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap FilterFull {
            get {
                object obj = ResourceManager.GetObject("FilterFull", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap GroupIndicator {
            get {
                object obj = ResourceManager.GetObject("GroupIndicator", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap HL7Type_Component {
            get {
                object obj = ResourceManager.GetObject("HL7Type_Component", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap HL7Type_Field {
            get {
                object obj = ResourceManager.GetObject("HL7Type_Field", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap HL7Type_Segment {
            get {
                object obj = ResourceManager.GetObject("HL7Type_Segment", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap HL7Type_SubComponent {
            get {
                object obj = ResourceManager.GetObject("HL7Type_SubComponent", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Info_ToolTip {
            get {
                object obj = ResourceManager.GetObject("Info_ToolTip", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Locked {
            get {
                object obj = ResourceManager.GetObject("Locked", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap NotSaved {
            get {
                object obj = ResourceManager.GetObject("NotSaved", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ProgressTrackerStep_Failed {
            get {
                object obj = ResourceManager.GetObject("ProgressTrackerStep_Failed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ProgressTrackerStep_InProgress {
            get {
                object obj = ResourceManager.GetObject("ProgressTrackerStep_InProgress", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ProgressTrackerStep_Skipped {
            get {
                object obj = ResourceManager.GetObject("ProgressTrackerStep_Skipped", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ProgressTrackerStep_Succeeded {
            get {
                object obj = ResourceManager.GetObject("ProgressTrackerStep_Succeeded", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ReadOnly {
            get {
                object obj = ResourceManager.GetObject("ReadOnly", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Refresh_Optional {
            get {
                object obj = ResourceManager.GetObject("Refresh_Optional", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap RoundedCorner_TopRight_Blue {
            get {
                object obj = ResourceManager.GetObject("RoundedCorner_TopRight_Blue", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap SearchDataTables_Default {
            get {
                object obj = ResourceManager.GetObject("SearchDataTables_Default", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_BottomLeft {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_BottomLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_BottomMiddle {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_BottomMiddle", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_BottomRight {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_BottomRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_TopLeft {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_TopLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_TopMiddle {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_TopMiddle", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolboxBackground_TopRight {
            get {
                object obj = ResourceManager.GetObject("ToolboxBackground_TopRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ToolStripMenuItem_CheckMark {
            get {
                object obj = ResourceManager.GetObject("ToolStripMenuItem_CheckMark", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

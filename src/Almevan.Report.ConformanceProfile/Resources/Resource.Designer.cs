namespace Almevan.Report.ConformanceProfile.Resources {
    /// <summary>Strongly typed resource for resource lookup, formatting,
    /// and culture handling.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        /// <summary>Constructor for resource lookup.</summary>
        internal Resource() {
        }
        /// <summary>Returns the cached ResourceManager instance used by this class.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new System.Resources.ResourceManager("Almevan.Report.ConformanceProfile.Resources.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        /// <summary>Gets or sets the culture that the resource handles.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_Description {
            get { return ResourceManager.GetString("lblExcelReport_DataType_Description", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementDataType {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementDataType", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementIgnore {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementIgnore", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementLength {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementLength", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementName {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementName", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementSequence {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementSequence", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementTableId {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementTableId", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_ElementUsage {
            get { return ResourceManager.GetString("lblExcelReport_DataType_ElementUsage", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_DataType_Name {
            get { return ResourceManager.GetString("lblExcelReport_DataType_Name", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_GeneratedDate {
            get { return ResourceManager.GetString("lblExcelReport_GeneratedDate", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_PageField {
            get { return ResourceManager.GetString("lblExcelReport_PageField", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_PageProfile {
            get { return ResourceManager.GetString("lblExcelReport_PageProfile", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_PageSegment {
            get { return ResourceManager.GetString("lblExcelReport_PageSegment", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_PageTable {
            get { return ResourceManager.GetString("lblExcelReport_PageTable", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_PageTriggerEvent {
            get { return ResourceManager.GetString("lblExcelReport_PageTriggerEvent", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_ReportTitle {
            get { return ResourceManager.GetString("lblExcelReport_ReportTitle", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_Description {
            get { return ResourceManager.GetString("lblExcelReport_Segment_Description", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementDataType {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementDataType", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementIgnore {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementIgnore", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementLength {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementLength", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementMax {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementMax", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementName {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementName", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementSequence {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementSequence", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementTableId {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementTableId", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_ElementUsage {
            get { return ResourceManager.GetString("lblExcelReport_Segment_ElementUsage", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_Name {
            get { return ResourceManager.GetString("lblExcelReport_Segment_Name", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Segment_SegmentId {
            get { return ResourceManager.GetString("lblExcelReport_Segment_SegmentId", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_SpecificationDefinitionDescription {
            get { return ResourceManager.GetString("lblExcelReport_SpecificationDefinitionDescription", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_SpecificationDefinitionName {
            get { return ResourceManager.GetString("lblExcelReport_SpecificationDefinitionName", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Table_Comment {
            get { return ResourceManager.GetString("lblExcelReport_Table_Comment", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Table_Description {
            get { return ResourceManager.GetString("lblExcelReport_Table_Description", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Table_Name {
            get { return ResourceManager.GetString("lblExcelReport_Table_Name", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Table_Type {
            get { return ResourceManager.GetString("lblExcelReport_Table_Type", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_Table_Value {
            get { return ResourceManager.GetString("lblExcelReport_Table_Value", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_TriggerEvent_Description {
            get { return ResourceManager.GetString("lblExcelReport_TriggerEvent_Description", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_TriggerEvent_Name {
            get { return ResourceManager.GetString("lblExcelReport_TriggerEvent_Name", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_TriggerEvent_SegmentOrSegmentGroup {
            get { return ResourceManager.GetString("lblExcelReport_TriggerEvent_SegmentOrSegmentGroup", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblExcelReport_TriggerEvent_TriggerEvent {
            get { return ResourceManager.GetString("lblExcelReport_TriggerEvent_TriggerEvent", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblMessageDefinitionResponse {
            get { return ResourceManager.GetString("lblMessageDefinitionResponse", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblMessageDefinitionTriggerEvent {
            get { return ResourceManager.GetString("lblMessageDefinitionTriggerEvent", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string lblSegmentDefinitionSegmentId {
            get { return ResourceManager.GetString("lblSegmentDefinitionSegmentId", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlExtraContentTitle {
            get { return ResourceManager.GetString("ttlExtraContentTitle", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlFieldDefinitionExtraContent {
            get { return ResourceManager.GetString("ttlFieldDefinitionExtraContent", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlFieldDefinitionTitle {
            get { return ResourceManager.GetString("ttlFieldDefinitionTitle", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlMessageDefinitionTitle {
            get { return ResourceManager.GetString("ttlMessageDefinitionTitle", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlSegmentDefinitionExtraContent {
            get { return ResourceManager.GetString("ttlSegmentDefinitionExtraContent", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlSegmentDefinitionTitle {
            get { return ResourceManager.GetString("ttlSegmentDefinitionTitle", resourceCulture); }
        }
        /// <summary>Property lookup.</summary>
        internal static string ttlTableExtraContent {
            get { return ResourceManager.GetString("ttlTableExtraContent", resourceCulture); }
        }
    }
}

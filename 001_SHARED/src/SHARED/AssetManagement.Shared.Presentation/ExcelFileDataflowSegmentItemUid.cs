namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of an end (1: source, 2: destination) of the dataflow segment read from a row of an Excel interface list.
    /// </summary>
    public class ExcelFileDataflowSegmentItemUid
    {
        #region Constructors

        public ExcelFileDataflowSegmentItemUid(string fileName, string dataflowName, string itemId)
        {
            FileName = fileName;
            DataflowName = dataflowName;
            ItemId = itemId;
        }

        #endregion

        #region Properties

        public string FileName { get; private set; }

        public string DataflowName { get; private set; }

        public string ItemId { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}=={2}", FileName, DataflowName, ItemId);
        }

        #endregion
    }
}

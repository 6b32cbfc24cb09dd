namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of an end (1: source, 2: destination) of the dataflow segment read from a row of an Excel interface list.
    /// </summary>
    public class ExcelFileDataflowSegmentItemUid
    {
        #region Fields

        private readonly string _fileName;
        private readonly string _dataflowName;
        private readonly string _itemId;

        #endregion

        #region Constructors

        public ExcelFileDataflowSegmentItemUid(string fileName, string dataflowName, string itemId)
        {
            _fileName = fileName;
            _dataflowName = dataflowName;
            _itemId = itemId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}=={2}", _fileName, _dataflowName, _itemId);
        }

        #endregion
    }
}

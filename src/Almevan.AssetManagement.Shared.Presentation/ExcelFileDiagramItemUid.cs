namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of a system read from a row of an Excel interface list: the file and the system name.
    /// </summary>
    public class ExcelFileDiagramItemUid
    {
        #region Fields

        private readonly string _fileName;
        private readonly string _itemName;

        #endregion

        #region Constructors

        public ExcelFileDiagramItemUid(string fileName, string itemName)
        {
            _fileName = fileName;
            _itemName = itemName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}", _fileName, _itemName);
        }

        #endregion
    }
}

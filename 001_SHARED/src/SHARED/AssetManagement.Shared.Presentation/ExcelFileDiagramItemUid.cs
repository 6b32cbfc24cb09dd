namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of a system read from a row of an Excel interface list: the file and the system name.
    /// </summary>
    public class ExcelFileDiagramItemUid
    {
        #region Constructors

        public ExcelFileDiagramItemUid(string fileName, string itemName)
        {
            FileName = fileName;
            ItemName = itemName;
        }

        #endregion

        #region Properties

        public string FileName { get; private set; }

        public string ItemName { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}", FileName, ItemName);
        }

        #endregion
    }
}

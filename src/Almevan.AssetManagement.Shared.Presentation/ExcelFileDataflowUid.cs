namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of a dataflow read from a row of an Excel interface list: the file and the dataflow name.
    /// </summary>
    public class ExcelFileDataflowUid
    {
        #region Fields

        private readonly string _fileName;
        private readonly string _dataflowName;

        #endregion

        #region Constructors

        public ExcelFileDataflowUid(string fileName, string dataflowName)
        {
            _fileName = fileName;
            _dataflowName = dataflowName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}", _fileName, _dataflowName);
        }

        #endregion
    }
}

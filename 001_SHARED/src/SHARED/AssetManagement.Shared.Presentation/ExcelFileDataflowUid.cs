namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Unique id of a dataflow read from a row of an Excel interface list: the file and the dataflow name.
    /// </summary>
    public class ExcelFileDataflowUid
    {
        #region Constructors

        public ExcelFileDataflowUid(string fileName, string dataflowName)
        {
            FileName = fileName;
            DataflowName = dataflowName;
        }

        #endregion

        #region Properties

        public string FileName { get; private set; }

        public string DataflowName { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the UID.
        /// </summary>
        public string GetUid()
        {
            return string.Format("{0}=={1}", FileName, DataflowName);
        }

        #endregion
    }
}

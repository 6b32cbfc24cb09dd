namespace Almevan.Shared
{
    /// <summary>
    /// ODBC data source (DSN) of the system or the user, as listed by <see cref="Util.SystemUtil.GetAllODBCDataSources"/>.
    /// </summary>
    public class ODBCDataSource
    {
        #region Constructors / Initializations

        public ODBCDataSource()
        {
        }

        public ODBCDataSource(string name, string driver)
            : this()
        {
            Name = name;
            Driver = driver;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the data source.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name of the ODBC driver of the data source.
        /// </summary>
        public string Driver { get; set; }

        #endregion
    }
}

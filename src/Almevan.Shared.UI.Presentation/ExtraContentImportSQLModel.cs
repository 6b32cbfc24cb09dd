namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the import of extra content from an SQL query: the database connection, the query and the number of columns it must select.
    /// </summary>
    public class ExtraContentImportSQLModel
    {
        #region Properties

        public string DatabaseConnectionName { get; set; }

        public string SQLQuery { get; set; }

        public int ColumnCount { get; set; }

        #endregion
    }
}

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the import of table entries from an SQL query: the database connection, the query and the number of columns it must select.
    /// </summary>
    public class TableImportSQLModel
    {
        #region Properties

        public string DatabaseConnectionName { get; set; }

        public string SQLQuery { get; set; }

        public int ColumnCount { get; set; }

        #endregion
    }
}

/*
 * Plain description of a database connection: its identity, database kind, connection string and
 * server.
 */
namespace Almevan.Connectors
{
    public class BaseDatabaseConnection
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public BaseDatabaseType DatabaseType { get; set; }

        public string ConnectionString { get; set; }

        public string DataSourceOrServer { get; set; }
    }
}

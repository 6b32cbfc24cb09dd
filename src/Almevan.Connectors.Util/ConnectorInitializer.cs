/*
 * Attaches the logging and database-query handlers to ConnectorUtil and DatabaseUtil, then loads
 * connectors through the shared ConnectorContext instance.
 */
namespace Almevan.Connectors.Util
{
    public class ConnectorInitializer
    {
        public static void InitializeConnectors()
        {
            // Removing each handler before adding it lets InitializeConnectors run again without
            // subscribing any handler twice.
            ConnectorUtil.Log -= ConnectorLogEventHandler.Log;
            ConnectorUtil.Log += ConnectorLogEventHandler.Log;
            DatabaseUtil.ExecuteSelectQuery_Required -= DatabaseQuerier.ExecuteQuery;
            DatabaseUtil.ExecuteSelectQuery_Required += DatabaseQuerier.ExecuteQuery;
            DatabaseUtil.CloseDbConnections_Required -= DatabaseQuerier.CloseDbConnections;
            DatabaseUtil.CloseDbConnections_Required += DatabaseQuerier.CloseDbConnections;
            ConnectorContext.Instance.LoadConnectors();
        }
    }
}

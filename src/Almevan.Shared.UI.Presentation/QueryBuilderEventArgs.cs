/*
 * Event data carrying an SQL query string, passed to the constructor or set later; null with the
 * parameterless constructor.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class QueryBuilderEventArgs : EventArgs
    {
        public QueryBuilderEventArgs()
        {
            
        }

        public QueryBuilderEventArgs(string sqlQuery)
        {
            SQLQuery = sqlQuery;
        }

        public string SQLQuery { get; set; }
    }
}

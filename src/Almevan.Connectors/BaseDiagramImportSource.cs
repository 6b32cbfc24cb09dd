/*
 * Records where diagram content was imported from, either a connector connection or an open/save
 * entry. SourceType tags which one it is, and each source is identified by a fresh GUID string Id.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDiagramImportSource
    {
        private List<BaseOpenSaveEntry> _openEntries;

        public BaseDiagramImportSource()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Chains to the default constructor for a new Id, then marks the source as a connector
        /// import.
        /// </summary>
        public BaseDiagramImportSource(BaseDataAccessConnection dataAccessConnection) : this()
        {
            this.SourceType = BaseDiagramImportSourceType.Connector;
            this.DataAccessConnection = dataAccessConnection;
        }

        public string Id { get; set; }

        public BaseDiagramImportSourceType SourceType { get; set; }

        public BaseDataAccessConnection DataAccessConnection { get; set; }

        public BaseOpenSaveEntry OpenEntry { get; set; }
    }
}

/*
 * Keeps diagram import sources in a dictionary keyed by their Id, creating the dictionary on first
 * access.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Almevan.Shared
{
    public class DiagramImportSourceManager
    {
        #region Serializable Properties

        private Dictionary<string, DiagramImportSource> _importSources;

        public Dictionary<string, DiagramImportSource> ImportSources
        {
            get
            {
                if (_importSources == null)
                    _importSources = new Dictionary<string, DiagramImportSource>();
                return _importSources;
            }

            set
            {
                _importSources = value;
            }
        }

        public bool ContainsImportSource
        {
            get
            {
                return (_importSources != null && ImportSources.Count > 0);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sources that are null or have a null or empty Id are ignored. Adding a second source
        /// with an existing Id replaces the first rather than throwing, because the indexer is used
        /// instead of Add.
        /// </summary>
        public void AddImportSource(DiagramImportSource importSource)
        {
            if (importSource != null && !string.IsNullOrEmpty(importSource.Id))
            {
                this.ImportSources[importSource.Id] = importSource;
            }
        }


        #endregion
    }
}

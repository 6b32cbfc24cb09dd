/*
 * Keeps import sources in a dictionary keyed by their Id, and creates the dictionary on first
 * read.
 */
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDiagramImportSourceManager
    {
        private Dictionary<string, BaseDiagramImportSource> _importSources;

        public Dictionary<string, BaseDiagramImportSource> ImportSources
        {
            get
            {
                if (_importSources == null)
                {
                    _importSources = new Dictionary<string, BaseDiagramImportSource>();
                }
                return _importSources;
            }
            set
            {
                _importSources = value;
            }
        }

        /// <summary>
        /// Reads the field, so the check never allocates the dictionary.
        /// </summary>
        public bool ContainsImportSource
        {
            get
            {
                return ((_importSources != null) && (this.ImportSources.Count > 0));
            }
        }

        /// <summary>
        /// Ignores null sources and empty Ids. A source whose Id is already present replaces the
        /// old one, so adding the same source again does not duplicate it.
        /// </summary>
        public void AddImportSource(BaseDiagramImportSource importSource)
        {
            if (importSource != null && !string.IsNullOrEmpty(importSource.Id))
            {
                this.ImportSources[importSource.Id] = importSource;
            }
        }
    }
}

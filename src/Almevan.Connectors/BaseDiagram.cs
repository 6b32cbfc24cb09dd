/*
 * Top-level diagram model, made of a root item tree, dataflows keyed by their Id, the import
 * sources the diagram was built from and the icons its items use. Every collection and manager is
 * created on first read. AddDataflow is the keyed way to add a dataflow.
 */
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDiagram
    {
        private Dictionary<string, BaseDataflow> _dataflows;
        private BaseDiagramImportSourceManager _importSourceManager;
        private BaseDiagramItemIconManager _iconManager;

        public BaseDiagramItem RootItem { get; set; }

        public Dictionary<string, BaseDataflow> Dataflows
        {
            get
            {
                if (_dataflows == null)
                {
                    _dataflows = new Dictionary<string, BaseDataflow>();
                }
                return _dataflows;
            }
            set
            {
                _dataflows = value;
            }
        }

        /// <summary>
        /// Checks the field, so an unused diagram reports false without allocating the dictionary.
        /// </summary>
        public bool ContainsDataflow
        {
            get
            {
                return ((_dataflows != null) && (this.Dataflows.Count > 0));
            }
        }

        public BaseDiagramImportSourceManager ImportSourceManager
        {
            get
            {
                if (_importSourceManager == null)
                {
                    _importSourceManager = new BaseDiagramImportSourceManager();
                }
                return _importSourceManager;
            }
            set
            {
                _importSourceManager = value;
            }
        }

        /// <summary>
        /// Has no setter, so icons are added through the returned manager, which is created once on
        /// first read.
        /// </summary>
        public BaseDiagramItemIconManager IconManager
        {
            get
            {
                if (_iconManager == null)
                {
                    _iconManager = new BaseDiagramItemIconManager();
                }
                return _iconManager;
            }
        }

        /// <summary>
        /// Ignores null dataflows and empty Ids; a dataflow whose Id is already present replaces
        /// the earlier entry.
        /// </summary>
        public void AddDataflow(BaseDataflow dataflow)
        {
            if (dataflow != null && !string.IsNullOrEmpty(dataflow.Id))
            {
                this.Dataflows[dataflow.Id] = dataflow;
            }
        }
    }
}

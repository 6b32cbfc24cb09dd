/*
 * One link of a dataflow between two segment items, carrying a segment kind, an import context and
 * attached documents. The import context and the document list are both created on first read.
 */
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDataflowSegment
    {
        private BaseDiagramImportContext _importContext;
        private List<BaseOpenSaveEntry> _documents;

        /// <summary>
        /// New segments default to the HL7v2_0 kind, and the two-item constructor keeps that
        /// default.
        /// </summary>
        public BaseDataflowSegment()
        {
            this.Type = BaseDataflowSegmentType.HL7v2_0;
        }

        public BaseDataflowSegment(BaseDataflowSegmentItem item1, BaseDataflowSegmentItem item2) : this()
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }

        public string Uid { get; set; }

        public string DisplayName { get; set; }

        public BaseDataflowSegmentType Type { get; set; }

        public BaseDataflowSegmentItem Item1 { get; set; }

        public BaseDataflowSegmentItem Item2 { get; set; }

        public BaseDiagramImportContext ImportContext
        {
            get
            {
                if (_importContext == null)
                {
                    _importContext = new BaseDiagramImportContext();
                }
                return _importContext;
            }
            set
            {
                _importContext = value;
            }
        }

        /// <summary>
        /// Becomes true as soon as ImportContext has been read once, because the getter creates an
        /// empty context; check this flag before reading the property if an empty context must not
        /// appear.
        /// </summary>
        public bool ContainsImportContext
        {
            get
            {
                return (_importContext != null);
            }
        }

        public List<BaseOpenSaveEntry> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new List<BaseOpenSaveEntry>();
                }
                return _documents;
            }
            set
            {
                _documents = value;
            }
        }

        /// <summary>
        /// Checks the field, so it stays false, without allocating, until a document is added.
        /// </summary>
        public bool ContainsDocument
        {
            get
            {
                return ((_documents != null) && (this.Documents.Count > 0));
            }
        }
    }
}

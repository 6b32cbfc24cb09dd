/*
 * Describes a named dataflow made of a list of segments, each of which links two items. Every new
 * instance gets a fresh GUID string as its Id, and BaseDiagram stores dataflows under that key.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDataflow
    {
        private List<BaseDataflowSegment> _segments;

        /// <summary>
        /// Every construction, including through the named constructor, draws a new GUID, so Id
        /// must be overwritten to restore a saved dataflow.
        /// </summary>
        public BaseDataflow()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        public BaseDataflow(string name, string displayName) : this()
        {
            this.Name = name;
            this.DisplayName = displayName;
        }

        public string Id { get; set; }

        public string Uid { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public List<BaseDataflowSegment> Segments
        {
            get
            {
                if (_segments == null)
                {
                    _segments = new List<BaseDataflowSegment>();
                }
                return _segments;
            }
            set
            {
                _segments = value;
            }
        }

        /// <summary>
        /// Checks the field, so an untouched dataflow reports false without allocating the list.
        /// </summary>
        public bool ContainsSegment
        {
            get
            {
                return ((_segments != null) && (this.Segments.Count > 0));
            }
        }
    }
}

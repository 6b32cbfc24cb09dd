/*
 * Keeps an ordered list of path levels, appended by AddLevel, and renders them as a descendant
 * XPath string.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class XPathDataTypeHierarchy
    {
        private List<string> _hierarchy;

        public XPathDataTypeHierarchy()
        {
            
        }

        public XPathDataTypeHierarchy(XPathDataTypeHierarchy copy)
        {
            if (copy != null && copy.ContainsHierarchy)
            {
                // Copies the level list, so the two hierarchies can grow independently.
                this.Hierarchy = new List<string>(copy.Hierarchy);
            }
        }

        public List<string> Hierarchy
        {
            get
            {
                if (_hierarchy == null)
                {
                    _hierarchy = new List<string>();
                }
                return _hierarchy;
            }
            set { _hierarchy = value; }
        }

        public bool ContainsHierarchy => _hierarchy != null && Hierarchy.Count > 0;

        public void AddLevel(string level)
        {
            this.Hierarchy.Add(level);
        }

        public override string ToString()
        {
            // Levels a, b and c give "//a/b/c". With no levels the result is an empty string, not
            // "//".
            return this.ContainsHierarchy ? string.Format("//{0}", string.Join("/", this.Hierarchy.ToArray())) : string.Empty;
        }
    }
}

/*
 * Maps element names to XPathDataTypeHierarchy paths that grow together. AddElement registers a
 * name with an empty path, and AddLevel appends the same level to every registered path. For
 * example, AddElement("x"), then AddLevel("a") and AddLevel("b"), leaves "x" with a path whose
 * ToString is "//a/b".
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class ProcessedHierarchy
    {

        private Dictionary<string, XPathDataTypeHierarchy> _elements;

        public ProcessedHierarchy()
        {
        }

        /// <summary>
        /// Each hierarchy is copied through its copy constructor, so later AddLevel calls on either
        /// instance leave the other unchanged.
        /// </summary>
        public ProcessedHierarchy(ProcessedHierarchy copy)
        {
            if (copy != null && copy.ContainsElement)
            {
                foreach (var entry in copy.Elements)
                {
                    Elements.Add(entry.Key, new XPathDataTypeHierarchy(entry.Value));
                }
            }
        }


        public Dictionary<string, XPathDataTypeHierarchy> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new Dictionary<string, XPathDataTypeHierarchy>();
                }

                return _elements;
            }
            set { _elements = value; }
        }

        public bool ContainsElement => _elements != null && Elements.Count > 0;

        public bool ContainsDataType(string dataType)
        {
            return this.ContainsElement && this.Elements.ContainsKey(dataType);
        }

        public XPathDataTypeHierarchy GetDataType(string dataType)
        {
            // Returns null for an unknown data type instead of throwing.
            return !this.ContainsDataType(dataType) ? null : this.Elements[dataType];
        }

        public void AddElement(string element)
        {
            // Dictionary.Add throws if the name is already registered.
            this.Elements.Add(element, new XPathDataTypeHierarchy());
        }

        public void AddLevel(string level)
        {
            if (this.ContainsElement)
            {
                foreach (var entry in this.Elements)
                {
                    entry.Value.AddLevel(level);
                }
            }
        }
    }
}

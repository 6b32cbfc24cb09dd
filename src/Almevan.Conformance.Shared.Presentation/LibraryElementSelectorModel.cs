/*
 * Holds a title, a message, a SelectElement flag set to true on construction, and a list of
 * name/value pairs that is created on first access.
 */
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
    public class LibraryElementSelectorModel
    {
        #region Private Fields

        private List<KeyValuePair<string, object>> _elements;

        #endregion

        #region Public Properties

        public string Title { get; set; }

        public string Message { get; set; }

        public bool SelectElement { get; set; }

        public List<KeyValuePair<string, object>> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new List<KeyValuePair<string, object>>();
                }
                return _elements;
            }
        }

        /// <summary>
        /// Checks the backing field directly, so asking does not create the list; it stays false
        /// until at least one pair has been added.
        /// </summary>
        public bool ContainsElement
        {
            get { return _elements != null && _elements.Count > 0; }
        }

        #endregion

        #region Constructors

        public LibraryElementSelectorModel()
        {
            SelectElement = true;
        }

        #endregion
    }
}

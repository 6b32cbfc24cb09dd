/*
 * Describes one node in a tree of message-definition elements, with flags for optional, repeatable
 * and group nodes, a Parent link and a child list. Parent and SubElements are independent
 * properties: adding a child to the list does not set its Parent, so code that builds the tree
 * must set both.
 */
namespace Almevan.Connectors.Ensemble
{
    using System.Collections.Generic;

    public class ImportMessageDefinitionElement
    {
        #region Fields

        private List<ImportMessageDefinitionElement> _subElements;

        #endregion

        #region Properties

        #region IsOptional

        public bool IsOptional
        {
            get;
            set;
        }

        #endregion

        #region IsRepeatable

        public bool IsRepeatable
        {
            get;
            set;
        }

        #endregion

        #region IsGroup

        public bool IsGroup
        {
            get;
            set;
        }

        #endregion

        #region Name

        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Parent

        public ImportMessageDefinitionElement Parent
        {
            get;
            set;
        }

        #endregion

        #region SubElements

        public List<ImportMessageDefinitionElement> SubElements
        {
            get
            {
                // The list is created on first read, so the getter never returns null, even after
                // null has been assigned through the setter.
                if (_subElements == null)
                {
                    _subElements = new List<ImportMessageDefinitionElement>();
                }

                return _subElements;
            }
            set
            {
                _subElements = value;
            }
        }

        #endregion

        #region ContainsSubElement

        public bool ContainsSubElement
        {
            get
            {
                // Checks the backing field first, so asking does not allocate an empty list.
                return _subElements != null && SubElements.Count > 0;
            }
        }

        #endregion

        #endregion
    }
}

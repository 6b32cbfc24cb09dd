/*
 * Holds one candidate content set as two lists, Elements and SequencesAndChoices, each created
 * lazily the first time its property is read. The copy constructor gives the new instance its own
 * lists holding the same items, so adding to or removing from one instance's lists leaves the
 * other's unchanged.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class ItemDefinitionPossibility
    {
        private List<Element> _elements;
        private List<ElementChild> _sequencesAndChoices;

        public ItemDefinitionPossibility()
        {
            
        }

        public ItemDefinitionPossibility(ItemDefinitionPossibility copy)
        {
            if (copy != null)
            {
                // An empty or never-created list on the source is not copied, and the new instance
                // builds an empty one only when its property is read.
                if (copy.ContainsElement)
                {
                    this.Elements = new List<Element>(copy.Elements);
                }

                if (copy.ContainsSequenceAndChoice)
                {
                    this.SequencesAndChoices = new List<ElementChild>(copy.SequencesAndChoices);
                }
            }
        }

        public List<Element> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new List<Element>();
                }

                return _elements;
            }
            set { _elements = value; }
        }

        public bool ContainsElement => _elements != null && Elements.Count > 0;

        public List<ElementChild> SequencesAndChoices
        {
            get
            {
                if (_sequencesAndChoices == null)
                {
                    _sequencesAndChoices = new List<ElementChild>();
                }

                return _sequencesAndChoices;
            }
            set { _sequencesAndChoices = value; }
        }

        public bool ContainsSequenceAndChoice => _sequencesAndChoices != null && SequencesAndChoices.Count > 0;
    }
}

/*
 * Stores one de-identified HL7 location together with the raw and replaced elements found there.
 * Two lazily created lists, OriginalElements and Elements, are kept index-aligned by the add and
 * insert methods. AddElement also appends to the inherited OriginalValues and ProcessedValues, so
 * those four lists share one index. The location properties read through the inherited
 * DeIdentificationField when it is a DeIdentificationField. GetSimilarIdentifier finds an earlier
 * identifier with the same location, and FindElementWithSameProcessedValue finds an earlier
 * element with the same processed value.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.HL7
{
    public class DeIdentificationFieldIdentifier : DeIdentificationFieldIdentifierBase
    {
        private List<object> _originalElements;
        private List<object> _elements;

        /// <summary>
        /// Null when the inherited DeIdentificationField is null or is not a DeIdentificationField;
        /// Segment then reports an empty string and Field, Component and SubComponent report -1.
        /// </summary>
        private DeIdentificationField ConcreteField
        {
            get { return DeIdentificationField as DeIdentificationField; }
        }

        #region Constructors

        public DeIdentificationFieldIdentifier()
            : base()
        {
        }

        public DeIdentificationFieldIdentifier(DeIdentificationField field)
            : this()
        {
            DeIdentificationField = field;
        }

        #endregion Constructors

        #region Properties

        public List<object> OriginalElements
        {
            get
            {
                // Created on first read, even after null was assigned through the setter, so this
                // getter never returns null; Elements behaves the same way.
                if (_originalElements == null)
                {
                    _originalElements = new List<object>();
                }
                return _originalElements;
            }
            set
            {
                _originalElements = value;
            }
        }

        public List<object> Elements
        {
            get
            {
                if (_elements == null)
                {
                    _elements = new List<object>();
                }
                return _elements;
            }
            set
            {
                _elements = value;
            }
        }

        public string Segment
        {
            get
            {
                if (ConcreteField == null)
                {
                    return string.Empty;
                }

                return ConcreteField.Segment;
            }
        }

        public int Field
        {
            get
            {
                if (ConcreteField == null)
                {
                    return -1;
                }

                return ConcreteField.Field;
            }
        }

        public int Component
        {
            get
            {
                if (ConcreteField == null)
                {
                    return -1;
                }

                return ConcreteField.Component;
            }
        }

        public int SubComponent
        {
            get
            {
                if (ConcreteField == null)
                {
                    return -1;
                }

                return ConcreteField.SubComponent;
            }
        }

        #endregion Properties

        public static DeIdentificationFieldIdentifier GetSimilarIdentifier(DeIdentificationField deIdentificationField, List<DeIdentificationFieldIdentifier> list)
        {
            if (deIdentificationField != null && list != null)
            {
                // A match needs equal segment text, field, component, sub-component and generator
                // Id; when both generators are null the Ids compare as null == null and still
                // match. Only the first match is returned, or null when there is none.
                return list.Where(i => i.Segment == deIdentificationField.Segment && i.Field == deIdentificationField.Field && i.Component == deIdentificationField.Component && i.SubComponent == deIdentificationField.SubComponent && i.DeIdentificationField.Generator?.Id == deIdentificationField.Generator?.Id).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Appends to both element lists so they stay index-aligned; OriginalValues and
        /// ProcessedValues are left untouched.
        /// </summary>
        public override void AddNullElement()
        {
            OriginalElements.Add(null);
            Elements.Add(null);
        }


        public override void InsertNullElement(int index)
        {
            OriginalElements.Insert(index, null);
            Elements.Insert(index, null);
        }

        /// <summary>
        /// Replaces the items at an existing index instead of shifting later items. An index
        /// outside either list is ignored without error, so the slot must already exist, for
        /// example through AddNullElement or InsertNullElement.
        /// </summary>
        public override void InsertElement(int index, object originalElement, object element)
        {
            if (index >= 0 && OriginalElements.Count > index && Elements.Count > index)
            {
                OriginalElements[index] = originalElement;
                Elements[index] = element;
            }
        }

        public void AddElement(object originalElement, object element, string originalValue, string processedValue)
        {
            OriginalElements.Add(originalElement);
            Elements.Add(element);
            OriginalValues.Add(originalValue);
            ProcessedValues.Add(processedValue);
        }

        /// <summary>
        /// Scans backwards from currentIndex - 1, so the nearest earlier equal processed value
        /// wins. Example: ProcessedValues A, B, A with currentIndex 2 checks index 1 (B), then
        /// index 0 (A), and returns Elements[0]. A currentIndex of 0 or one not below
        /// ProcessedValues.Count gives null, and so does a match whose index lies past the end of
        /// Elements.
        /// </summary>
        public object FindElementWithSameProcessedValue(int currentIndex, string processedValue)
        {
            if (Elements != null && currentIndex > 0 && currentIndex < ProcessedValues.Count)
            {
                for (int j = currentIndex - 1; j >= 0; j--)
                {
                    if (ProcessedValues[j] == processedValue)
                    {
                        if (Elements.Count <= j)
                        {
                            return null;
                        }
                        return Elements[j];
                    }
                }
            }
            return null;
        }
    }
}

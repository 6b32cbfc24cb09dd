using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// A list of DeIdentificationFieldIdentifierElements that represent DeIdentification field elements.
    /// </summary>
    public class DeIdentificationFieldIdentifier : DeIdentificationFieldIdentifierBase
    {

        private List<DeIdentificationFieldIdentifierElement> _originalElements;
        private List<DeIdentificationFieldIdentifierElement> _elements;

        /// <summary>
        /// The Concrete version of DeIdentificationField.
        /// </summary>
        private DeIdentificationField ConcreteField => this.DeIdentificationField as DeIdentificationField;

        /// <summary>
        /// A list of DeIdentificationFieldIdentifierElements that represent the message elements (1..n) of a 
        /// DeIdentified field in the original message.
        /// </summary>
        public List<DeIdentificationFieldIdentifierElement> OriginalElements
        {
            get
            {
                if (this._originalElements == null)
                {
                    this._originalElements = new List<DeIdentificationFieldIdentifierElement>();
                }

                return this._originalElements;
            }
            set => this._originalElements = value;
        }

        /// <summary>
        /// A list of DeIdentificationFieldIdentifierElements that represent the message elements (1..n) of a
        /// DeIdentified field in the deidentified message.
        /// </summary>
        public List<DeIdentificationFieldIdentifierElement> Elements
        {
            get
            {
                if (this._elements == null)
                {
                    this._elements = new List<DeIdentificationFieldIdentifierElement>();
                }

                return this._elements;
            }
            set => this._elements = value;
        }

        /// <summary>
        /// The XPath of the corresponding Message Element.
        /// </summary>
        public string XPath => this.ConcreteField == null ? string.Empty : this.ConcreteField.XPath;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeIdentificationFieldIdentifier()
        {
        }

        /// <summary>
        /// Constructor that initializes <seealso cref="DeIdentificationField"/> properties
        /// </summary>
        /// <param name="field"></param>
        public DeIdentificationFieldIdentifier(DeIdentificationField field) : this()
        {
            this.DeIdentificationField = field;
        }

        /// <summary>
        /// Retrieves a similar <seealso cref="DeIdentificationFieldIdentifier"/> that shares the same <paramref name="entry"/>.XPath in the list (if applicable).
        /// </summary>
        /// <param name="entry">the entry containing the data to be compared to. The XPath is only compared.</param>
        /// <param name="list">The list of <seealso cref="DeIdentificationFieldIdentifier"/>.</param>
        /// <returns>An instance of <seealso cref="DeIdentificationFieldIdentifier"/>.</returns>
        public static DeIdentificationFieldIdentifier GetSimilarIdentifier(DeIdentificationField entry, List<DeIdentificationFieldIdentifier> list)
        {
            if (entry == null || list == null) return null;

            return list.FirstOrDefault(p => p.XPath == entry.XPath);
        }

        public override void AddNullElement()
        {
            this.OriginalElements.Add(null);
            this.Elements.Add(null);
        }

        public override void InsertNullElement(int index)
        {
            this.OriginalElements.Insert(index, null);
            this.Elements.Insert(index, null);
        }

        public override void InsertElement(int index, object originalElement, object element)
        {
            var deIdentificationOriginalElement = originalElement as DeIdentificationFieldIdentifierElement;
            var deIdentificationElement = element as DeIdentificationFieldIdentifierElement;

            if (deIdentificationOriginalElement != null && deIdentificationElement != null && index >= 0 && this.OriginalElements.Count > index && this.Elements.Count > index)
            {
                this.OriginalElements[index] = deIdentificationOriginalElement;
                this.Elements[index] = deIdentificationElement;
            }
        }

        public void AddElement(DeIdentificationFieldIdentifierElement originalElement, DeIdentificationFieldIdentifierElement element, string originalValue, string processedValue)
        {
            this.OriginalElements.Add(originalElement);
            this.Elements.Add(element);
            this.OriginalValues.Add(originalValue);
            this.ProcessedValues.Add(processedValue);
        }

        /// <summary>
        /// Finds the processed value with the same processed value
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="processedValue"></param>
        /// <returns>A <seealso cref="DeIdentificationFieldIdentifierElement"/> found. Otherwise, null.</returns>
        public DeIdentificationFieldIdentifierElement FindElementWithSameProcessedValue(int currentIndex, string processedValue)
        {
            if (this.Elements != null && currentIndex > 0 && currentIndex < this.ProcessedValues.Count)
            {
                for (int i = currentIndex - 1; i >= 0; i--)
                {
                    if (this.ProcessedValues[i] == processedValue)
                    {
                        return this.Elements.Count <= i ? null : this.Elements[i];
                    }
                }
            }

            return null;
        }
    }
}

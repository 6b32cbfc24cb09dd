using System.Collections.Generic;

namespace Almevan.Shared.Entity.DeIdentification
{
    /// <summary>
    /// The values a de-identification field took in a message: for each occurrence (field index),
    /// the original value and the processed (de-identified) value. Subclasses keep the message elements too.
    /// </summary>
    public class DeIdentificationFieldIdentifierBase
    {
        private List<int> _fieldIndexes = null;
        private List<string> _originalValues = null;
        private List<string> _processedValues = null;

        /// <summary>
        /// The de-identification field (rule) identified.
        /// </summary>
        public DeIdentificationFieldBase DeIdentificationField { get; set; }

        /// <summary>
        /// Name of the de-identification field.
        /// </summary>
        public string Name => DeIdentificationField?.Name;

        /// <summary>
        /// Index of the field occurrence of each value.
        /// </summary>
        public List<int> FieldIndexes
        {
            get
            {
                if (_fieldIndexes == null)
                {
                    _fieldIndexes = new List<int>();
                }
                return _fieldIndexes;
            }
            set => _fieldIndexes = value;
        }

        public List<string> OriginalValues
        {
            get
            {
                if (_originalValues == null)
                {
                    _originalValues = new List<string>();
                }
                return _originalValues;
            }
            set => _originalValues = value;
        }

        public List<string> ProcessedValues
        {
            get
            {
                if (_processedValues == null)
                {
                    _processedValues = new List<string>();
                }
                return _processedValues;
            }
            set => _processedValues = value;
        }

        /// <summary>
        /// Adds an empty message element at the end (the base identifier keeps no elements).
        /// </summary>
        public virtual void AddNullElement()
        {
        }

        /// <summary>
        /// Inserts an empty message element (the base identifier keeps no elements).
        /// </summary>
        public virtual void InsertNullElement(int index)
        {
        }

        /// <summary>
        /// Sets the original and processed message elements of an occurrence (the base identifier keeps no elements).
        /// </summary>
        public virtual void InsertElement(int index, object originalElement, object element)
        {
        }
    }
}

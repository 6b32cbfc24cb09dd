using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Represents an exception thrown when validating a Segment's field.
    /// </summary>
    public class SegmentFieldValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentFieldValidationException"/> class. 
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="filter">The <see cref="DataFilter"/> list causing the exception.</param>
        public SegmentFieldValidationException(string message, List<DataFilter> filter) : base(message)
        {
            Filter = filter;
        }

        /// <summary>
        /// The <see cref="DataFilter"/> list causing the exception.
        /// </summary>
        public List<DataFilter> Filter { get; set; }
    }
}

/*
 * Event data that hands an HL7ContentEditorModel to handlers when content editor data changes.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7ContentEditorDataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public HL7ContentEditorDataChangedEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HL7ContentEditorDataChangedEventArgs(HL7ContentEditorModel content)
        {
            Content = content;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, until a caller assigns it.
        /// </summary>
        public HL7ContentEditorModel Content { get; set; }
    }
}

/*
 * Event data carrying a CustomControlValueGrid, supplied through the constructor or the public
 * setter; the parameterless constructor leaves it null.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class ExtraContentImportEventArgs : EventArgs
    {
        #region Constructors

        public ExtraContentImportEventArgs()
        {
        }

        public ExtraContentImportEventArgs(CustomControlValueGrid valueGrid)
        {
            ValueGrid = valueGrid;
        }

        #endregion

        #region Properties

        public CustomControlValueGrid ValueGrid { get; set; }

        #endregion
    }
}

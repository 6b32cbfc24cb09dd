/*
 * Event data wrapping a CustomDetailModel; the parameterless constructor leaves it null, and the
 * public setter lets it be assigned later.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomDetailEventArgs : EventArgs
    {
        public CustomDetailEventArgs()
        {
        }

        public CustomDetailEventArgs(CustomDetailModel customDetail)
        {
            CustomDetail = customDetail;
        }

        public CustomDetailModel CustomDetail { get; set; }
    }
}

/*
 * Event data that wraps one DocumentationDetailModel supplied through the single constructor.
 * Because the property setter is public, a receiver can swap in a different model after
 * construction.
 */
using Almevan.Test.BusinessObject;
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class DocumentationDetailDataChangedEventArgs : EventArgs
    {
        public DocumentationDetailDataChangedEventArgs(DocumentationDetailModel documentationDetail)
        {
            DocumentationDetail = documentationDetail;
        }

        public DocumentationDetailModel DocumentationDetail { get; set; }
    }
}

/*
 * Event data that wraps a ValidationDefinitionDetailModel. The constructor parameter is named
 * validationDetail but fills ValidationDefinitionDetail, which stays publicly settable afterward.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class ValidationDetailDataChangedEventArgs : EventArgs
    {
        public ValidationDetailDataChangedEventArgs(ValidationDefinitionDetailModel validationDetail)
        {
            ValidationDefinitionDetail = validationDetail;
        }

        public ValidationDefinitionDetailModel ValidationDefinitionDetail { get; set; }
    }
}

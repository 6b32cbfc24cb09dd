/*
 * Event data that carries a GeneratorsDetailModel fixed at construction. Its private setter lets
 * receivers read the model but not replace it, unlike most of the other detail arguments here.
 */
using Almevan.Test.BusinessObject;
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class GeneratorsDetailDataChangedEventArgs : EventArgs
    {
        public GeneratorsDetailDataChangedEventArgs(GeneratorsDetailModel generatorsDetail)
        {
            GeneratorsDetail = generatorsDetail;
        }

        public GeneratorsDetailModel GeneratorsDetail { get; private set; }
    }
}

/*
 * Event data that pairs a generators detail model with one chosen GeneratorModel. There is only an
 * empty constructor, so both properties stay null until set independently.
 */
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class GeneratorsDetailClosedEventArgs : EventArgs
    {
        public GeneratorsDetailModel GeneratorsDetail { get; set; }
        public GeneratorModel SelectedGenerator { get; set; }
        public GeneratorsDetailClosedEventArgs()
        {
        }
    }
}

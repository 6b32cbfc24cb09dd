/*
 * Event data carrying the list of distribution field models that changed; the list is set once in
 * the constructor and kept as given, without copying.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DataDistributionFieldsChangedEventArgs : EventArgs
    {
        public DataDistributionFieldsChangedEventArgs(IList<DataDistributionFieldModel> fields)
        {
            Fields = fields;
        }

        public IList<DataDistributionFieldModel> Fields { get; private set; }
    }
}

/*
 * Typed view of an XSLT step's Data that exposes Source, Result and XsltTemplate as strings. Each
 * property reads and writes one entry of the same Data instance, either the one given to the
 * constructor or one created on first access.
 */
namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Data specific to XSLT step type.
    /// </summary>
    public class StepXslt
    {
        private Data _data;

        public StepXslt()
        {

        }

        public StepXslt(Data data)
        {
            _data = data;
        }

        private Data Data
        {
            get
            {
                if (_data == null)
                {
                    _data = new Data();
                }
                return _data;
            }
            set { _data = value; }
        }

        /// <summary>
        /// Source property.
        /// </summary>
        public string Source
        {
            // Gives null when the entry is missing or is not a string, because as does not throw;
            // Result and XsltTemplate behave the same way.
            get { return Data.GetProperty(EntryPropertyType.Source) as string; }
            set { Data.SetProperty(EntryPropertyType.Source, value); }
        }

        /// <summary>
        /// Result property.
        /// </summary>
        public string Result
        {
            get { return Data.GetProperty(EntryPropertyType.Result) as string; }
            set { Data.SetProperty(EntryPropertyType.Result, value); }
        }

        /// <summary>
        /// XsltTemplate property.
        /// </summary>
        public string XsltTemplate
        {
            get { return Data.GetProperty(EntryPropertyType.XsltTemplate) as string; }
            set { Data.SetProperty(EntryPropertyType.XsltTemplate, value); }
        }
    }
}

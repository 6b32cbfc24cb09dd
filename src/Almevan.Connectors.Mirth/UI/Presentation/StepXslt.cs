/*
 * Presents the Source, Result and XsltTemplate entries of a Data object as string properties for
 * an XSLT step. Each property reads and writes the shared Data directly, and that Data is created
 * on first use when no instance was passed in.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class StepXslt
    {
        private Data _data;

        public StepXslt()
        { }
        
        public StepXslt(Data data) { _data = data; }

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

        public string Source
        {
            // Reads through an as cast, so a stored value of another type comes back as null.
            get { return Data.GetProperty(EntryPropertyType.Source) as string; }
            set { Data.SetProperty(EntryPropertyType.Source, value); }
        }

        public string Result
        {
            get { return Data.GetProperty(EntryPropertyType.Result) as string; }
            set { Data.SetProperty(EntryPropertyType.Result, value); }
        }

        public string XsltTemplate
        {
            get { return Data.GetProperty(EntryPropertyType.XsltTemplate) as string; }
            set { Data.SetProperty(EntryPropertyType.XsltTemplate, value); }
        }
    }
}

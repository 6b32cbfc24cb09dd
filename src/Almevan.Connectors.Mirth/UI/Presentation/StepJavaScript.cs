/*
 * Wraps a Data object and reads and writes its Script entry as a string, creating a new Data on
 * first use if the parameterless constructor was used.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class StepJavaScript
    {
        private Data _data;

        public StepJavaScript()
        { }

        public StepJavaScript(Data data) { _data = data; }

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

        public string Script
        {
            // A stored value that is not a string reads as null.
            get { return Data.GetProperty(EntryPropertyType.Script) as string; }
            set { Data.SetProperty(EntryPropertyType.Script, value); }
        }
    }
}

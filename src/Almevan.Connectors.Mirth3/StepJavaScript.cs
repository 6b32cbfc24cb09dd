/*
 * Typed view of a Data object for a JavaScript step that exposes its Script entry as a string.
 * Reads and writes go to one Data instance, either the one passed in or an empty one created on
 * first access.
 */
namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Data specific to JavaScript step type.
    /// </summary>
    public class StepJavaScript
    {
        private Data _data;

        public StepJavaScript()
        {
   
        }

        public StepJavaScript(Data data)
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
        /// Script property.
        /// </summary>
        public string Script
        {
            // Gives null when the entry is missing or is not a string, because as does not throw.
            get { return Data.GetProperty(EntryPropertyType.Script) as string; }
            set { Data.SetProperty(EntryPropertyType.Script, value); }
        }
    }
}

/*
 * Typed view of a Data object for an external-script step that exposes its Variable entry as a
 * string. Reads and writes go to one Data instance, either the one passed in or an empty one
 * created on first access.
 */
namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Data specific to the ExternalScript step type.
    /// </summary>
    public class StepExternalScript
    {
        private Data _data;

        public StepExternalScript()
        {

        }

        public StepExternalScript(Data data)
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
        /// Variable property.
        /// </summary>
        public string Variable
        {
            // Gives null when the entry is missing or is not a string, because as does not throw.
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }
    }
}

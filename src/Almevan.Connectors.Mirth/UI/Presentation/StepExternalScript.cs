/*
 * Exposes the Variable entry of a Data object as a string property, creating an empty Data when
 * none was given to the constructor.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class StepExternalScript
    {
        private Data _data;

        public StepExternalScript()
        { }

        public StepExternalScript(Data data) { _data = data; }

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

        public string Variable
        {
            // Gives null when the stored value is not a string, because it is read with an as
            // cast.
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }
    }
}

/*
 * Wraps a single note string; the copy constructor copies Value, or leaves it null when the source
 * is null.
 */
namespace Almevan.Connectors.HL7
{
    public class BaseImpNote
    {

        public BaseImpNote()
        {
            
        }


        public BaseImpNote(string value)
        {
            Value = value;
        }

        public BaseImpNote(BaseImpNote copy){
            if (copy != null)
            {
                Value = copy.Value;
            }
        }

        public string Value { get; set; }
    }
}

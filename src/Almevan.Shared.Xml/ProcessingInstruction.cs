/*
 * Holds a processing instruction's Name and Value strings. The copy constructor takes both from
 * another instance, and a null source leaves both null.
 */
namespace Almevan.Shared.Xml
{
    public class ProcessingInstruction
    {
        public ProcessingInstruction()
        {
        }

        public ProcessingInstruction(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public ProcessingInstruction(ProcessingInstruction copy)
        {
            if (copy != null)
            {
                this.Name = copy.Name;
                this.Value = copy.Value;
            }
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}

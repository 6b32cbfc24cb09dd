/*
 * Holds one source definition by name; the parameterless constructor leaves Name null.
 */
namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    public class SourceDefinition
    {
        public SourceDefinition()
        {
        }
        public SourceDefinition(string name)
        {
            Name = name;
        }
        public string Name { get; set; }
    }
}

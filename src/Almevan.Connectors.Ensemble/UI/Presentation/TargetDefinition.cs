/*
 * Holds one target definition by name; the parameterless constructor leaves Name null.
 */
namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    public class TargetDefinition
    {
        public TargetDefinition()
        {
        }
        public TargetDefinition(string name)
        {
            Name = name;
        }
        public string Name { get; set; }
    }
}

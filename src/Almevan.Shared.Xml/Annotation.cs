/*
 * Mutable data holder grouping documentation text, diff text and a SchematronPattern; both strings
 * start as null.
 */
namespace Almevan.Shared.Xml
{
    public class Annotation
    {
        public string Documentation { get; set; }

        public string Diff { get; set; }

        public SchematronPattern SchematronPattern { get; set; }
    }
}

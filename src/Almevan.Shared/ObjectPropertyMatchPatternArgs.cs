/*
 * Carries an object, the name of one of its properties and the regular-expression matches found
 * for it; the two-argument constructor leaves Matches null.
 */
using System.Text.RegularExpressions;
namespace Almevan.Shared
{
    public class ObjectPropertyMatchPatternArgs
    {
        public ObjectPropertyMatchPatternArgs(object theObject, string propertyName)
            : this(theObject, propertyName, null)
        {
        }
        public ObjectPropertyMatchPatternArgs(object theObject, string propertyName, MatchCollection matches)
        {
            TheObject = theObject;
            PropertyName = propertyName;
            Matches = matches;
        }

        public object TheObject { get; set; }
        public string PropertyName { get; set; }
        public MatchCollection Matches { get; set; }
    }
}

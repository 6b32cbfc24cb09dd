/*
 * Pairs an Attribute with the object it came from and, optionally, a parent attribute. The
 * Element, Item and AttributeGroup getters cast Source with `as`, so each returns null unless
 * Source is of that type; with the one-argument constructor all three are null.
 */
namespace Almevan.Shared.Xml
{
    public class AttributeSource
    {
        public AttributeSource(Attribute attribute)
        {
            Attribute = attribute;
        }

        public AttributeSource(Attribute attribute, object source, Attribute parentAttribute)
            : this(attribute)
        {
            Source = source;
            ParentAttribute = parentAttribute;
        }

        public Attribute Attribute { get; private set; }

        public object Source { get; private set; }

        public Attribute ParentAttribute { get; private set; }

        public Element Element
        {
            get { return Source as Element; }
        }

        public Item Item
        {
            get { return Source as Item; }
        }

        public AttributeGroup AttributeGroup
        {
            get { return Source as AttributeGroup; }
        }
    }
}

// Stands in for Telerik WinControls (no registry serves it): the children of an element.
using System.Collections.ObjectModel;

namespace Telerik.WinControls
{
    /// <summary>
    /// The child elements of an element; adding sets the child's parent.
    /// </summary>
    public class RadElementCollection : Collection<RadElement>
    {
        private readonly RadElement _owner;

        public RadElementCollection(RadElement owner)
        {
            _owner = owner;
        }

        public RadElement[] ToArray()
        {
            RadElement[] result = new RadElement[Count];
            CopyTo(result, 0);
            return result;
        }

        protected override void InsertItem(int index, RadElement item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
            _owner.NotifyTreeOwner();
        }

        protected override void SetItem(int index, RadElement item)
        {
            this[index].Parent = null;
            item.Parent = _owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            _owner.NotifyTreeOwner();
        }

        protected override void ClearItems()
        {
            foreach (RadElement item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
        }
    }
}

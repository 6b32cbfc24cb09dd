using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The attributes of the selected item or element, edited in the detail control.
    /// </summary>
    public class AttributeEntriesModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeEntriesModel"/> class.
        /// </summary>
        public AttributeEntriesModel(List<Attribute> attributes)
        {
            Entries = new BindingList<Attribute>(attributes ?? new List<Attribute>());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The attributes, one row each.
        /// </summary>
        public BindingList<Attribute> Entries { get; private set; }

        #endregion
    }
}

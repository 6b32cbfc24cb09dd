using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The message files searched and filtered by the XML message filter control.
    /// </summary>
    public class MessageFilterModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFilterModel"/> class.
        /// </summary>
        public MessageFilterModel(List<OpenSaveEntry> files)
        {
            Files = new BindingList<OpenSaveEntry>(files ?? new List<OpenSaveEntry>());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The files whose messages are filtered.
        /// </summary>
        public BindingList<OpenSaveEntry> Files { get; private set; }

        #endregion
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

        /// <summary>
        /// The files ticked off in the list, whose messages are left out.
        /// </summary>
        public HashSet<OpenSaveEntry> UncheckedFiles { get; } = new HashSet<OpenSaveEntry>();

        /// <summary>
        /// The files ticked in the list.
        /// </summary>
        public List<OpenSaveEntry> CheckedFiles
        {
            get { return Files.Where(file => !UncheckedFiles.Contains(file)).ToList(); }
        }

        #endregion
    }
}

using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the regex criteria control: the regular expressions of one criteria type.
    /// </summary>
    public class RegexCriteriaModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexCriteriaModel"/> class with no entry.
        /// </summary>
        public RegexCriteriaModel()
        {
            Entries = new CxBindingList<RegexCriterionEntryModel>();
        }

        #endregion

        #region Properties

        public CxBindingList<RegexCriterionEntryModel> Entries { get; private set; }

        #endregion
    }
}

using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The field validation rules being edited, and the profile whose tables the criteria can name.
    /// Raises <see cref="PropertyChanged"/> ("Entries") when a rule is added, removed or changed.
    /// </summary>
    public class HL7FieldValidationRuleModel : INotifyPropertyChanged
    {
        #region Variables

        private CxBindingList<HL7FieldValidationRuleEntryModel> _entries;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The rules, in their order.
        /// </summary>
        public CxBindingList<HL7FieldValidationRuleEntryModel> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new CxBindingList<HL7FieldValidationRuleEntryModel>();
                    _entries.ListChanged += Entries_ListChanged;
                }
                return _entries;
            }
        }

        /// <summary>
        /// The profile of the field (its tables are offered as criteria).
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Gets whether a rule uses the settings of the advanced mode.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            get { return Entries.Any(entry => entry.ContainsAdvancedSettings); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the settings of the advanced mode from all the rules.
        /// </summary>
        public void ResetAdvancedSettings()
        {
            foreach (var entry in Entries)
            {
                entry.ResetAdvancedSettings();
            }
        }

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Entries"));
        }

        #endregion
    }
}

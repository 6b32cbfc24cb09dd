using System;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// The filter of the elements compared by the message gap analysis: the entries, and whether they are
    /// excluded from or the only ones included in the comparison.
    /// </summary>
    public class HL7MessageComparisonFilterModel : INotifyPropertyChanged
    {
        private HL7MessageComparisonFilterType _hl7MessageComparisonFilterType;

        public HL7MessageComparisonFilterModel()
        {
            Entries = new BindingList<HL7MessageComparisonFilterEntryModel>();
        }

        public HL7MessageComparisonFilterModel(HL7MessageComparisonFilter filter)
            : this()
        {
            if (filter != null)
            {
                HL7MessageComparisonFilterType = filter.Type;
                foreach (var entry in filter.Fields)
                {
                    Entries.Add(new HL7MessageComparisonFilterEntryModel(entry));
                }
            }
        }

        public BindingList<HL7MessageComparisonFilterEntryModel> Entries { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets whether the entries are excluded or the only ones included; a change tells both choices.
        /// </summary>
        public HL7MessageComparisonFilterType HL7MessageComparisonFilterType
        {
            get { return _hl7MessageComparisonFilterType; }
            set
            {
                if (value != _hl7MessageComparisonFilterType)
                {
                    _hl7MessageComparisonFilterType = value;
                    OnPropertyChanged("HL7MessageComparisonFilterTypeIncludeSelected");
                    OnPropertyChanged("HL7MessageComparisonFilterTypeExcludeSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether only the entries are compared.
        /// </summary>
        public bool HL7MessageComparisonFilterTypeIncludeSelected
        {
            get { return HL7MessageComparisonFilterType == HL7MessageComparisonFilterType.Include; }
            set { HL7MessageComparisonFilterType = value ? HL7MessageComparisonFilterType.Include : HL7MessageComparisonFilterType.Exclude; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entries are left out of the comparison.
        /// </summary>
        public bool HL7MessageComparisonFilterTypeExcludeSelected
        {
            get { return HL7MessageComparisonFilterType == HL7MessageComparisonFilterType.Exclude; }
            set { HL7MessageComparisonFilterType = value ? HL7MessageComparisonFilterType.Exclude : HL7MessageComparisonFilterType.Include; }
        }

        public bool ContainsEntry
        {
            get { return Entries.Count > 0; }
        }

        /// <summary>
        /// Gets a value indicating whether an entry uses the settings of the advanced mode.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            get { return Entries.Any(entry => entry.ContainsAdvancedSettings); }
        }

        /// <summary>
        /// Removes the settings of the advanced mode from all the entries.
        /// </summary>
        public void ResetAdvancedSettings()
        {
            foreach (var entry in Entries)
            {
                entry.ResetAdvancedSettings();
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gets the filter this model stands for.
        /// </summary>
        public HL7MessageComparisonFilter GetObjectFromModel()
        {
            var filter = new HL7MessageComparisonFilter { Type = HL7MessageComparisonFilterType };
            filter.Fields = Entries.Select(entry => entry.GetObjectFromModel()).ToList();
            return filter;
        }
    }
}

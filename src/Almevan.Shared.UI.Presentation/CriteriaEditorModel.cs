/*
 * Holds the criteria text and the type of criteria being inserted, and raises PropertyChanged,
 * with the names kept in its constants, only when a value really differs from the stored one. The
 * read-only flag is fixed at construction and guards the text only; the type setter never checks
 * it.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the criteria editor: the criteria text and the type of criteria being inserted.
    /// </summary>
    public class CriteriaEditorModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_CRITERIA = "Criteria";
        public const string PROPERTY_CRITERIA_TYPE = "CriteriaType";

        #endregion

        #region Variables

        private string _criteria;
        private CriteriaType _criteriaType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CriteriaEditorModel"/> class.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> the criteria cannot be changed.</param>
        public CriteriaEditorModel(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; private set; }

        public string Criteria
        {
            get { return _criteria; }
            set
            {
                // A read-only editor ignores a new text without any event, and an equal text is a
                // no-op too; strings compare by value, so assigning the same text again raises
                // nothing.
                if (!IsReadOnly && value != _criteria)
                {
                    _criteria = value;
                    OnPropertyChanged(PROPERTY_CRITERIA);
                }
            }
        }

        public CriteriaType CriteriaType
        {
            get { return _criteriaType; }
            set
            {
                if (value != _criteriaType)
                {
                    // The value is stored before the event, so listeners reading CriteriaType see
                    // the new type.
                    _criteriaType = value;
                    OnPropertyChanged(PROPERTY_CRITERIA_TYPE);
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

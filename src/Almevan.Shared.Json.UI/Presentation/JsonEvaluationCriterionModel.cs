/*
 * Holds one editable row of the criteria grid. Each setter stores its value and then raises
 * PropertyChanged with that property's name, even when the value is unchanged, so a BindingList
 * holding the row can report the item as changed. ToCriterion copies the five values into a new
 * JsonEvaluationCriterion.
 */
using System.ComponentModel;
using Almevan.Shared.Json.Entities;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// One row of the JSON evaluation criteria grid (each edit is announced, so that the grid's list tells it changed).
    /// </summary>
    public class JsonEvaluationCriterionModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _enabled;
        private string _path;
        private FilterIsType _isType;
        private FilterOperationType _operationType;
        private string _expectedValue;

        #endregion

        #region Properties

        /// <summary>
        /// Only rows with Enabled true are turned into criteria by
        /// JsonEvaluationCriteriaModel.GetCriteria, and the flag is also copied into the criterion.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertyChanged(nameof(Enabled)); }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; OnPropertyChanged(nameof(Path)); }
        }

        public FilterIsType IsType
        {
            get { return _isType; }
            set { _isType = value; OnPropertyChanged(nameof(IsType)); }
        }

        public FilterOperationType OperationType
        {
            get { return _operationType; }
            set { _operationType = value; OnPropertyChanged(nameof(OperationType)); }
        }

        public string ExpectedValue
        {
            get { return _expectedValue; }
            set { _expectedValue = value; OnPropertyChanged(nameof(ExpectedValue)); }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the criterion the row stands for.
        /// </summary>
        public JsonEvaluationCriterion ToCriterion()
        {
            // A new object is built on each call, so later edits to the row do not reach criteria
            // already returned.
            return new JsonEvaluationCriterion { Enabled = Enabled, Path = Path, IsType = IsType, OperationType = OperationType, ExpectedValue = ExpectedValue };
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when no handler is attached, for example
            // before the row is placed in a binding list.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

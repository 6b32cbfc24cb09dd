using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the generator settings models: edits a variable and notifies each change of a property.
    /// </summary>
    /// <typeparam name="TVariable">The type of the variable edited.</typeparam>
    public abstract class GeneratorSettingsModel<TVariable> : INotifyPropertyChanged
        where TVariable : Variable
    {
        #region Variables

        protected readonly TVariable _variable;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsModel{TVariable}"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        protected GeneratorSettingsModel(TVariable variable, bool isReadOnly)
        {
            _variable = variable;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; protected set; }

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

using System.ComponentModel;
using Almevan.Shared.Util;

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

        /// <summary>
        /// Tells whether the text is a whole number of zero or more that, for a maximum, is not below the minimum; if not, the tooltip says why.
        /// </summary>
        /// <param name="text">The text entered.</param>
        /// <param name="tooltip">Why the text is not valid; null when it is.</param>
        /// <param name="minimum">The minimum a maximum may not be below; null when the text is itself a minimum.</param>
        /// <param name="isIndex">if set to <c>true</c> the text is an index (row, position): empty (unset) is valid and the number must fit an int.</param>
        protected static bool WholeNumberConstraint(string text, out string tooltip, double? minimum = null, bool isIndex = false)
        {
            long testValue;
            tooltip = null;

            if (isIndex && string.IsNullOrEmpty(text))
            {
                return true;
            }

            if (!long.TryParse(text, out testValue) || (isIndex && (testValue < int.MinValue || testValue > int.MaxValue)))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IntegerValueNeeded", text, 0, isIndex ? int.MaxValue : long.MaxValue);
                return false;
            }

            if (testValue < 0)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, minimum.HasValue ? "lblGeneratorSettingsConstraint_MaxLessThanZero" : "lblGeneratorSettingsConstraint_MinLessThanZero", testValue);
                return false;
            }

            if (testValue < minimum)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanMin", testValue, minimum);
                return false;
            }

            return true;
        }

        #endregion
    }
}

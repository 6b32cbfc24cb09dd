namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the presenters of a criteria type control: gives the value the control builds and takes one to show.
    /// </summary>
    public abstract class BaseCriteriaTypeControlPresenter : PresenterBase
    {
        #region Methods

        /// <summary>
        /// Gets the value built in the control.
        /// </summary>
        public abstract string GetValue();

        /// <summary>
        /// Shows the given value in the control.
        /// </summary>
        /// <param name="value">The value.</param>
        public abstract void SetValue(string value);

        #endregion
    }
}

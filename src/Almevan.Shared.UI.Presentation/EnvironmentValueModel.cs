using Almevan.Shared.Entity;
namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the value of an environment variable in one development environment.
    /// </summary>
    public class EnvironmentValueModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentValueModel"/> class: a new value.
        /// </summary>
        public EnvironmentValueModel()
            : this(new EnvironmentValue())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentValueModel"/> class.
        /// </summary>
        /// <param name="environmentValue">The value edited.</param>
        public EnvironmentValueModel(EnvironmentValue environmentValue)
        {
            EnvironmentValue = environmentValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value edited (the one the variable holds).
        /// </summary>
        public EnvironmentValue EnvironmentValue { get; private set; }

        public string EnvironmentId
        {
            get { return EnvironmentValue.EnvironmentId; }
            set { EnvironmentValue.EnvironmentId = value; }
        }

        public string Value
        {
            get { return EnvironmentValue.Value; }
            set { EnvironmentValue.Value = value; }
        }

        #endregion
    }
}

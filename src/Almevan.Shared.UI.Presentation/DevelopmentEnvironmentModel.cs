using Almevan.Shared.Entity;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one development environment in the environment editor.
    /// </summary>
    public class DevelopmentEnvironmentModel
    {
        #region Variables

        private readonly DevelopmentEnvironment _environment;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DevelopmentEnvironmentModel"/> class: a new environment.
        /// </summary>
        public DevelopmentEnvironmentModel()
            : this(new DevelopmentEnvironment())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DevelopmentEnvironmentModel"/> class on a copy of the environment.
        /// </summary>
        /// <param name="environment">The development environment.</param>
        public DevelopmentEnvironmentModel(DevelopmentEnvironment environment)
        {
            _environment = new DevelopmentEnvironment(environment);
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _environment.Name; }
            set { _environment.Name = value; }
        }

        public string Description
        {
            get { return _environment.Description; }
            set { _environment.Description = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the environment as edited.
        /// </summary>
        public DevelopmentEnvironment GetObjectFromModel()
        {
            return new DevelopmentEnvironment(_environment);
        }

        #endregion
    }
}

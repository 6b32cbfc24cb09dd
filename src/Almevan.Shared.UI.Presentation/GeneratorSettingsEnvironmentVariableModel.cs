using Almevan.Shared.Entity;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of an environment variable: its value in each development environment.
    /// </summary>
    public class GeneratorSettingsEnvironmentVariableModel : GeneratorSettingsModel<EnvironmentVariable>
    {
        #region Constants

        public const string PROPERTY_VALUES = "Values";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsEnvironmentVariableModel"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="environments">The development environments.</param>
        /// <param name="activeEnvironment">The active development environment.</param>
        public GeneratorSettingsEnvironmentVariableModel(EnvironmentVariable variable, List<DevelopmentEnvironment> environments, DevelopmentEnvironment activeEnvironment)
            : base(variable, false)
        {
            Environments = environments ?? new List<DevelopmentEnvironment>();
            _variable.ActiveEnvironment = activeEnvironment;

            Values = new BindingList<EnvironmentValueModel>(_variable.Values.Select(entry => new EnvironmentValueModel(entry)).ToList());
            Values.ListChanged += Values_ListChanged;
        }

        #endregion

        #region Properties

        public List<DevelopmentEnvironment> Environments { get; private set; }

        public BindingList<EnvironmentValueModel> Values { get; private set; }

        #endregion

        #region Handlers

        private void Values_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The variable keeps the values as the list shows them
            _variable.Values = Values.Select(entry => entry.EnvironmentValue).ToList();
            OnPropertyChanged(PROPERTY_VALUES);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Entity;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the generators (variables) and environments of a scenario suite.
    /// </summary>
    public class GeneratorsDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorsDetailModel"/> class.
        /// </summary>
        public GeneratorsDetailModel(ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
        {
            ScenarioSuite = scenarioSuite;
            IsReadOnly = isReadOnly;
            GeneratorsToRename = new List<KeyValuePair<string, string>>();
            Generators = new BindingList<GeneratorModel>();
            if (scenarioSuite != null && scenarioSuite.ContainsGenerator)
            {
                foreach (Generator generator in scenarioSuite.Generators)
                {
                    Generators.Add(new GeneratorModel(generator));
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario suite whose generators are edited.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the generators may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The generators (variables) of the scenario suite.
        /// </summary>
        public BindingList<GeneratorModel> Generators { get; private set; }

        /// <summary>
        /// The generators renamed (old name, new name).
        /// </summary>
        public List<KeyValuePair<string, string>> GeneratorsToRename { get; private set; }

        /// <summary>
        /// The base name proposed for a new variable.
        /// </summary>
        public string NewVariableBaseName { get; set; }

        /// <summary>
        /// The names of the generators.
        /// </summary>
        public List<string> NameList
        {
            get { return Generators.Select(entry => entry.Name).ToList(); }
        }

        /// <summary>
        /// The environments of the scenario suite.
        /// </summary>
        public List<DevelopmentEnvironment> Environments
        {
            get { return ScenarioSuite == null ? new List<DevelopmentEnvironment>() : ScenarioSuite.Environments; }
        }

        /// <summary>
        /// The active environment of the scenario suite.
        /// </summary>
        public DevelopmentEnvironment ActiveEnvironment
        {
            get { return ScenarioSuite == null ? null : ScenarioSuite.ActiveEnvironment; }
            set
            {
                if (IsReadOnly || ScenarioSuite == null || Equals(value, ScenarioSuite.ActiveEnvironment))
                {
                    return;
                }

                ScenarioSuite.ActiveEnvironment = value;
                OnPropertyChanged(nameof(ActiveEnvironment));
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the generator of a name (null when none).
        /// </summary>
        public GeneratorModel GetGeneratorFromName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return Generators.FirstOrDefault(entry => string.Equals(entry.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the last generator named after a base name (the base name, or the base name and a number).
        /// </summary>
        public GeneratorModel GetGeneratorFromBaseName(string baseName)
        {
            if (string.IsNullOrEmpty(baseName))
            {
                return null;
            }

            return Generators.LastOrDefault(entry => entry.Name != null && entry.Name.StartsWith(baseName, StringComparison.OrdinalIgnoreCase)
                                                     && entry.Name.Substring(baseName.Length).All(char.IsDigit));
        }

        /// <summary>
        /// Writes the edited generators back into the scenario suite and returns them.
        /// </summary>
        public List<Generator> GetObjectFromModel()
        {
            List<Generator> generators = Generators.Select(entry => entry.GetObjectFromModel()).ToList();
            if (ScenarioSuite != null && !IsReadOnly)
            {
                ScenarioSuite.Generators.Clear();
                ScenarioSuite.Generators.AddRange(generators);
            }

            return generators;
        }

        /// <summary>
        /// Notifies the listeners that a property changed.
        /// </summary>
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

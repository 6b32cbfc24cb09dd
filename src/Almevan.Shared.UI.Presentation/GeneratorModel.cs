using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a generator in the generator settings: it edits a copy of the generator and notifies each change.
    /// </summary>
    public class GeneratorModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_FORMAT = "Format";
        public const string PROPERTY_VALUE_TYPE = "ValueType";
        public const string PROPERTY_PREPROCESSORS = "Preprocessors";
        public const string PROPERTY_PRECONDITION = "Precondition";

        #endregion

        #region Variables

        private readonly Generator _generator;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorModel"/> class on a new generator.
        /// </summary>
        public GeneratorModel()
            : this(new Generator())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorModel"/> class.
        /// </summary>
        /// <param name="generator">The generator edited.</param>
        public GeneratorModel(Generator generator)
        {
            _generator = generator ?? new Generator();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _generator.Name; }
            set
            {
                if (value != _generator.Name)
                {
                    _generator.Name = value;
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        public string Format
        {
            // A rule without format (the XML rules') edits as one with an empty format.
            get { return _generator.Format ?? string.Empty; }
            set
            {
                if (value != _generator.Format)
                {
                    _generator.Format = value;
                    OnPropertyChanged(PROPERTY_FORMAT);
                }
            }
        }

        public GeneratorValueType ValueType
        {
            get { return _generator.ValueType; }
            set
            {
                if (value != _generator.ValueType)
                {
                    _generator.ValueType = value;
                    OnPropertyChanged(PROPERTY_VALUE_TYPE);
                }
            }
        }

        public List<Variable> Variables
        {
            get { return _generator.Variables; }
        }

        public List<GeneratorPreprocessor> Preprocessors
        {
            get { return _generator.Preprocessors; }
            set
            {
                _generator.Preprocessors = value;
                OnPropertyChanged(PROPERTY_PREPROCESSORS);
            }
        }

        public bool ContainsPreprocessor
        {
            get { return _generator.ContainsPreprocessor; }
        }

        public bool ContainsVariable
        {
            get { return _generator.ContainsVariable; }
        }

        public JsScript Precondition
        {
            get { return _generator.Precondition; }
            set
            {
                _generator.Precondition = value;
                OnPropertyChanged(PROPERTY_PRECONDITION);
            }
        }

        public bool ContainsPrecondition
        {
            get { return _generator.ContainsPrecondition; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the generator as edited.
        /// </summary>
        public Generator GetObjectFromModel()
        {
            return _generator;
        }

        /// <summary>
        /// Tells whether the text is a valid format of the generator: a composite format whose
        /// indexes stand for its variables (empty for the default one); if not, the tooltip says why.
        /// </summary>
        public bool FormatConstraint(string text, out string tooltip)
        {
            tooltip = null;

            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            try
            {
                string.Format(text, new object[Variables.Count]);
            }
            catch (FormatException exception)
            {
                tooltip = string.Format(ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraintFormatInvalid"), PROPERTY_FORMAT, exception.Message);
                return false;
            }

            return true;
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

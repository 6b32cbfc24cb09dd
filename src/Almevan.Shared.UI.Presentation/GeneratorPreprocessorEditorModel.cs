using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the generator preprocessor editor: copies of the preprocessors of a generator.
    /// </summary>
    public class GeneratorPreprocessorEditorModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorPreprocessorEditorModel"/> class.
        /// </summary>
        /// <param name="preprocessors">The preprocessors of the generator.</param>
        public GeneratorPreprocessorEditorModel(List<GeneratorPreprocessor> preprocessors)
        {
            Preprocessors = new BindingList<GeneratorPreprocessor>(
                (preprocessors ?? new List<GeneratorPreprocessor>()).Select(entry => new GeneratorPreprocessor(entry)).ToList());
        }

        #endregion

        #region Properties

        public BindingList<GeneratorPreprocessor> Preprocessors { get; private set; }

        public bool ContainsPreprocessor
        {
            get { return Preprocessors.Count > 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the preprocessors as edited.
        /// </summary>
        public List<GeneratorPreprocessor> GetObjectFromModel()
        {
            return Preprocessors.ToList();
        }

        #endregion
    }
}

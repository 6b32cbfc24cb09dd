using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the variable filter pattern editor: whether the patterns include or exclude, and the patterns.
    /// </summary>
    public class VariableFilterPatternEditorModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEditorModel"/> class with no pattern.
        /// </summary>
        public VariableFilterPatternEditorModel()
            : this(new VariableFilterPattern())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEditorModel"/> class.
        /// </summary>
        /// <param name="variableFilterPattern">The variable filter pattern edited.</param>
        public VariableFilterPatternEditorModel(VariableFilterPattern variableFilterPattern)
        {
            variableFilterPattern = variableFilterPattern ?? new VariableFilterPattern();
            VariableFilterPatternType = variableFilterPattern.Type;
            Entries = new BindingList<VariableFilterPatternEntryModel>(
                variableFilterPattern.Entries.Select(entry => new VariableFilterPatternEntryModel(entry)).ToList());
        }

        #endregion

        #region Properties

        public VariableFilterPatternType VariableFilterPatternType { get; set; }

        public BindingList<VariableFilterPatternEntryModel> Entries { get; private set; }

        public bool ContainsEntry
        {
            get { return Entries.Count > 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the variable filter pattern as edited.
        /// </summary>
        public VariableFilterPattern GetObjectFromModel()
        {
            VariableFilterPattern result = new VariableFilterPattern { Type = VariableFilterPatternType };
            result.Entries.AddRange(Entries.Select(entry => entry.GetObjectFromModel()));

            return result;
        }

        #endregion
    }
}

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one regular expression of the regex criteria; the static ones (given with the product) cannot be changed.
    /// </summary>
    public class RegexCriterionEntryModel
    {
        #region Variables

        private readonly RegexCriterion _regexCriterion;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexCriterionEntryModel"/> class: a new regular expression of the type.
        /// </summary>
        /// <param name="criteriaType">The criteria type.</param>
        public RegexCriterionEntryModel(CriteriaType criteriaType)
        {
            _regexCriterion = new RegexCriterion { Type = criteriaType };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexCriterionEntryModel"/> class on a copy of the regular expression.
        /// </summary>
        /// <param name="regexCriterion">The regular expression.</param>
        public RegexCriterionEntryModel(RegexCriterion regexCriterion)
        {
            _regexCriterion = new RegexCriterion(regexCriterion);
        }

        #endregion

        #region Properties

        public bool IsReadOnly
        {
            get { return _regexCriterion.Static; }
        }

        public string Name
        {
            get { return _regexCriterion.Name; }
            set { if (!IsReadOnly) { _regexCriterion.Name = value; } }
        }

        public string Regex
        {
            get { return _regexCriterion.Regex; }
            set { if (!IsReadOnly) { _regexCriterion.Regex = value; } }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the regular expression as edited.
        /// </summary>
        public RegexCriterion GetObjectFromModel()
        {
            return new RegexCriterion(_regexCriterion);
        }

        #endregion
    }
}

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// One row of the de-identification field grid, editing a <see cref="DeIdentificationField"/>.
    /// </summary>
    public class DeIdentificationFieldModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeIdentificationFieldModel"/> class.
        /// </summary>
        public DeIdentificationFieldModel(DeIdentificationField field)
        {
            Field = field;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited de-identification field.
        /// </summary>
        public DeIdentificationField Field { get; private set; }

        public bool Enabled { get => Field.Enabled; set => Field.Enabled = value; }

        public string Name { get => Field.Name; set => Field.Name = value; }

        public string XPath { get => Field.XPath; set => Field.XPath = value; }

        public bool IsId { get => Field.IsId; set => Field.IsId = value; }

        #endregion
    }
}

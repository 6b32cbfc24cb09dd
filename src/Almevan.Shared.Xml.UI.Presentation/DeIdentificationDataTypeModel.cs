namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// One row of the de-identification data type grid, editing a <see cref="DeIdentificationDataType"/>.
    /// </summary>
    public class DeIdentificationDataTypeModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeIdentificationDataTypeModel"/> class.
        /// </summary>
        public DeIdentificationDataTypeModel(DeIdentificationDataType dataType)
        {
            Entry = dataType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited de-identification data type.
        /// </summary>
        public DeIdentificationDataType Entry { get; private set; }

        public bool Enabled { get => Entry.Enabled; set => Entry.Enabled = value; }

        public string DataType { get => Entry.DataType; set => Entry.DataType = value; }

        public string XPath { get => Entry.XPath; set => Entry.XPath = value; }

        #endregion
    }
}

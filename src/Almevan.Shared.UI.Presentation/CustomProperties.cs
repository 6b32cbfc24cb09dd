namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// CustomProperty for the property grid tree view.
    /// </summary>
    public class CustomProperty
    {
        #region Constant

        public const string PROPERTY_DISPLAY_NAME = "DisplayName";
        public const string PROPERTY_VALUE = "Value";

        #endregion

        #region Properties

        /// <summary>
        /// DisplayName property        
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Value property        
        /// </summary>
        public bool Value
        {
            get;
            set;
        }

        #endregion
    }
}

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// A parameter (name and value) of a web service call, as edited in the web service task grid.
    /// </summary>
    public class ParameterEntry
    {
        #region Properties

        /// <summary>
        /// Whether the parameter is sent.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The parameter name.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The parameter value.
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}

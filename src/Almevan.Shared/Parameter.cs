namespace Almevan.Shared
{
    /// <summary>
    /// A parameter of a web method read from a WSDL: its name and its XML schema type.
    /// </summary>
    public class Parameter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        public Parameter(string name, string type)
        {
            Name = name;
            Type = type;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The parameter name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The XML schema type of the parameter.
        /// </summary>
        public string Type { get; private set; }

        #endregion
    }
}

using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// A web method of a web service, as described by its WSDL.
    /// </summary>
    public class WebMethodInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebMethodInfo"/> class.
        /// </summary>
        public WebMethodInfo(string name, string soapAction, string targetNamespace, Parameter[] inputParameters)
        {
            Name = name;
            SOAPAction = soapAction;
            TargetNamespace = targetNamespace;
            InputParameters = inputParameters;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The operation name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The SOAP action of the operation.
        /// </summary>
        public string SOAPAction { get; private set; }

        /// <summary>
        /// The target namespace of the service.
        /// </summary>
        public string TargetNamespace { get; private set; }

        /// <summary>
        /// The parameters of the request.
        /// </summary>
        public Parameter[] InputParameters { get; private set; }

        #endregion
    }
}

using System.CodeDom.Compiler;
using System.ServiceModel;

/// <summary>
/// Request message of the <see cref="IUtilityService.GetVersion"/> operation (no body).
/// </summary>
[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[MessageContractAttribute(WrapperName="GetVersion", WrapperNamespace="Almevan.Server.Utility.Interface", IsWrapped=true)]
public class GetVersionRequest
{
}

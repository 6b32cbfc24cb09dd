using System.CodeDom.Compiler;
using System.ServiceModel;

/// <summary>
/// Response message of the <see cref="IUtilityService.SendDiagnostic"/> operation (no body).
/// </summary>
[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[MessageContractAttribute(WrapperName="SendDiagnosticResponse", WrapperNamespace="Almevan.Server.Utility.Interface", IsWrapped=true)]
public class SendDiagnosticResponse
{
}

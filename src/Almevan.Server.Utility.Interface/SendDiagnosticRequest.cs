using System.CodeDom.Compiler;
using System.ServiceModel;

/// <summary>
/// Request message of the <see cref="IUtilityService.SendDiagnostic"/> operation: the diagnostic package and the application versions.
/// </summary>
[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[MessageContractAttribute(WrapperName="SendDiagnostic", WrapperNamespace="Almevan.Server.Utility.Interface", IsWrapped=true)]
public class SendDiagnosticRequest
{
    [MessageBodyMemberAttribute(Namespace="Almevan.Server.Utility.Interface", Order=0)]
    public Almevan.Server.Utility.Interface.SendDiagnosticParam param;
}

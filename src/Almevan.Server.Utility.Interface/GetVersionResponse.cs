using System.CodeDom.Compiler;
using System.ServiceModel;

/// <summary>
/// Response message of the <see cref="IUtilityService.GetVersion"/> operation: the version of the utility service.
/// </summary>
[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[MessageContractAttribute(WrapperName="GetVersionResponse", WrapperNamespace="Almevan.Server.Utility.Interface", IsWrapped=true)]
public class GetVersionResponse
{
    [MessageBodyMemberAttribute(Namespace="Almevan.Server.Utility.Interface", Order=0)]
    public string GetVersionResult;
}

using System;
using System.ServiceModel;
using System.CodeDom.Compiler;

namespace Almevan.Diagnostics
{
    using Almevan.Server.Utility.Interface;


    public enum DiagnosticStep
    {
        General = 0, 

        CheckApplicationInstallation = 1,

        CheckApplicationLicenceAccess = 2, 

        GetApplicationLicenceContent = 3, 

        GetMachineId = 4,

        CheckConfigAccess = 5, 

        GetConfigContent = 6, 

        GetLastLogContent = 7,

        CheckSpecificationDefinitionAccess = 8, 

        CheckOtherInstalledFileAccess = 9, 

        CheckReportFileAccess = 10, 

        GetApplicationVersion = 11,

        GetUserList = 12,

        GetDotNetVersion = 13,

        CheckInternetAccess = 14,

        CheckAlmevanCentralAccess = 15,

        CheckAlmevanServerAccess = 16,

        GetOs = 17,

        GetLibraryFolderContent = 18,

        GetTempFolderContent = 19,

        Finish = 20,
    }
}

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[ServiceContractAttribute(Namespace="Almevan.Server.Utility.Interface", ConfigurationName="IUtilityService")]
public interface IUtilityService
{

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/GetVersion", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/GetVersionResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/GetVersionServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    GetVersionResponse GetVersion(GetVersionRequest request);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/SendDiagnostic", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/SendDiagnosticResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/SendDiagnosticServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    SendDiagnosticResponse SendDiagnostic(SendDiagnosticRequest request);
}

[Serializable]
[GeneratedCode("svcutil", "3.0.4506.2152")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
public enum ServerExceptionType
{
    
    /// <remarks/>
    Other,
    
    /// <remarks/>
    Redirect,
}

namespace Almevan.Server.Utility.Interface
{
    using System;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    using System.CodeDom.Compiler;


    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name="ServerExceptionType", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    public enum ServerExceptionType : int
    {
        [System.Runtime.Serialization.EnumMember]
        Other = 0,
        [System.Runtime.Serialization.EnumMember]
        Redirect = 1,
    }
}


namespace Almevan.Shared
{
    using System;


    public enum ProcessorArchitecture
    {
        Unknown = 0,
        Bit32 = 1,
        Bit64 = 2,
        Itanium64 = 3
    }
}

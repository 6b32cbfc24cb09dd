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

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/CheckForUpdate", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/CheckForUpdateResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/CheckForUpdateServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    Almevan.Server.Utility.Interface.CheckForUpdateResult CheckForUpdate(Almevan.Server.Utility.Interface.CheckForUpdateParam param);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/ReportEvent", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/ReportEventResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/ReportEventServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    void ReportEvent(Almevan.Server.Utility.Interface.ReportEventParam param);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/ReportError", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/ReportErrorResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/ReportErrorServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    void ReportError(Almevan.Server.Utility.Interface.ReportErrorParam param);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/SendFeedback", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/SendFeedbackResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/SendFeedbackServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    void SendFeedback(Almevan.Server.Utility.Interface.SendFeedbackParam param);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/GetDidYouKnow", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/GetDidYouKnowResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/GetDidYouKnowServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    Almevan.Server.Utility.Interface.GetDidYouKnowResult GetDidYouKnow(Almevan.Server.Utility.Interface.GetDidYouKnowParam param);

    [OperationContractAttribute(Action="Almevan.Server.Utility.Interface/IUtilityService/AcknowledgeDidYouKnow", ReplyAction="Almevan.Server.Utility.Interface/IUtilityService/AcknowledgeDidYouKnowResponse")]
    [FaultContractAttribute(typeof(Almevan.Server.Utility.Interface.ServerFault), Action="Almevan.Server.Utility.Interface/IUtilityService/AcknowledgeDidYouKnowServerFaultFault", Name="ServerFault", Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
    [XmlSerializerFormatAttribute()]
    Almevan.Server.Utility.Interface.AcknowledgeDidYouKnowResult AcknowledgeDidYouKnow(Almevan.Server.Utility.Interface.AcknowledgeDidYouKnowParam param);
}

[Serializable]
[GeneratedCode("svcutil", "3.0.4506.2152")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Almevan.Server.Utility.Interface")]
internal enum ServerExceptionType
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
        [System.Runtime.Serialization.EnumMember]
        CommunicationError = 2,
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

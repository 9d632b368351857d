namespace galvotor.Webservices.WingsCloud.WingsWeb.WingsCloudWingsWebSoap {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WingsCloudWingsWebSoap.IWingsWeb")]
    public interface IWingsWeb {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#Login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        LoginResponse Login(LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#Login", ReplyAction="*")]
        System.Threading.Tasks.Task<LoginResponse> LoginAsync(LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#Logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        LogoutResponse Logout(LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#Logout", ReplyAction="*")]
        System.Threading.Tasks.Task<LogoutResponse> LogoutAsync(LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#KeepAlive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        KeepAliveResponse KeepAlive(KeepAliveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#KeepAlive", ReplyAction="*")]
        System.Threading.Tasks.Task<KeepAliveResponse> KeepAliveAsync(KeepAliveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#SendWAIFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SendWAIFileResponse SendWAIFile(SendWAIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#SendWAIFile", ReplyAction="*")]
        System.Threading.Tasks.Task<SendWAIFileResponse> SendWAIFileAsync(SendWAIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#SendWCIFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SendWCIFileResponse SendWCIFile(SendWCIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#SendWCIFile", ReplyAction="*")]
        System.Threading.Tasks.Task<SendWCIFileResponse> SendWCIFileAsync(SendWCIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetErrorAsERR", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetErrorAsERRResponse GetErrorAsERR(GetErrorAsERRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetErrorAsERR", ReplyAction="*")]
        System.Threading.Tasks.Task<GetErrorAsERRResponse> GetErrorAsERRAsync(GetErrorAsERRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetErrorAsXML", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetErrorAsXMLResponse GetErrorAsXML(GetErrorAsXMLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetErrorAsXML", ReplyAction="*")]
        System.Threading.Tasks.Task<GetErrorAsXMLResponse> GetErrorAsXMLAsync(GetErrorAsXMLRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetRestFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetRestFileResponse GetRestFile(GetRestFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetRestFile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRestFileResponse> GetRestFileAsync(GetRestFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetSQLResult", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetSQLResultResponse GetSQLResult(GetSQLResultRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetSQLResult", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSQLResultResponse> GetSQLResultAsync(GetSQLResultRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetRestFileAsZIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetRestFileAsZIPResponse GetRestFileAsZIP(GetRestFileAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetRestFileAsZIP", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRestFileAsZIPResponse> GetRestFileAsZIPAsync(GetRestFileAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetSQLResultAsZIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetSQLResultAsZIPResponse GetSQLResultAsZIP(GetSQLResultAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#GetSQLResultAsZIP", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSQLResultAsZIPResponse> GetSQLResultAsZIPAsync(GetSQLResultAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpSendWAIFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpSendWAIFileResponse FtpSendWAIFile(FtpSendWAIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpSendWAIFile", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpSendWAIFileResponse> FtpSendWAIFileAsync(FtpSendWAIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpSendWCIFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpSendWCIFileResponse FtpSendWCIFile(FtpSendWCIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpSendWCIFile", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpSendWCIFileResponse> FtpSendWCIFileAsync(FtpSendWCIFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetErrorAsERR", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpGetErrorAsERRResponse FtpGetErrorAsERR(FtpGetErrorAsERRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetErrorAsERR", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpGetErrorAsERRResponse> FtpGetErrorAsERRAsync(FtpGetErrorAsERRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetErrorAsXML", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpGetErrorAsXMLResponse FtpGetErrorAsXML(FtpGetErrorAsXMLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetErrorAsXML", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpGetErrorAsXMLResponse> FtpGetErrorAsXMLAsync(FtpGetErrorAsXMLRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetRestFileAsZIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpGetRestFileAsZIPResponse FtpGetRestFileAsZIP(FtpGetRestFileAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetRestFileAsZIP", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpGetRestFileAsZIPResponse> FtpGetRestFileAsZIPAsync(FtpGetRestFileAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetSQLResultAsZIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        FtpGetSQLResultAsZIPResponse FtpGetSQLResultAsZIP(FtpGetSQLResultAsZIPRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:WingsWebIntf-IWingsWeb#FtpGetSQLResultAsZIP", ReplyAction="*")]
        System.Threading.Tasks.Task<FtpGetSQLResultAsZIPResponse> FtpGetSQLResultAsZIPAsync(FtpGetSQLResultAsZIPRequest request);
    }
}

namespace galvotor.Webservices.AFAS.Profit.AppConnectorSubjectService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Afas.Profit.Services", ConfigurationName="AppConnectorSubjectService.ConnectorAppSubjectSoap")]
    public interface ConnectorAppSubjectSoap {
        
        // CODEGEN: Generating message contract since the operation GetAttachment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetAttachment", ReplyAction="*")]
        GetAttachmentResponse GetAttachment(GetAttachmentRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAttachment is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetAttachment", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAttachmentResponse> GetAttachmentAsync(GetAttachmentRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubjectAttachmentData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetSubjectAttachmentData", ReplyAction="*")]
        GetSubjectAttachmentDataResponse GetSubjectAttachmentData(GetSubjectAttachmentDataRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubjectAttachmentData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetSubjectAttachmentData", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSubjectAttachmentDataResponse> GetSubjectAttachmentDataAsync(GetSubjectAttachmentDataRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubjectAttachmentInfo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetSubjectAttachmentInfo", ReplyAction="*")]
        GetSubjectAttachmentInfoResponse GetSubjectAttachmentInfo(GetSubjectAttachmentInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation GetSubjectAttachmentInfo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetSubjectAttachmentInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSubjectAttachmentInfoResponse> GetSubjectAttachmentInfoAsync(GetSubjectAttachmentInfoRequest request);
    }
}

namespace galvotor.Webservices.AFAS.Profit.AppConnectorGetService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Afas.Profit.Services", ConfigurationName="AppConnectorGetService.ConnectorAppGetSoap")]
    public interface ConnectorAppGetSoap {
        
        // CODEGEN: Generating message contract since the operation GetData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetData", ReplyAction="*")]
        GetDataResponse GetData(GetDataRequest request);
        
        // CODEGEN: Generating message contract since the operation GetData is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetData", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDataResponse> GetDataAsync(GetDataRequest request);
        
        // CODEGEN: Generating message contract since the operation GetDataWithOptions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetDataWithOptions", ReplyAction="*")]
        GetDataWithOptionsResponse GetDataWithOptions(GetDataWithOptionsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetDataWithOptions is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:Afas.Profit.Services/GetDataWithOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDataWithOptionsResponse> GetDataWithOptionsAsync(GetDataWithOptionsRequest request);
    }
}

namespace galvotor.Webservices.AFAS.Profit.AppConnectorSubjectService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAttachmentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAttachment", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetAttachmentRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetAttachmentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string token;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int subjectID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string fileId;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAttachmentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAttachmentResponse", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetAttachmentResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetAttachmentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] GetAttachmentResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectAttachmentDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectAttachmentData", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetSubjectAttachmentDataRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetSubjectAttachmentDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string token;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int subjectID;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectAttachmentDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectAttachmentDataResponse", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetSubjectAttachmentDataResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetSubjectAttachmentDataResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSubjectAttachmentDataResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectAttachmentInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectAttachmentInfo", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetSubjectAttachmentInfoRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetSubjectAttachmentInfoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string token;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int subjectID;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSubjectAttachmentInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSubjectAttachmentInfoResponse", Namespace="urn:Afas.Profit.Services", Order=0)]
        public GetSubjectAttachmentInfoResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:Afas.Profit.Services")]
    public partial class GetSubjectAttachmentInfoResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSubjectAttachmentInfoResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ConnectorAppSubjectSoapClient : System.ServiceModel.ClientBase<ConnectorAppSubjectSoap> {
        
        public ConnectorAppSubjectSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public byte[] GetAttachment(string token, int subjectID, string fileId) {
            GetAttachmentRequest inValue = new GetAttachmentRequest();
            inValue.Body = new GetAttachmentRequestBody();
            inValue.Body.token = token;
            inValue.Body.subjectID = subjectID;
            inValue.Body.fileId = fileId;
            GetAttachmentResponse retVal = base.Channel.GetAttachment(inValue);
            return retVal.Body.GetAttachmentResult;
        }
        
        public string GetSubjectAttachmentInfo(string token, int subjectID) {
            GetSubjectAttachmentInfoRequest inValue = new GetSubjectAttachmentInfoRequest();
            inValue.Body = new GetSubjectAttachmentInfoRequestBody();
            inValue.Body.token = token;
            inValue.Body.subjectID = subjectID;
            GetSubjectAttachmentInfoResponse retVal = base.Channel.GetSubjectAttachmentInfo(inValue);
            return retVal.Body.GetSubjectAttachmentInfoResult;
        }
    }
}

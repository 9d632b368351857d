using System.ComponentModel;
using System.Diagnostics;

namespace galvotor.Webservices.WingsCloud.WingsWeb.WingsCloudWingsWebSoap {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetErrorAsERR", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetErrorAsERRRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public FtpGetErrorAsERRRequest() {
        }
        
        /// <remarks/>
        public FtpGetErrorAsERRRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetErrorAsERRResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetErrorAsERRResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public FtpGetErrorAsERRResponse() {
        }
        
        /// <remarks/>
        public FtpGetErrorAsERRResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetErrorAsXML", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetErrorAsXMLRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public FtpGetErrorAsXMLRequest() {
        }
        
        /// <remarks/>
        public FtpGetErrorAsXMLRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetErrorAsXMLResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetErrorAsXMLResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public FtpGetErrorAsXMLResponse() {
        }
        
        /// <remarks/>
        public FtpGetErrorAsXMLResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetRestFileAsZIP", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetRestFileAsZIPRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public FtpGetRestFileAsZIPRequest() {
        }
        
        /// <remarks/>
        public FtpGetRestFileAsZIPRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetRestFileAsZIPResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetRestFileAsZIPResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public FtpGetRestFileAsZIPResponse() {
        }
        
        /// <remarks/>
        public FtpGetRestFileAsZIPResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetSQLResultAsZIP", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetSQLResultAsZIPRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string FileName;
        
        /// <remarks/>
        public FtpGetSQLResultAsZIPRequest() {
        }
        
        /// <remarks/>
        public FtpGetSQLResultAsZIPRequest(int Handle, string FileName) {
            this.Handle = Handle;
            this.FileName = FileName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpGetSQLResultAsZIPResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpGetSQLResultAsZIPResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public FtpGetSQLResultAsZIPResponse() {
        }
        
        /// <remarks/>
        public FtpGetSQLResultAsZIPResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpSendWAIFile", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpSendWAIFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string FileName;
        
        /// <remarks/>
        public FtpSendWAIFileRequest() {
        }
        
        /// <remarks/>
        public FtpSendWAIFileRequest(int Handle, string FileName) {
            this.Handle = Handle;
            this.FileName = FileName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpSendWAIFileResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpSendWAIFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        /// <remarks/>
        public FtpSendWAIFileResponse() {
        }
        
        /// <remarks/>
        public FtpSendWAIFileResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpSendWCIFile", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpSendWCIFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string FileName;
        
        /// <remarks/>
        public FtpSendWCIFileRequest() {
        }
        
        /// <remarks/>
        public FtpSendWCIFileRequest(int Handle, string FileName) {
            this.Handle = Handle;
            this.FileName = FileName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FtpSendWCIFileResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class FtpSendWCIFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        /// <remarks/>
        public FtpSendWCIFileResponse() {
        }
        
        /// <remarks/>
        public FtpSendWCIFileResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetErrorAsERRResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetErrorAsERRResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetErrorAsERRResponse() {
        }
        
        /// <remarks/>
        public GetErrorAsERRResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetErrorAsXML", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetErrorAsXMLRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public GetErrorAsXMLRequest() {
        }
        
        /// <remarks/>
        public GetErrorAsXMLRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetErrorAsXMLResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetErrorAsXMLResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetErrorAsXMLResponse() {
        }
        
        /// <remarks/>
        public GetErrorAsXMLResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRestFileAsZIP", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetRestFileAsZIPRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public GetRestFileAsZIPRequest() {
        }
        
        /// <remarks/>
        public GetRestFileAsZIPRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRestFileAsZIPResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetRestFileAsZIPResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetRestFileAsZIPResponse() {
        }
        
        /// <remarks/>
        public GetRestFileAsZIPResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRestFile", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetRestFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public GetRestFileRequest() {
        }
        
        /// <remarks/>
        public GetRestFileRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSQLResultAsZIP", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetSQLResultAsZIPRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string FileName;
        
        /// <remarks/>
        public GetSQLResultAsZIPRequest() {
        }
        
        /// <remarks/>
        public GetSQLResultAsZIPRequest(int Handle, string FileName) {
            this.Handle = Handle;
            this.FileName = FileName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSQLResultAsZIPResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetSQLResultAsZIPResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetSQLResultAsZIPResponse() {
        }
        
        /// <remarks/>
        public GetSQLResultAsZIPResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSQLResultResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetSQLResultResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetSQLResultResponse() {
        }
        
        /// <remarks/>
        public GetSQLResultResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepAlive", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class KeepAliveRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public KeepAliveRequest() {
        }
        
        /// <remarks/>
        public KeepAliveRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepAliveResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class KeepAliveResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        /// <remarks/>
        public KeepAliveResponse() {
        }
        
        /// <remarks/>
        public KeepAliveResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class LoginRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string User;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string Pswd;
        
        /// <remarks/>
        public LoginRequest() {
        }
        
        /// <remarks/>
        public LoginRequest(string User, string Pswd) {
            this.User = User;
            this.Pswd = Pswd;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Logout", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class LogoutRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public LogoutRequest() {
        }
        
        /// <remarks/>
        public LogoutRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LogoutResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class LogoutResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        /// <remarks/>
        public LogoutResponse() {
        }
        
        /// <remarks/>
        public LogoutResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendWAIFile", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class SendWAIFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string EncodedContents;
        
        /// <remarks/>
        public SendWAIFileRequest() {
        }
        
        /// <remarks/>
        public SendWAIFileRequest(int Handle, string EncodedContents) {
            this.Handle = Handle;
            this.EncodedContents = EncodedContents;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendWCIFile", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class SendWCIFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string EncodedContents;
        
        /// <remarks/>
        public SendWCIFileRequest() {
        }
        
        /// <remarks/>
        public SendWCIFileRequest(int Handle, string EncodedContents) {
            this.Handle = Handle;
            this.EncodedContents = EncodedContents;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetErrorAsERR", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetErrorAsERRRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        public GetErrorAsERRRequest() {
        }
        
        /// <remarks/>
        public GetErrorAsERRRequest(int Handle) {
            this.Handle = Handle;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRestFileResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetRestFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        /// <remarks/>
        public GetRestFileResponse() {
        }
        
        /// <remarks/>
        public GetRestFileResponse(string @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSQLResult", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class GetSQLResultRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int Handle;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string FileName;
        
        /// <remarks/>
        public GetSQLResultRequest() {
        }
        
        /// <remarks/>
        public GetSQLResultRequest(int Handle, string FileName) {
            this.Handle = Handle;
            this.FileName = FileName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class LoginResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int @return;
        
        /// <remarks/>
        public LoginResponse() {
        }
        
        /// <remarks/>
        public LoginResponse(int @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendWAIFileResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
    public partial class SendWAIFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        /// <remarks/>
        public SendWAIFileResponse() {
        }
        
        /// <remarks/>
        public SendWAIFileResponse(bool @return) {
            this.@return = @return;
        }
    }
}

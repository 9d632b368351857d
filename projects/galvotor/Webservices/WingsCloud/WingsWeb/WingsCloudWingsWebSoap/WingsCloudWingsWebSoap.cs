namespace galvotor.Webservices.WingsCloud.WingsWeb.WingsCloudWingsWebSoap
{
	[System.Diagnostics.DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="SendWCIFileResponse", WrapperNamespace="urn:WingsWebIntf-IWingsWeb", IsWrapped=true)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class SendWCIFileResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
		public bool @return;
		
		public SendWCIFileResponse()
		{
		}
		
		public SendWCIFileResponse(bool @return)
		{
			this.@return = @return;
		}
	}
	
	[System.Diagnostics.DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public class WingsWebClient : System.ServiceModel.ClientBase<IWingsWeb>, IWingsWeb
	{
		public WingsWebClient()
		{
		}
		
		public WingsWebClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public WingsWebClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public WingsWebClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public WingsWebClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		LoginResponse IWingsWeb.Login(LoginRequest request)
		{
			return base.Channel.Login(request);
		}
		
		public int Login(string User, string Pswd)
		{
			LoginRequest inValue = new LoginRequest();
			inValue.User = User;
			inValue.Pswd = Pswd;
			LoginResponse retVal = ((IWingsWeb)(this)).Login(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<LoginResponse> IWingsWeb.LoginAsync(LoginRequest request)
		{
			return base.Channel.LoginAsync(request);
		}
		
		public System.Threading.Tasks.Task<LoginResponse> LoginAsync(string User, string Pswd)
		{
			LoginRequest inValue = new LoginRequest();
			inValue.User = User;
			inValue.Pswd = Pswd;
			return ((IWingsWeb)(this)).LoginAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		LogoutResponse IWingsWeb.Logout(LogoutRequest request)
		{
			return base.Channel.Logout(request);
		}
		
		public bool Logout(int Handle)
		{
			LogoutRequest inValue = new LogoutRequest();
			inValue.Handle = Handle;
			LogoutResponse retVal = ((IWingsWeb)(this)).Logout(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<LogoutResponse> IWingsWeb.LogoutAsync(LogoutRequest request)
		{
			return base.Channel.LogoutAsync(request);
		}
		
		public System.Threading.Tasks.Task<LogoutResponse> LogoutAsync(int Handle)
		{
			LogoutRequest inValue = new LogoutRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).LogoutAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		KeepAliveResponse IWingsWeb.KeepAlive(KeepAliveRequest request)
		{
			return base.Channel.KeepAlive(request);
		}
		
		public bool KeepAlive(int Handle)
		{
			KeepAliveRequest inValue = new KeepAliveRequest();
			inValue.Handle = Handle;
			KeepAliveResponse retVal = ((IWingsWeb)(this)).KeepAlive(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<KeepAliveResponse> IWingsWeb.KeepAliveAsync(KeepAliveRequest request)
		{
			return base.Channel.KeepAliveAsync(request);
		}
		
		public System.Threading.Tasks.Task<KeepAliveResponse> KeepAliveAsync(int Handle)
		{
			KeepAliveRequest inValue = new KeepAliveRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).KeepAliveAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		SendWAIFileResponse IWingsWeb.SendWAIFile(SendWAIFileRequest request)
		{
			return base.Channel.SendWAIFile(request);
		}
		
		public bool SendWAIFile(int Handle, string EncodedContents)
		{
			SendWAIFileRequest inValue = new SendWAIFileRequest();
			inValue.Handle = Handle;
			inValue.EncodedContents = EncodedContents;
			SendWAIFileResponse retVal = ((IWingsWeb)(this)).SendWAIFile(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<SendWAIFileResponse> IWingsWeb.SendWAIFileAsync(SendWAIFileRequest request)
		{
			return base.Channel.SendWAIFileAsync(request);
		}
		
		public System.Threading.Tasks.Task<SendWAIFileResponse> SendWAIFileAsync(int Handle, string EncodedContents)
		{
			SendWAIFileRequest inValue = new SendWAIFileRequest();
			inValue.Handle = Handle;
			inValue.EncodedContents = EncodedContents;
			return ((IWingsWeb)(this)).SendWAIFileAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		SendWCIFileResponse IWingsWeb.SendWCIFile(SendWCIFileRequest request)
		{
			return base.Channel.SendWCIFile(request);
		}
		
		public bool SendWCIFile(int Handle, string EncodedContents)
		{
			SendWCIFileRequest inValue = new SendWCIFileRequest();
			inValue.Handle = Handle;
			inValue.EncodedContents = EncodedContents;
			SendWCIFileResponse retVal = ((IWingsWeb)(this)).SendWCIFile(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<SendWCIFileResponse> IWingsWeb.SendWCIFileAsync(SendWCIFileRequest request)
		{
			return base.Channel.SendWCIFileAsync(request);
		}
		
		public System.Threading.Tasks.Task<SendWCIFileResponse> SendWCIFileAsync(int Handle, string EncodedContents)
		{
			SendWCIFileRequest inValue = new SendWCIFileRequest();
			inValue.Handle = Handle;
			inValue.EncodedContents = EncodedContents;
			return ((IWingsWeb)(this)).SendWCIFileAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetErrorAsERRResponse IWingsWeb.GetErrorAsERR(GetErrorAsERRRequest request)
		{
			return base.Channel.GetErrorAsERR(request);
		}
		
		public string GetErrorAsERR(int Handle)
		{
			GetErrorAsERRRequest inValue = new GetErrorAsERRRequest();
			inValue.Handle = Handle;
			GetErrorAsERRResponse retVal = ((IWingsWeb)(this)).GetErrorAsERR(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetErrorAsERRResponse> IWingsWeb.GetErrorAsERRAsync(GetErrorAsERRRequest request)
		{
			return base.Channel.GetErrorAsERRAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetErrorAsERRResponse> GetErrorAsERRAsync(int Handle)
		{
			GetErrorAsERRRequest inValue = new GetErrorAsERRRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).GetErrorAsERRAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetErrorAsXMLResponse IWingsWeb.GetErrorAsXML(GetErrorAsXMLRequest request)
		{
			return base.Channel.GetErrorAsXML(request);
		}
		
		public string GetErrorAsXML(int Handle)
		{
			GetErrorAsXMLRequest inValue = new GetErrorAsXMLRequest();
			inValue.Handle = Handle;
			GetErrorAsXMLResponse retVal = ((IWingsWeb)(this)).GetErrorAsXML(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetErrorAsXMLResponse> IWingsWeb.GetErrorAsXMLAsync(GetErrorAsXMLRequest request)
		{
			return base.Channel.GetErrorAsXMLAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetErrorAsXMLResponse> GetErrorAsXMLAsync(int Handle)
		{
			GetErrorAsXMLRequest inValue = new GetErrorAsXMLRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).GetErrorAsXMLAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetRestFileResponse IWingsWeb.GetRestFile(GetRestFileRequest request)
		{
			return base.Channel.GetRestFile(request);
		}
		
		public string GetRestFile(int Handle)
		{
			GetRestFileRequest inValue = new GetRestFileRequest();
			inValue.Handle = Handle;
			GetRestFileResponse retVal = ((IWingsWeb)(this)).GetRestFile(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetRestFileResponse> IWingsWeb.GetRestFileAsync(GetRestFileRequest request)
		{
			return base.Channel.GetRestFileAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetRestFileResponse> GetRestFileAsync(int Handle)
		{
			GetRestFileRequest inValue = new GetRestFileRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).GetRestFileAsync(inValue);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetSQLResultResponse IWingsWeb.GetSQLResult(GetSQLResultRequest request)
		{
			return base.Channel.GetSQLResult(request);
		}
		
		public string GetSQLResult(int Handle, string FileName)
		{
			GetSQLResultRequest inValue = new GetSQLResultRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			GetSQLResultResponse retVal = ((IWingsWeb)(this)).GetSQLResult(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetSQLResultResponse> IWingsWeb.GetSQLResultAsync(GetSQLResultRequest request)
		{
			return base.Channel.GetSQLResultAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetSQLResultResponse> GetSQLResultAsync(int Handle, string FileName)
		{
			GetSQLResultRequest inValue = new GetSQLResultRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			return ((IWingsWeb)(this)).GetSQLResultAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetRestFileAsZIPResponse IWingsWeb.GetRestFileAsZIP(GetRestFileAsZIPRequest request)
		{
			return base.Channel.GetRestFileAsZIP(request);
		}
		
		public string GetRestFileAsZIP(int Handle)
		{
			GetRestFileAsZIPRequest inValue = new GetRestFileAsZIPRequest();
			inValue.Handle = Handle;
			GetRestFileAsZIPResponse retVal = ((IWingsWeb)(this)).GetRestFileAsZIP(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetRestFileAsZIPResponse> IWingsWeb.GetRestFileAsZIPAsync(GetRestFileAsZIPRequest request)
		{
			return base.Channel.GetRestFileAsZIPAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetRestFileAsZIPResponse> GetRestFileAsZIPAsync(int Handle)
		{
			GetRestFileAsZIPRequest inValue = new GetRestFileAsZIPRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).GetRestFileAsZIPAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetSQLResultAsZIPResponse IWingsWeb.GetSQLResultAsZIP(GetSQLResultAsZIPRequest request)
		{
			return base.Channel.GetSQLResultAsZIP(request);
		}
		
		public string GetSQLResultAsZIP(int Handle, string FileName)
		{
			GetSQLResultAsZIPRequest inValue = new GetSQLResultAsZIPRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			GetSQLResultAsZIPResponse retVal = ((IWingsWeb)(this)).GetSQLResultAsZIP(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetSQLResultAsZIPResponse> IWingsWeb.GetSQLResultAsZIPAsync(GetSQLResultAsZIPRequest request)
		{
			return base.Channel.GetSQLResultAsZIPAsync(request);
		}
		
		public System.Threading.Tasks.Task<GetSQLResultAsZIPResponse> GetSQLResultAsZIPAsync(int Handle, string FileName)
		{
			GetSQLResultAsZIPRequest inValue = new GetSQLResultAsZIPRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			return ((IWingsWeb)(this)).GetSQLResultAsZIPAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpSendWAIFileResponse IWingsWeb.FtpSendWAIFile(FtpSendWAIFileRequest request)
		{
			return base.Channel.FtpSendWAIFile(request);
		}

		public bool FtpSendWAIFile(int Handle, string FileName)
		{
			FtpSendWAIFileRequest inValue = new FtpSendWAIFileRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			FtpSendWAIFileResponse retVal = ((IWingsWeb)(this)).FtpSendWAIFile(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpSendWAIFileResponse> IWingsWeb.FtpSendWAIFileAsync(FtpSendWAIFileRequest request)
		{
			return base.Channel.FtpSendWAIFileAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpSendWAIFileResponse> FtpSendWAIFileAsync(int Handle, string FileName)
		{
			FtpSendWAIFileRequest inValue = new FtpSendWAIFileRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			return ((IWingsWeb)(this)).FtpSendWAIFileAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpSendWCIFileResponse IWingsWeb.FtpSendWCIFile(FtpSendWCIFileRequest request)
		{
			return base.Channel.FtpSendWCIFile(request);
		}
		
		public bool FtpSendWCIFile(int Handle, string FileName)
		{
			FtpSendWCIFileRequest inValue = new FtpSendWCIFileRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			FtpSendWCIFileResponse retVal = ((IWingsWeb)(this)).FtpSendWCIFile(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpSendWCIFileResponse> IWingsWeb.FtpSendWCIFileAsync(FtpSendWCIFileRequest request)
		{
			return base.Channel.FtpSendWCIFileAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpSendWCIFileResponse> FtpSendWCIFileAsync(int Handle, string FileName)
		{
			FtpSendWCIFileRequest inValue = new FtpSendWCIFileRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			return ((IWingsWeb)(this)).FtpSendWCIFileAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpGetErrorAsERRResponse IWingsWeb.FtpGetErrorAsERR(FtpGetErrorAsERRRequest request)
		{
			return base.Channel.FtpGetErrorAsERR(request);
		}
		
		public string FtpGetErrorAsERR(int Handle)
		{
			FtpGetErrorAsERRRequest inValue = new FtpGetErrorAsERRRequest();
			inValue.Handle = Handle;
			FtpGetErrorAsERRResponse retVal = ((IWingsWeb)(this)).FtpGetErrorAsERR(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpGetErrorAsERRResponse> IWingsWeb.FtpGetErrorAsERRAsync(FtpGetErrorAsERRRequest request)
		{
			return base.Channel.FtpGetErrorAsERRAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpGetErrorAsERRResponse> FtpGetErrorAsERRAsync(int Handle)
		{
			FtpGetErrorAsERRRequest inValue = new FtpGetErrorAsERRRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).FtpGetErrorAsERRAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpGetErrorAsXMLResponse IWingsWeb.FtpGetErrorAsXML(FtpGetErrorAsXMLRequest request)
		{
			return base.Channel.FtpGetErrorAsXML(request);
		}
		
		public string FtpGetErrorAsXML(int Handle)
		{
			FtpGetErrorAsXMLRequest inValue = new FtpGetErrorAsXMLRequest();
			inValue.Handle = Handle;
			FtpGetErrorAsXMLResponse retVal = ((IWingsWeb)(this)).FtpGetErrorAsXML(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpGetErrorAsXMLResponse> IWingsWeb.FtpGetErrorAsXMLAsync(FtpGetErrorAsXMLRequest request)
		{
			return base.Channel.FtpGetErrorAsXMLAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpGetErrorAsXMLResponse> FtpGetErrorAsXMLAsync(int Handle)
		{
			FtpGetErrorAsXMLRequest inValue = new FtpGetErrorAsXMLRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).FtpGetErrorAsXMLAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpGetRestFileAsZIPResponse IWingsWeb.FtpGetRestFileAsZIP(FtpGetRestFileAsZIPRequest request)
		{
			return base.Channel.FtpGetRestFileAsZIP(request);
		}
		
		public string FtpGetRestFileAsZIP(int Handle)
		{
			FtpGetRestFileAsZIPRequest inValue = new FtpGetRestFileAsZIPRequest();
			inValue.Handle = Handle;
			FtpGetRestFileAsZIPResponse retVal = ((IWingsWeb)(this)).FtpGetRestFileAsZIP(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpGetRestFileAsZIPResponse> IWingsWeb.FtpGetRestFileAsZIPAsync(FtpGetRestFileAsZIPRequest request)
		{
			return base.Channel.FtpGetRestFileAsZIPAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpGetRestFileAsZIPResponse> FtpGetRestFileAsZIPAsync(int Handle)
		{
			FtpGetRestFileAsZIPRequest inValue = new FtpGetRestFileAsZIPRequest();
			inValue.Handle = Handle;
			return ((IWingsWeb)(this)).FtpGetRestFileAsZIPAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FtpGetSQLResultAsZIPResponse IWingsWeb.FtpGetSQLResultAsZIP(FtpGetSQLResultAsZIPRequest request)
		{
			return base.Channel.FtpGetSQLResultAsZIP(request);
		}
		
		public string FtpGetSQLResultAsZIP(int Handle, string FileName)
		{
			FtpGetSQLResultAsZIPRequest inValue = new FtpGetSQLResultAsZIPRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			FtpGetSQLResultAsZIPResponse retVal = ((IWingsWeb)(this)).FtpGetSQLResultAsZIP(inValue);
			return retVal.@return;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<FtpGetSQLResultAsZIPResponse> IWingsWeb.FtpGetSQLResultAsZIPAsync(FtpGetSQLResultAsZIPRequest request)
		{
			return base.Channel.FtpGetSQLResultAsZIPAsync(request);
		}
		
		public System.Threading.Tasks.Task<FtpGetSQLResultAsZIPResponse> FtpGetSQLResultAsZIPAsync(int Handle, string FileName)
		{
			FtpGetSQLResultAsZIPRequest inValue = new FtpGetSQLResultAsZIPRequest();
			inValue.Handle = Handle;
			inValue.FileName = FileName;
			return ((IWingsWeb)(this)).FtpGetSQLResultAsZIPAsync(inValue);
		}
	}
}

namespace galvotor.Library.WcfClientManager.SynchronizationService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfboolean", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(galvotor.Library.WcfClientManager.SynchronizationService.CommunicationSynchronisationResultWrapperOfboolean))]
    public class CommunicationResultWrapperOfboolean : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ResultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Result {
            get {
                return this.ResultField;
            }
            set {
                if ((this.ResultField.Equals(value) != true)) {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfstring", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(galvotor.Library.WcfClientManager.SynchronizationService.CommunicationSynchronisationResultWrapperOfstring))]
    public class CommunicationResultWrapperOfstring : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Result {
            get {
                return this.ResultField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultField, value) != true)) {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho" +
        "", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerSideCount {
            get {
                return this.ServerSideCountField;
            }
            set {
                if ((this.ServerSideCountField.Equals(value) != true)) {
                    this.ServerSideCountField = value;
                    this.RaisePropertyChanged("ServerSideCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStamp {
            get {
                return this.ServerSideMaxTimeStampField;
            }
            set {
                if ((this.ServerSideMaxTimeStampField.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampField = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1 {
            get {
                return this.ServerSideMaxTimeStampExtra1Field;
            }
            set {
                if ((this.ServerSideMaxTimeStampExtra1Field.Equals(value) != true)) {
                    this.ServerSideMaxTimeStampExtra1Field = value;
                    this.RaisePropertyChanged("ServerSideMaxTimeStampExtra1");
                }
            }
        }
    }
}

namespace galvotor.Library.WcfClientManager.SynchronizationService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3" +
        "JhGp")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOfguiduHEDJ7Dj {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfArrayOflonguHEDJ7Dj {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfConfigurationWrapperdCRFBRiO {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfContractThemeSyncResult93HfOF9d {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication", Name="CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO")]
    [System.SerializableAttribute()]
    public class CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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

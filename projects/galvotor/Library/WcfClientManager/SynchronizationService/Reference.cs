namespace galvotor.Library.WcfClientManager.SynchronizationService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationBaseResultWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfWorkflowWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfContractThemeSyncResult93HfOF9d))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineUser9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfConfigurationWrapperdCRFBRiO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfboolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfNullableOfduration5F2dSckg))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOflonguHEDJ7Dj))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfboolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfThemeSyncResult93HfOF9d))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfNullableOfguid5F2dSckg))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfstring))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfstring))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineRole9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfProductSynchronisationForContractyHC54eqf))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfguiduHEDJ7Dj))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineContract9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d))]
    public partial class CommunicationBaseResultWrapper : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ErrorListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] InformationListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSuccessfulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> LastServerTimeStampField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ErrorList {
            get {
                return this.ErrorListField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorListField, value) != true)) {
                    this.ErrorListField = value;
                    this.RaisePropertyChanged("ErrorList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] InformationList {
            get {
                return this.InformationListField;
            }
            set {
                if ((object.ReferenceEquals(this.InformationListField, value) != true)) {
                    this.InformationListField = value;
                    this.RaisePropertyChanged("InformationList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSuccessful {
            get {
                return this.IsSuccessfulField;
            }
            set {
                if ((this.IsSuccessfulField.Equals(value) != true)) {
                    this.IsSuccessfulField = value;
                    this.RaisePropertyChanged("IsSuccessful");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTimeOffset> LastServerTimeStamp {
            get {
                return this.LastServerTimeStampField;
            }
            set {
                if ((this.LastServerTimeStampField.Equals(value) != true)) {
                    this.LastServerTimeStampField = value;
                    this.RaisePropertyChanged("LastServerTimeStamp");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho : CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OffSiteActionDependency[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteActionDependency[] Result {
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho : CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OffSiteCodeList[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteCodeList[] Result {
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho : CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OffSiteCodeMapping[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteCodeMapping[] Result {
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho))]
    public partial class CommunicationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho : CommunicationBaseResultWrapper {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OffSiteContractProductItem[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OffSiteContractProductItem[] Result {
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
}

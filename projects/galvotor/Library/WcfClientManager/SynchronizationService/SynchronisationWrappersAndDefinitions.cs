namespace galvotor.Library.WcfClientManager.SynchronizationService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfNullableOfduration5F2dSckg {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfNullableOfguid5F2dSckg {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC5" +
        "4eqf", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfProductSynchronisationForContractyHC54eqf {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfThemeSyncResult93HfOF9d {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfWorkflowWrapperdCRFBRiO {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfboolean", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfboolean : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfboolean {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfboolean() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationSynchronisationResultWrapperOfstring", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationSynchronisationResultWrapperOfstring : galvotor.Library.WcfClientManager.SynchronizationService.CommunicationResultWrapperOfstring {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ServerSideCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTimeOffset> ServerSideMaxTimeStampExtra1Field;
        
        public CommunicationSynchronisationResultWrapperOfstring() {
        }
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigurationWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.Collections")]
    public partial class ConfigurationWrapper : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private galvotor.Library.WcfClientManager.SynchronizationService.OffSiteConfigItem[] ConfigItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private galvotor.Library.WcfClientManager.SynchronizationService.OffSiteConfigTree[] ConfigTreesField;
        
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
        public galvotor.Library.WcfClientManager.SynchronizationService.OffSiteConfigItem[] ConfigItems {
            get {
                return this.ConfigItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigItemsField, value) != true)) {
                    this.ConfigItemsField = value;
                    this.RaisePropertyChanged("ConfigItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public galvotor.Library.WcfClientManager.SynchronizationService.OffSiteConfigTree[] ConfigTrees {
            get {
                return this.ConfigTreesField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigTreesField, value) != true)) {
                    this.ConfigTreesField = value;
                    this.RaisePropertyChanged("ConfigTrees");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContractThemeSyncResult", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication.Theme" +
        "")]
    public partial class ContractThemeSyncResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private galvotor.Library.WcfClientManager.SynchronizationService.OffSiteThemeFile[] FileMetasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private galvotor.Library.WcfClientManager.SynchronizationService.OffSiteTheme[] ThemesField;
        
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
        public galvotor.Library.WcfClientManager.SynchronizationService.OffSiteThemeFile[] FileMetas {
            get {
                return this.FileMetasField;
            }
            set {
                if ((object.ReferenceEquals(this.FileMetasField, value) != true)) {
                    this.FileMetasField = value;
                    this.RaisePropertyChanged("FileMetas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public galvotor.Library.WcfClientManager.SynchronizationService.OffSiteTheme[] Themes {
            get {
                return this.ThemesField;
            }
            set {
                if ((object.ReferenceEquals(this.ThemesField, value) != true)) {
                    this.ThemesField = value;
                    this.RaisePropertyChanged("Themes");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.Orm.CustomFields.Objects" +
        "")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OffSiteCustomFieldDefinition))]
    public partial class CustomFieldDefinition : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private galvotor.Library.WcfClientManager.SynchronizationService.FieldTypeEnum FieldTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsConfigurableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsManuallyEnteredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNonVolatileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrmTypeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PrimaryKeyColumnOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool _IsFilledWithGuidField;
        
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
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName {
            get {
                return this.FieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FieldNameField, value) != true)) {
                    this.FieldNameField = value;
                    this.RaisePropertyChanged("FieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public galvotor.Library.WcfClientManager.SynchronizationService.FieldTypeEnum FieldType {
            get {
                return this.FieldTypeField;
            }
            set {
                if ((this.FieldTypeField.Equals(value) != true)) {
                    this.FieldTypeField = value;
                    this.RaisePropertyChanged("FieldType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsConfigurable {
            get {
                return this.IsConfigurableField;
            }
            set {
                if ((this.IsConfigurableField.Equals(value) != true)) {
                    this.IsConfigurableField = value;
                    this.RaisePropertyChanged("IsConfigurable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsManuallyEntered {
            get {
                return this.IsManuallyEnteredField;
            }
            set {
                if ((this.IsManuallyEnteredField.Equals(value) != true)) {
                    this.IsManuallyEnteredField = value;
                    this.RaisePropertyChanged("IsManuallyEntered");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNonVolatile {
            get {
                return this.IsNonVolatileField;
            }
            set {
                if ((this.IsNonVolatileField.Equals(value) != true)) {
                    this.IsNonVolatileField = value;
                    this.RaisePropertyChanged("IsNonVolatile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrmTypeName {
            get {
                return this.OrmTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OrmTypeNameField, value) != true)) {
                    this.OrmTypeNameField = value;
                    this.RaisePropertyChanged("OrmTypeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PrimaryKeyColumnOrder {
            get {
                return this.PrimaryKeyColumnOrderField;
            }
            set {
                if ((this.PrimaryKeyColumnOrderField.Equals(value) != true)) {
                    this.PrimaryKeyColumnOrderField = value;
                    this.RaisePropertyChanged("PrimaryKeyColumnOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool _IsFilledWithGuid {
            get {
                return this._IsFilledWithGuidField;
            }
            set {
                if ((this._IsFilledWithGuidField.Equals(value) != true)) {
                    this._IsFilledWithGuidField = value;
                    this.RaisePropertyChanged("_IsFilledWithGuid");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomRelationDefinition", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.Orm.CustomFields.Objects" +
        "")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OffSiteCustomRelationDefinition))]
    public partial class CustomRelationDefinition : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChildOrmTypeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CollectionPropertyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NavigationPropertyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentOrmTypeNameField;
        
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
        public string ChildOrmTypeName {
            get {
                return this.ChildOrmTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildOrmTypeNameField, value) != true)) {
                    this.ChildOrmTypeNameField = value;
                    this.RaisePropertyChanged("ChildOrmTypeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CollectionProperty {
            get {
                return this.CollectionPropertyField;
            }
            set {
                if ((object.ReferenceEquals(this.CollectionPropertyField, value) != true)) {
                    this.CollectionPropertyField = value;
                    this.RaisePropertyChanged("CollectionProperty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NavigationProperty {
            get {
                return this.NavigationPropertyField;
            }
            set {
                if ((object.ReferenceEquals(this.NavigationPropertyField, value) != true)) {
                    this.NavigationPropertyField = value;
                    this.RaisePropertyChanged("NavigationProperty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentOrmTypeName {
            get {
                return this.ParentOrmTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentOrmTypeNameField, value) != true)) {
                    this.ParentOrmTypeNameField = value;
                    this.RaisePropertyChanged("ParentOrmTypeName");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomRelationField", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.Orm.CustomFields.Objects" +
        "")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OffSiteCustomRelationField))]
    public partial class CustomRelationField : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChildFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ColumnOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentFieldNameField;
        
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
        public string ChildFieldName {
            get {
                return this.ChildFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildFieldNameField, value) != true)) {
                    this.ChildFieldNameField = value;
                    this.RaisePropertyChanged("ChildFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ColumnOrder {
            get {
                return this.ColumnOrderField;
            }
            set {
                if ((this.ColumnOrderField.Equals(value) != true)) {
                    this.ColumnOrderField = value;
                    this.RaisePropertyChanged("ColumnOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentFieldName {
            get {
                return this.ParentFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentFieldNameField, value) != true)) {
                    this.ParentFieldNameField = value;
                    this.RaisePropertyChanged("ParentFieldName");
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
}

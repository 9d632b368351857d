namespace galvotor.Library.WcfClientManager.SynchronizationService {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ConfigItemTypeEnum", Namespace = "http://schemas.datacontract.org/2004/07/galvotor.Library.ConfigItems.Config")]
    public enum ConfigItemTypeEnum : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextSingleLine = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextMultiLine = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        File = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComboBox = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectionString = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckBox = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Button = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integer = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextPasswordSingleLine = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Image = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EntityFilter = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DbDataQueryMapping = 13,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Group = 14,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Custom = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OrmTypeInfoSelection = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataConnection = 17,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Proxy = 18,

        // The item types the program has beyond those above (code editor, sorted list, settings).
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CodeEditor = 19,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortedList = 20,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Settings = 21,
    }

    /// <summary>
    /// Die DbDataQueryTypeEnum beinhaltet die Arten von DbDataQuery, um beim Merge richtig umzugehen.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DbDataQueryTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.OffSite.Objects.DbDataQuery")]
    public enum DbDataQueryTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Override = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Merge = 2,
    }

    /// <summary>
    /// Die FieldTypeEnum beinhaltet die möglichen Data-Types die verwendet werden können.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Library.Orm.CustomFields.Ob" +
        "jects.Config")]
    public enum FieldTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateTime = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int64 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Boolean = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int16 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int32 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Double = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Byte = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Guid = 10,
    }
}

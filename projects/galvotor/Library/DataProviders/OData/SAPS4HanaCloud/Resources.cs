namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    /// <summary>
    /// Fixed texts of the SAP S/4HANA Cloud reader: the authentication modes of the connection
    /// object, the names used when the JSON answer is read as XML, and the names of the extra
    /// schema table columns.
    /// </summary>
    internal static class Resources
    {
        // The AuthenticationType values, as ODataSAPS4HanaCloudConnectionStringBuilder writes them.
        internal const string AuthTypeBasic = ODataSAPS4HanaCloudConnectionStringBuilder.PropModeBasicAuthentication;
        internal const string AuthTypeApiKey = ODataSAPS4HanaCloudConnectionStringBuilder.PropModeAPIKeyAuthentication;
        internal const string AuthTypeBasicPap = ODataSAPS4HanaCloudConnectionStringBuilder.PropModeCustomHeader1Authentication;

        /// <summary>The property that describes an entry (uri, type) rather than holding a value.</summary>
        internal const string BlackListedPropertyForMetadata = "__metadata";
        /// <summary>A $select of only this property asks for the columns without data.</summary>
        internal const string ColumnForSilentQuery = "__metadata";

        /// <summary>Root element of the XML the JSON answer is converted to.</summary>
        internal const string Root4Json2XmlConversion = "root";
        /// <summary>The entries of an OData V2 answer {"d":{"__count":..,"results":[..]}} in that XML.</summary>
        internal const string EntitySetXPath = "/root/d/results";

        internal const string InfoFromSAPS4HanaCloudDataReader = "SAP S/4HANA Cloud reader request: ";

        internal const string SchemaTableName = "SchemaTable";
        internal const string BooleanColumnInSchemaTable_IsIdentity = "IsIdentity";
        internal const string StringColumnInSchemaTable_DataTypeName = "DataTypeName";
        internal const string StringColumnInSchemaTable_XmlMappingName = "XmlMappingName";
        internal const string BooleanColumnInSchemaTable_SortOrder = "SortOrder";
        internal const string BooleanColumnInSchemaTable_IsFunctionOrAlias = "IsFunctionOrAlias";
        internal const string BooleanColumnInSchemaTable_IsSortKeyDescending = "IsSortKeyDescending";
        internal const string BooleanColumnInSchemaTable_IsExtended = "IsExtended";
        internal const string STringColumnInSchemaTable_KeyName = "KeyName";
        /// <summary>Every column is read as text.</summary>
        internal const string STringColumnInSchemaTable_CsdlPropertyTypeName = "Edm.String";
        internal const string StringColumnInSchemaTable_XmlNodePaths = "XmlNodePath";
    }
}

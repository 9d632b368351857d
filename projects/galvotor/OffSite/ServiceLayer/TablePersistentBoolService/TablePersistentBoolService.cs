using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Library.Extensions;

namespace galvotor.OffSite.ServiceLayer.TablePersistentBoolService
{
    /// <summary>
    /// <para>Need to conduct the following:</para>
    /// <list type="number">
    /// <item>-> <description>get fields of that class that are boolean</description></item>
    /// <item>-> <description>get data model to select only the bool fields of the original type of the Ext fields</description></item>
    /// <item>-> <description>render You UI to set the fields</description></item>
    /// </list>
    /// </summary>
    public class ManuallyEditableBooleanFieldList : IComparable
    {
        /// <summary>
        /// Table of the Ext that is shown to the user in the UI
        /// </summary>
        private OrmTypeInfo actualTableTypeInfo;

        /// <summary>
        /// Source table shadowed by the Ext
        /// </summary>
        private OrmTypeInfo sourceTableTypeInfo;

        /// <summary>
        /// Field
        /// </summary>
        private OrmField persistandField;

        public ManuallyEditableBooleanFieldList()
        {
        }

        /// <summary>
        /// Actual table ormTypeInfo represents the value in the table which is the Ext table. 
        /// If ext for this field does not exist, it is created. This exception to the LINQ queries against this structure
        /// must be made as the ext table also can be modified and these changes do not affect the source table.
        /// </summary>
        public OrmTypeInfo ActualTableTypeInfo
        {
            get => actualTableTypeInfo;
            set => actualTableTypeInfo = value;
        }

        /// <summary>
        /// This is the source table typeInfo. We need this info only to present the user the list of fields that can be manuall edited
        /// For example: All exts like xdetailContactDetail have a field manual which is a boolean. For this case I select XContactDetail to present the list of fields.
        /// </summary>
        public OrmTypeInfo SourceTableTypeInfo
        {
            get => sourceTableTypeInfo;
            set => sourceTableTypeInfo = value;
        }

        /// <summary>
        /// Belongs to actual table
        /// </summary>
        public string TableName
        {
            // Despite the property's own comment, this returns the source table's name, not the
            // Ext table's, and throws if SourceTableTypeInfo is unset.
            get => this.SourceTableTypeInfo.TableName;
        }

        /// <summary>
        /// Any bool field to persist
        /// </summary>
        public OrmField PersistandField
        {
            get => persistandField;
            set => persistandField = value;
        }

        public string FieldName
        {            
            // Throws if PersistandField has not been set.
            get => PersistandField.FieldName;
        }

        public int CompareTo(object obj)
        {
            // Entries sort by field name only, so fields of the same name from different tables
            // compare as equal.
            if (obj is ManuallyEditableBooleanFieldList compare)
            {
                int ret = string.Compare(this.FieldName, compare.FieldName);
                return ret;
            }
            // Comparing with null or with any other type throws instead of ordering it.
            throw new ArgumentException();
        }
    }

    public class TablePersistentBoolService
    {
        /// <summary>
        /// Contract service
        /// </summary>
        private IContractService service;

        /// <summary>
        /// Language
        /// </summary>
        private string selectedLanguage;

        public TablePersistentBoolService(IContractService contractService, string selectedLanguage)
        {
            service = contractService;
            this.selectedLanguage = selectedLanguage;
            // Runs last so that service is already assigned when validateService reads it.
            this.validateService();
        }

        public IContractService ContractService => service;

        /// <summary>
        /// Validation of service: Get all ExtTypeInfos from the service and validate if the fields are correctly behaving.
        /// </summary>
        private void validateService()
        {
            // Walks the same Ext type infos that GetPersistantFieldList uses, reading OriginalType
            // where ExtendedFromType is null, so any exception from that getter surfaces at
            // construction.
            foreach(OrmTypeInfo item in service.OrmTypeInfoContainer.OrmTypeInfos.Where(o => typeof(IIsExtension).IsAssignableFrom(o.ActualType)))
            {
                if (item.ExtendedFromType == null)
                {
                    _ = item.OriginalType;
                }
            }
        }

        /// <summary>
        /// <para>This gets a list of all ext-tables shadowing original data tables of type bool.</para>
        /// <para>The services sends down a list of structures ManuallyEditableBooleanFieldList which include table names to
        /// remotely conduct changes in the target tables of this structure.</para>
        /// </summary>
        /// <returns></returns>
        public List<ManuallyEditableBooleanFieldList> GetPersistantFieldList()
        {
            ManuallyEditableBooleanFieldList persistantStructure;
            List<ManuallyEditableBooleanFieldList> res = new List<ManuallyEditableBooleanFieldList>();
            foreach (OrmTypeInfo item in service.OrmTypeInfoContainer.OrmTypeInfos.Where(o => typeof(IIsExtension).IsAssignableFrom(o.ActualType)))
            {
                // ExtendedFromType takes precedence; OriginalType is the fallback only when it is
                // null.
                Type originalType = item.ExtendedFromType ?? item.OriginalType;
                // Single throws if no registered type info, or more than one, has this original
                // type, so every Ext must map to exactly one source table or the whole list fails.
                OrmTypeInfo sourceOrmTypeInfo = service.OrmTypeInfoContainer.OrmTypeInfos.Where(o => o.OriginalType == originalType).Single();
                // Only fields whose persistent type is exactly bool are listed; nullable bool
                // fields do not match typeof(bool).
                foreach (OrmField field in item.OrmFields.Where(o => o.Type == typeof(bool)))
                {
                    // One entry is created per bool field, so an Ext with no bool fields adds
                    // nothing and an empty container yields an empty list.
                    persistantStructure = new ManuallyEditableBooleanFieldList();
                    persistantStructure.PersistandField = field;
                    persistantStructure.ActualTableTypeInfo = item;
                    persistantStructure.SourceTableTypeInfo = sourceOrmTypeInfo;
                    res.Add(persistantStructure);
                }
            }
            return res;
        }

        /// <summary>
        /// Selects only those with persistable fields. This is based on the containing OrmTypeInfo
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public IEnumerable<ManuallyEditableBooleanFieldList> GetPersistantFieldListForSourceOrmtypeInfo(OrmTypeInfo item)
        {
            // Matching is by reference equality on the OrmTypeInfo, so the argument must be the
            // instance held by the container. The full list is rebuilt on every call.
            return this.GetPersistantFieldList().Where(o => o.SourceTableTypeInfo == item);
        }
    }
}

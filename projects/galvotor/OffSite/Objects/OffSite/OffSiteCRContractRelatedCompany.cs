/*
 * Defines a persisted row that holds a company id with its own GUID string key, under the entity
 * name OffSiteCRContractRelatedCompanies.
 */
using System;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteCRContractRelatedCompanies", IsPersistent = true)]
     public class OffSiteCRContractRelatedCompany 
    {
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCRContractRelatedCompany()
        {
        }

        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        [SystemField]
        [DataMember]
        public string CompanyId { get; set; }
    }
}

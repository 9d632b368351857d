/*
 * Plain data holder for a role: a role name plus optional account, contract and company ids, with
 * no validation in any setter.
 */
using System;

namespace galvotor.Library.BaseModels
{
    public class CustomRole
    {
        private string _RoleName;
        /// <summary>
        /// The ids are nullable Guids, so a role may carry any combination of the three, including
        /// none; an id that is never set stays null.
        /// </summary>
        private Guid? _AccountId;
        private Guid? _ContractId;
        private Guid? _CompanyId;

        public CustomRole()
        {
        }
        public string RoleName
        {
            get { return _RoleName; }
            set { _RoleName = value; }
        }
        public Guid? AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }
        public Guid? ContractId
        {
            get { return _ContractId; }
            set { _ContractId = value; }
        }
        public Guid? CompanyId
        {
            get { return _CompanyId; }
            set { _CompanyId = value; }
        }

    }
}

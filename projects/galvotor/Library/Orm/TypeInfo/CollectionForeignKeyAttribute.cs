using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Specifies a foreign key constraint on a nested collection; a foreign key that will include all fields of the specific type in a set/select fetcher for that type and any variables selected on with to that type.
    /// </summary>
    /// <example>
    /// Given the case of the following CompanyAccount and BankAccount in a many-to-many relationship using a junction.
    /// A navigation query would look something like this: select selectedCompanyAccount.CompanyId as Id, selectedCompanyAccount.CompanyName as CompanyName, selectedBankAccount.Name as BankAccountName, selectedBankAccount.Number as AccountNumber, selectedBankAccount.RegNumber as RegistrationNumber from Customer as selectedCustomer  left outer join selectedCustomer.CompanyAccounts as selectedCompanyAccount left outer join selectedCompanyAccount.BankAccounts as selectedBankAccount left join selectedCustomer.Company as Company left outer join selectedCompanyAccount.CompanyAccountBankAccountLink as link on selectedCompanyAccount.Id = link.CompanyAccountId left outer join selectedBankAccount on link.BankAccountId = selectedBankAccount.Id  where selectedCustomer.Id = @id91dcf4b87837424281e3af4b71ca88bb order by selectedCompanyAccount.CompanyName asc, selectedCompanyAccount.Id asc, selectedBankAccount.Number asc, selectedBankAccount.Id asc
    /// </example>
    public class CollectionForeignKeyAttribute : Attribute
    {
        /// <summary>
        /// When null, no fields are marked for the foreign key constraint.
        /// </summary>
        private string _NavigationProperty;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CollectionForeignKeyAttribute() : this(null) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationProperty">The navigation property to use for the foreign key constraint, if this parameter is null, no fields will be marked.</param>
        public CollectionForeignKeyAttribute(string navigationProperty)
        {
            _NavigationProperty = navigationProperty;
        }

        /// <summary>
        /// The property with the foreign key constraint.
        /// </summary>
        public string NavigationProperty
        {
            get { return _NavigationProperty; }
        }

        /// <summary>
        /// The same as NavigationProperty, for use as a named argument.
        /// </summary>
        public string PropertyName
        {
            get { return _NavigationProperty; }
            set { _NavigationProperty = value; }
        }
    }
}

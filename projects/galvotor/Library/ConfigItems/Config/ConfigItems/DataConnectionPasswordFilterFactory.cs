/*
 * Builds a set of connection-string keyword names that are classed as password identifiers, and
 * lookups in it ignore case.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public static class DataConnectionPasswordFilterFactory
    {
        /// <summary>
        /// Returns a new set on every call, so a caller may add or remove entries without affecting
        /// other callers.
        /// </summary>
        public static HashSet<string> GetPasswordIdentifers()
        {
            // InvariantCultureIgnoreCase makes "PWD", "Pwd" and "pwd" match the same entry, so the
            // upper-cased additions below coincide with lower-case ones and HashSet.Add simply
            // returns false for them. Keywords such as "user password" must match including the
            // space.
            HashSet<string> passwordProperties = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) //Add invariant password identifiers here
            {
                "password",
                "userpassword",
                "connectionpassword",
                "pwd",
                "passwd",
                "user pwd",
                "user password",
                "sspi",
                "integrated security",
                "connection password",
                "hope_ppwd",
                "ppwd",
                "HOPE_PPWD".ToUpperInvariant(), //cognos
                "pwd".ToUpperInvariant(), //FeatureScripting
                "PASSWD".ToUpperInvariant(), //FeatureScripting
				"pswd",
                "SSPI".ToUpperInvariant(), //FeatureScripting
				"passwordai",
                "datasource_password", //ODBC
				"user_pass",  //MySql
				"password1".ToUpperInvariant(), //teradata
				"PWD1".ToUpperInvariant(), //TeraData
				"PWD".ToUpperInvariant(), //AzUre
				"User Password".ToUpperInvariant(), //AzUre
				"aad password",
                "user_pass".ToUpperInvariant(),
                "USER_PASS",
                "password".ToUpperInvariant(),
                "PASSWORD".ToUpperInvariant(),
                "pass",
                "PASS".ToUpperInvariant(),
                "passwdf",
                "PASSWDF".ToUpperInvariant(),
                "pwdfile",
                "PWDFILE".ToUpperInvariant()
            };
            return passwordProperties;
        }
    }
}

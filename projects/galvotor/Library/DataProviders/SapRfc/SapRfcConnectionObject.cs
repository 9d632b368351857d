/*
 * Holds the logon settings of one SAP system as ten string properties, each null until set, with
 * no logic of its own; the SapRfcDataReader constructors take an instance and hand it to the
 * RfcTableReader they create.
 */
using System.ComponentModel;

namespace galvotor.Library.DataProviders.SapRfc
{
    /// <summary>
    /// Logon settings of an SAP system, shown in a property grid; the property names are the
    /// connector's parameter names and the keys of the connection string
    /// (SapRfcConnectionStringBuilder).
    /// </summary>
    public class SapRfcConnectionObject
    {
        public SapRfcConnectionObject()
        {
        }

        /// <summary>
        /// The number prefixes of the category names keep the groups in System, Logon, Reading
        /// order, because a property grid sorts its categories by name.
        /// </summary>
        [Category("1. System")]
        [Description("Name of the destination")]
        public string NAME { get; set; }

        [Category("1. System")]
        [Description("Application server host")]
        public string ASHOST { get; set; }

        [Category("1. System")]
        [Description("System number (two digits)")]
        public string SYSNR { get; set; }

        [Category("1. System")]
        [Description("System ID")]
        public string SYSID { get; set; }

        [Category("1. System")]
        [Description("SAProuter string, e.g. /H/router/S/3299/H/")]
        public string SAPROUTER { get; set; }

        [Category("2. Logon")]
        [Description("Client (three digits)")]
        public string CLIENT { get; set; }

        [Category("2. Logon")]
        [Description("User")]
        public string USER { get; set; }

        /// <summary>
        /// PasswordPropertyText makes a property grid show the value masked; the property itself
        /// holds the text as it was entered.
        /// </summary>
        [Category("2. Logon")]
        [Description("Password")]
        [PasswordPropertyText(true)]
        public string PASSWD { get; set; }

        [Category("2. Logon")]
        [Description("Logon language, e.g. EN")]
        public string LANG { get; set; }

        /// <summary>
        /// Per the description, leaving this null or empty means RFC_READ_TABLE is the function
        /// module called.
        /// </summary>
        [Category("3. Reading")]
        [Description("Function module that reads tables; empty: RFC_READ_TABLE")]
        public string RFC_READ_TABLE_FUNCTION_NAME { get; set; }
    }
}

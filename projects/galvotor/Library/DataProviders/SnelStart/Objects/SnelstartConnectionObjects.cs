/*
 * Converts between a SnelStart connection string and an object with three string properties, UID,
 * PWD and AdminId. The object's attributes drive a property grid: the letter prefixes set the
 * display order, the password is masked and AdminId can be chosen through
 * SnelstartGatewayTypeEditor. The builder keeps its values as DbConnectionStringBuilder keys.
 * GetConnectionObject copies the keys into a new object, and SetConnectionObject writes them back.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;
using System.Reflection;

namespace galvotor.Library.DataProviders.SnelStart.Objects
{
    public class SnelstartConnectionObject
    {

        [Description("Enter user name (e-mail address) to login to Snelstart")]
        [DisplayName("A. Snelstart user name (e-mail address)")]
        [Category("Authentication")]
        public string UID { get; set; }

        [Category("Authentication")]
        [DisplayName("B. Snelstart user password")]
        [PasswordPropertyText(true)]
        [Description("Enter the password of the user")]
        public string PWD { get; set; }

        [Editor(typeof(SnelstartGatewayTypeEditor), typeof(UITypeEditor))]
        [Description("Enter the administration number (company) or click button to choose the company via Snelstart Gateway login")]
        [Category("Company")]
        [DisplayName("C. AdminId (number)")]
        public string AdminId { get; set; }
    }

    public class SnelstartConnectionStringBuilder : DbConnectionStringBuilder, IConnectionStringBuilder<SnelstartConnectionObject>
    {
        public SnelstartConnectionStringBuilder() : base()
        {

        }
        public SnelstartConnectionObject GetConnectionObject()
        {
            var snelstartConnectionObject = new SnelstartConnectionObject();
            // A key missing from the string is skipped and its property stays null.
            // "UID=user;AdminId=12" gives a null PWD, which SnelstartGatewayCom later rejects.
            RetrieveAndSetConnectionProperty(snelstartConnectionObject, "UID");
            RetrieveAndSetConnectionProperty(snelstartConnectionObject, "PWD");
            RetrieveAndSetConnectionProperty(snelstartConnectionObject, "AdminId");
            return snelstartConnectionObject;
        }

        public void SetConnectionObject(SnelstartConnectionObject connectionObject)
        {

            // In DbConnectionStringBuilder, a null value removes the key, so null properties drop
            // out of the resulting string.
            this["UID"] = connectionObject.UID;
            this["PWD"] = connectionObject.PWD;
            this["AdminId"] = connectionObject.AdminId;
        }

        private void SetConnectionObjectProperty(SnelstartConnectionObject snelstartConnectionObject, string propertyName)
        {

            var propertyInfo = typeof(SnelstartConnectionObject).GetProperty(propertyName);
            var propValue = (string)this[propertyName];
            // A key that is present but empty is stored as "", never as null.
            if (string.IsNullOrEmpty(propValue))
            {
                propertyInfo.SetValue(snelstartConnectionObject, "");
            }
            else
            {
                propertyInfo.SetValue(snelstartConnectionObject, propValue);
            }
        }

        private void RetrieveAndSetConnectionProperty(SnelstartConnectionObject snelstartConnectionObject, string propertyName)
        {
            // ShouldSerialize is true only when the key exists in the builder; key lookup ignores
            // case.
            if (ShouldSerialize(propertyName))
            {
                SetConnectionObjectProperty(snelstartConnectionObject, propertyName);
            }
        }

        /// <summary>
        /// Lets code using the interface read and set the base ConnectionString, which re-parses
        /// the keys.
        /// </summary>
        string IConnectionStringBuilder<SnelstartConnectionObject>.ConnectionString { get => ConnectionString; set => ConnectionString = value; }
    }
}

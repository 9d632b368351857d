/*
 * Converts between the key/value connection string and an AfasProfitConnectionObject.
 * SetConnectionObject writes the six properties under keys named like the properties, joining
 * Tables with commas. GetConnectionObject starts from a new object's defaults and overwrites only
 * the properties whose keys are present, splitting Tables back into a list. Property names double
 * as key names and are resolved by reflection, so renaming a property breaks the copy.
 */
using galvotor.Library.DataProviders.Base;
using System;
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
    public partial class AfasProfitConnectionStringBuilder : DbConnectionStringBuilder
    {
        public const String _PropModeFileKey = "file";
        public const String _PropModeWebKey = "web";

        public AfasProfitConnectionStringBuilder() : base()
        {
        }

        public AfasProfitConnectionObject GetConnectionObject()
        {
            AfasProfitConnectionObject afasProfitConnectionObject = new AfasProfitConnectionObject();

            SerializeToObject(afasProfitConnectionObject, "Mode");
            SerializeToObject(afasProfitConnectionObject, "File");
            SerializeToObject(afasProfitConnectionObject, "Server");
            SerializeToObject(afasProfitConnectionObject, "Tables");
            SerializeToObject(afasProfitConnectionObject, "Token");
            SerializeToObject(afasProfitConnectionObject, "PageSize");

            return afasProfitConnectionObject;
        }

        public void SetConnectionObject(AfasProfitConnectionObject afasProfitConnectionObject)
        {
            this["Mode"] = afasProfitConnectionObject.Mode;
            this["File"] = afasProfitConnectionObject.File;
            this["Server"] = afasProfitConnectionObject.Server;
            // A null Tables list stores a null value, which removes the key, so a later
            // GetConnectionObject keeps the default table list.
            this["Tables"] = afasProfitConnectionObject.Tables == null ? null : String.Join(",", afasProfitConnectionObject.Tables);
            this["Token"] = afasProfitConnectionObject.Token;
            this["PageSize"] = afasProfitConnectionObject.PageSize;
        }

        private void SerializeToObject(AfasProfitConnectionObject afasProfitConnectionObject, String propName)
        {
            // Keys absent from the builder leave the object's default value in place.
            if (ShouldSerialize(propName))
            {
                if (propName == "Tables")
                {
                    SerializeToObject(afasProfitConnectionObject, propName, ',');
                }
                else
                {
                    SetValueFromConnectionString(afasProfitConnectionObject, propName);
                }
            }
        }

        private void SetValueFromConnectionString(AfasProfitConnectionObject afasProfitConnectionObject, String propName)
        {
            var prop = typeof(AfasProfitConnectionObject).GetProperty(propName);
            // The cast expects a string value; values parsed from a connection string, or set
            // through SetConnectionObject, are strings.
            String val = (String)this[propName];
            prop.SetValue(afasProfitConnectionObject, val);
        }

        private void SerializeToObject(AfasProfitConnectionObject afasProfitConnectionObject, String propName, Char ind)
        {
            // Example: "APP.Wnd, APP.Fld,," becomes APP.Wnd and APP.Fld, because empty and blank
            // pieces are dropped and the rest are trimmed.
            var arrStr = this[propName]?.ToString().Split(ind).Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).ToList();
            var prop = typeof(AfasProfitConnectionObject).GetProperty(propName);

            if (arrStr != null)
                prop.SetValue(afasProfitConnectionObject, arrStr);
        }
    }

}

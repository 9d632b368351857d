using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.Excel
{
    /// <summary>
    ///     Provides a <see cref="DbConnectionStringBuilder"/> for the Excel connection object.
    /// </summary>
    public class ExcelConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>
        ///     Gets an instance of the <see cref="ExcelConnectionObject"/> type matching the state of this object.
        /// </summary>
        public ExcelConnectionObject GetExcelConnectionObject()
        {
            var connectionObject = new ExcelConnectionObject();

            SetValue(connectionObject, "Locations");
            return connectionObject;
        }
        /// <summary>
        ///     Sets the state of this object to that contained withing an instance of the <see cref="ExcelConnectionObject"/>
        ///     type.
        /// </summary>
        public void SetExcelConnectionObject(ExcelConnectionObject connectionObject)
        {
            // Locations are stored as one pipe-separated value, so a path containing "|" would
            // split into two entries when read back.
            this["Locations"] = string.Join("|", connectionObject.FileLocations);
        }

        void SetValue(ExcelConnectionObject connectionObject, string key)
        {
            // A builder without a Locations key leaves the object with an empty list instead of
            // failing.
            if (!this.ShouldSerialize(key))
                return;

            if (key == "Locations")
                SetFileLocationsValue(connectionObject);
        }
        void SetFileLocationsValue(ExcelConnectionObject connectionObject)
        {
            // Blank segments from doubled or trailing pipes are dropped and each path is trimmed,
            // so "a.xlsx| |b.xls " yields two entries.
            var fileLocations = this["Locations"]?.ToString().Split('|').Where(l => !string.IsNullOrEmpty(l.Trim()))
                .Select(l => l.Trim());
            if (fileLocations != null)
                connectionObject.FileLocations.AddRange(fileLocations);
        }
    }
}

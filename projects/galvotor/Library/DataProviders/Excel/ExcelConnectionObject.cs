using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Excel
{
    /// <summary>
    ///     Provides an object that can be used to pass to a <see cref="ExcelConnectionStringBuilder"/>.
    /// </summary>
    public class ExcelConnectionObject
    {
        /// <summary>
        ///     Gets the file locations contained within this object.
        /// </summary>
        public List<string> FileLocations
        {
            get { return m_FileLocations; }
        }
        /// <summary>
        /// The list is created once and never replaced, so callers fill it through FileLocations
        /// rather than assigning a new list.
        /// </summary>
        List<string> m_FileLocations = new List<string>();
    }
}

using System.Collections.Generic;

namespace galvotor.Library.BaseObjects
{
    /// <summary>
    /// A list of source fields, such as the fields one result concerns.
    /// </summary>
    public class ListSourceFieldDescription : List<SourceFieldDescription>
    {
        public ListSourceFieldDescription()
        {
        }
    }
}

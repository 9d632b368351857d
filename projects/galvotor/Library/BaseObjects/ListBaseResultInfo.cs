using System.Collections.Generic;

namespace galvotor.Library.BaseObjects
{
    /// <summary>
    /// A list of result sets, one per validated object.
    /// </summary>
    public class ListBaseResultInfo : List<BaseResultInfo>
    {
        public ListBaseResultInfo()
        {
        }
    }
}

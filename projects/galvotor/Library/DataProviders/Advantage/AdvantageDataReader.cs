using System.Data;
using galvotor.Library.DataReaders;

namespace galvotor.Library.DataProviders.Advantage
{
    /// <summary>
    /// The reader handed out for an Advantage command: the client's reader, passed through.
    /// </summary>
    public class AdvantageDataReader : DataReaderWrapper
    {
        public AdvantageDataReader(IDataReader dataReader) : base(dataReader)
        {
        }
    }
}

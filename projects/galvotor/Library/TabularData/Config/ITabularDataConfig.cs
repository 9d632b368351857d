/*
 * A configuration contract with one settable flag, AssertAnyTableExists, for tabular data.
 */
namespace galvotor.Library.TabularData.Config
{
    public interface ITabularDataConfig
    {
        bool AssertAnyTableExists { get; set; }
    }
}

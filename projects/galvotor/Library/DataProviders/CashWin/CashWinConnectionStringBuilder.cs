using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.CashWin
{
    /// <summary>
    /// Binds the generic base builder to the CashWin settings object; the keys are its DataMember
    /// names.
    /// </summary>
    public class CashWinConnectionStringBuilder : BaseDbConnectionStringBuilder<CashWinConnectionObject>
    {
        public CashWinConnectionStringBuilder()
        {
        }
    }
}

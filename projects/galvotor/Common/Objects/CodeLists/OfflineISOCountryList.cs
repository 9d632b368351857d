
/*
 * A country code list whose constructor clears the inherited _Values collection, leaving it
 * without entries.
 */
namespace galvotor.Common.Objects.CodeLists
{
	public class OfflineISOCountryList : BaseCodeList<OfflineISOCountry>
	{
		public const string Code3NotAvailable = "";

		public OfflineISOCountryList()
		{
			InitList();
		}

		protected void InitList()
		{
			_Values.Clear();
		}
	}
}

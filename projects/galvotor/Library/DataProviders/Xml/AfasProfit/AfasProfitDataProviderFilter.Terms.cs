/*
 * One filter term; the reader appends each as And[FieldId] Operator "Value", dropping Value for
 * IsEmpty and IsNotEmpty.
 */
namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
	public class AfasProfitDataProviderFilter
	{
		public string FieldId { get; set; }
		public string Operator { get; set; }
		public string Value { get; set; }
	}
}

/*
 * Carries one parsed WHERE condition from GetReader: the field ID, an operator keyword such as eq
 * or starts_with, and the value.
 */
using galvotor.Library.DataProviders.Base;
using System;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
    public class AfasProfitDataProviderFilter
    {
        public String FieldId { get; set; }
        public String Operator { get; set; }
        public String Value { get; set; }

        public AfasProfitDataProviderFilter()
        { }
    }
}

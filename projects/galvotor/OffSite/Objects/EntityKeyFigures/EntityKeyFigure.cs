/*
 * Mutable value type bundling a nullable count and five nullable decimal figures; a default
 * instance holds null in every field.
 */
using JetBrains.Annotations;
using System.ComponentModel.DataAnnotations;

namespace galvotor.OffSite.Objects.EntityKeyFigures
{
    [PublicAPI]
    public struct EntityKeyFigure
    {
        public int? Count;
        public decimal? OutstandingBC;
        public decimal? InvoiceBC;
        public decimal? ProfitLoss;
        public decimal? Balance;
        public decimal? Stock;
    }
}

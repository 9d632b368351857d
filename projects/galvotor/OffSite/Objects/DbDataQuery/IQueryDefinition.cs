/*
 * Base query definition extended by the reader and enumerable definitions, holding the data type
 * plus two settable flags.
 */
using JetBrains.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public interface  IQueryDefinition
    {
        Type DataType { get; set; }
        bool AddToEntities { get; set; }
        bool IsPersisted { get; set; }
    }
}

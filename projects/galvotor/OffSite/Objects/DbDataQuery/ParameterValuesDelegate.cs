/*
 * Delegate type that returns a list of CommandParameter values when invoked.
 */
using galvotor.Library.DataProviders;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public delegate IList<CommandParameter> ParameterValuesDelegate();
}

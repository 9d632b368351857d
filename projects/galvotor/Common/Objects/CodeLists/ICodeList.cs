/*
 * Describe a list of code values. ICodeList looks a value up by its string key or lists all values
 * as ICodeListObject. ICodeList<T> adds a dictionary of typed items keyed by string.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Common.Objects.CodeLists
{
    public interface ICodeList
    {
        Type ListType { get; }

        object GetValueFromKey(string key);
        IEnumerable<ICodeListObject> GetValues();

        bool AllowIsNotMapped { get; }
    }

    public interface ICodeListObject
    {
        string Id { get; }
        string GetDescription();
    }

    public interface ICodeList<T> : ICodeList
        where T: ICodeListObject
    {
        Dictionary<string, T>  Values { get; }
    }
}

/*
 * Declares the contracts for the browsed object tree and for host callbacks. Databases hold
 * schemas, schemas hold tables and views, and tables and views hold columns, each with a settable
 * link back to its parent. Every node carries a TechnicalName. The context interface passes UI and
 * OAuth behaviour in as delegates the host assigns, so a provider calls back into the host through
 * them.
 */
using System;
using System.Collections.Generic;


namespace galvotor.Library.DataProviders
{
    public interface IDataProviderContext
    {
        /// <summary>
        /// This is a delegate rather than a flag, so the answer is read each time it is invoked.
        /// </summary>
        Func<bool> HasNoUI { get; set; }
        Func<string, string, string, string> OAuthShowAuthorizationDialog { get; set; }
        Action<string, string> OAuthTokenUpdated { get; set; }
        Func<string, string> OAuthCurrentToken { get; set; }
        Func<string, bool> OAuthResetToken { get; set; }
    }

    public interface IDataProviderObject
    {
        string TechnicalName
        {
            get;
        }
    }

    public interface IDataProviderTestConnectionResponse
    {
        bool Success { get; }
        string Message { get; }
        Exception Exception { get; }
    }

    public interface IDataProviderSchema : IDataProviderObject
    {
        string Name { get; set; }
        IEnumerable<IDataProviderTable> Tables { get; set; }
        IEnumerable<IDataProviderView> Views { get; set; }
        IDataProviderDatabase Database { get; set; }
    }

    public interface IDataProviderDatabase : IDataProviderObject
    {
        string Name { get; set; }
        IEnumerable<IDataProviderSchema> Schemas { get; set; }
        IDataProvider DataProvider { get; set; }
    }

    public interface IDataProviderFixedLengthColumn : IDataProviderColumn, IDataProviderObject
    {
        int LineNumber { get; set; }
        int StartPosition { get; set; }
        int Length { get; set; }
    }

    public interface IDataProviderTableOrView : IDataProviderObject
    {
        string Name { get; set; }
        string FullyQualifiedName { get; set; }
        IDataProviderSchema ParentSchema { get; set; }
        IEnumerable<IDataProviderColumn> Columns { get; set; }
    }
}

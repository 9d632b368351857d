/*
 * Models the default schema that CashWinDataProviderDatabase creates. Name and parent database are
 * stored as assigned, while Tables and Views build new empty lists on each read. Their setters,
 * and TechnicalName, throw NotImplementedException.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.CashWin
{
    public class CashWinDataProviderSchema : IDataProviderSchema
    {

        private string name;
        private List<IDataProviderTable> tables;
        private IDataProviderDatabase parentDatabase;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public IEnumerable<IDataProviderTable> Tables
        {
            get
            {
                // Each read stores a new empty list in the field and returns it. A list from one
                // read is not the one a later read returns, so anything a caller adds to an
                // earlier result is gone from the field.
                tables = new List<IDataProviderTable>();
                return tables;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IDataProviderView> Views
        {
            get
            {
                // Like Tables, this yields a new empty list per read, but it keeps nothing in a
                // field.
                return new List<IDataProviderView>();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IDataProviderDatabase Database
        {
            get
            {
                return parentDatabase;
            }
            set
            {
                parentDatabase = value;
            }
        }

        public string TechnicalName
        {
            get
            {
                // Reading this throws, unlike the column, database and table types, which return
                // Name. Code that walks schemas generically must not read TechnicalName here.
                throw new NotImplementedException();
            }
        }
    }
}

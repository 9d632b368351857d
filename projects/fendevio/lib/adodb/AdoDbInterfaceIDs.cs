/*
 * Holds the two interface IDs used to ask an ADO connection object for its construction
 * interfaces.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.lib.adodb
{
    public static class AdoDbInterfaceIDs
    {
        public static readonly Guid IID_ADOConnectionConstruction15 = new Guid(1302, 0, 16, 128, 0, 0, 170, 0, 109, 46, 164);
        public static readonly Guid IID_ADOConnectionConstruction = new Guid(1361, 0, 16, 128, 0, 0, 170, 0, 109, 46, 164);
    }
}

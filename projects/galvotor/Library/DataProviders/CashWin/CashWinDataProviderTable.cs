/*
 * Describes a CashWin table for the data-provider layer: name and availability as stored state, a
 * source file attached through an internal method, and a fixed column layout. Columns builds 47
 * CashWinDataProviderColumn objects on every read, each pointing back at this table, with ordinals
 * 0 to 46 in array order. Each column's CLR type comes from MyGetTypeFromCashWinAbbreviation. That
 * method splits a StringTable string on colons and maps the lowercased second segment to bool,
 * double?, DateTime?, int?, long?, string or decimal?. A type segment it does not know makes the
 * whole Columns read throw.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.CashWin.Objects;

namespace galvotor.Library.DataProviders.CashWin
{
    /// <summary>
    /// Unlike the schema type, this table returns Name for TechnicalName. Its Columns are a fixed
    /// list that does not read the source file.
    /// </summary>
    public class CashWinDataProviderTable : IDataProviderTable
    {

        /// <summary>
        /// Written only through SetSourceFile and read only by the SourceFile getter in this class,
        /// so the column layout never depends on it.
        /// </summary>
        private CashFile sourceFile;
        /// <summary>
        /// Backs both Name and FullyQualifiedName, so both return the same value, and TechnicalName
        /// follows it as well.
        /// </summary>
        private string name;
        /// <summary>
        /// IsUnavailable and UnavailableReason are independent fields. Setting one neither changes
        /// nor requires the other, so a reason can be present while the flag is false.
        /// </summary>
        private bool isUnavailable;
        private string unavailableReason;
        /// <summary>
        /// Back-reference stored as given. The table does not add itself to the schema, whose
        /// Tables getter returns an empty list on every read.
        /// </summary>
        private IDataProviderSchema parentSchema;

        /// <summary>
        /// Public read-only view of the attached file. It returns whatever SetSourceFile last
        /// stored, and there is no public setter.
        /// </summary>
        public CashFile SourceFile {
            get
            {
                return sourceFile;
            }
        }

        /// <summary>
        /// Internal, so only code in the same assembly can attach the file. Each call overwrites
        /// the previous value, including with null.
        /// </summary>
        internal void SetSourceFile(CashFile file)
        {
            this.sourceFile = file;
        }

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

        /// <summary>
        /// Returns the same name field as Name, so the value is never qualified with schema or
        /// database names. Assigning it throws NotImplementedException, which means the value can
        /// only be changed through Name.
        /// </summary>
        public string FullyQualifiedName
        {
            get
            {
                return name;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Plain flag. Nothing in this class reads it, so Columns still returns the full layout for
        /// a table marked unavailable.
        /// </summary>
        public bool IsUnavailable
        {
            get
            {
                return isUnavailable;
            }
            set
            {
                isUnavailable = value;
            }
        }

        public string UnavailableReason
        {
            get
            {
                return unavailableReason;
            }
            set
            {
                unavailableReason = value;
            }
        }

        /// <summary>
        /// Plain stored reference with no check that the schema belongs to the same database.
        /// </summary>
        public IDataProviderSchema ParentSchema
        {
            get
            {
                return parentSchema;
            }
            set
            {
                parentSchema = value;
            }
        }

        /// <summary>
        /// Each read allocates a new array and 47 new column objects and calls the type mapper 47
        /// times. Two reads therefore return different instances that are not equal by reference,
        /// and setting a property on a column from one read does not affect the next read.
        /// </summary>
        public IEnumerable<IDataProviderColumn> Columns
        {
            get
            {
                // Array index and Ordinal agree for every element. ID is first with Ordinal 0, and
                // StatusOhneAbstimmung is last with Ordinal 46, giving 47 columns. Each DataType
                // is resolved while the initializer runs, so one abbreviation the mapper does not
                // know throws before any array is returned, and no partial list is produced.
                return new CashWinDataProviderColumn[]
                {
                    new CashWinDataProviderColumn()
                    {
                        // Every column gets this table as ParentColumnHolder. Names are set as
                        // literal strings, and each column's TechnicalName returns its Name, so
                        // these literals are also the technical names.
                        ParentColumnHolder = this,
                        Ordinal = 0,
                        Name = "ID",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(039590611)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 1,
                        Name = "Verwendungszweck",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-586994236)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 2,
                        Name = "Verwendungszweck (indiziert)",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1949353351)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 3,
                        Name = "Verwendungszweck 2",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-984022242)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 4,
                        Name = "Verwendungszweck 3",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-984022112)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 5,
                        Name = "Verwendungszweck 4",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-984022113)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 6,
                        Name = "Verwendungszweck 5",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-984022114)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 7,
                        Name = "Verwendungszweck 6",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-984022115)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 8,
                        Name = "Art",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-390845007)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 9,
                        Name = "Art_digital",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1719597741)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 10,
                        Name = "Vorgang",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(69948556)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 11,
                        Name = "KWBezug",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-112954369)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 12,
                        Name = "KWBezug_digital",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1286528544)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 13,
                        Name = "ArtText",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(250197548)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 14,
                        Name = "VorgangText",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1305259958)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 15,
                        Name = "Bezug",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1570518176)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 16,
                        Name = "Bezug_digital",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(145853024)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 17,
                        Name = "Betrag",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-2123350501)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 18,
                        Name = "Betrag_digital",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-1785687323)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 19,
                        Name = "Währung",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1683776631)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 20,
                        Name = "ML_Status",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(554445776)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 21,
                        Name = "ML_Abstimmung",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(923297392)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 22,
                        Name = "ML_Merkmal1",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297721)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 23,
                        Name = "ML_Merkmal2",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297722)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 24,
                        Name = "ML_Merkmal3",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297723)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 25,
                        Name = "ML_Merkmal4",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297724)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 26,
                        Name = "ML_Merkmal5",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297725)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 27,
                        Name = "ML_Merkmal6",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297726)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 28,
                        Name = "ML_Merkmal7",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297727)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 29,
                        Name = "ML_Merkmal8",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297728)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 30,
                        Name = "ML_Merkmal9",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297729)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 31,
                        Name = "ML_Merkmal10",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1542654259)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 32,
                        Name = "ML_Merkmal11",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(1150297731)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 33,
                        Name = "ML_Merkmal12",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-439514760)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 34,
                        Name = "ML_Merkmal13",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-439514759)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 35,
                        Name = "ML_Merkmal14",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-439514758)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 36,
                        Name = "ML_Merkmal15",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-439514757)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 37,
                        Name = "ML_Merkmal16",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(220495608)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 38,
                        Name = "ML_Merkmal17",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(220495607)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 39,
                        Name = "ML_Merkmal18",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(220495606)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 40,
                        Name = "ML_Merkmal19",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(220495605)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 41,
                        Name = "ML_Merkmal20",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(220495604)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 42,
                        Name = "ML_Merkmal21",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-1792748743)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 43,
                        Name = "Import_Kennung",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(586926427)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 44,
                        Name = "Import_Kennung_Extern",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-627977883)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 45,
                        Name = "IstPrognose",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(-1499179246)),
                    },
                    new CashWinDataProviderColumn()
                    {
                        ParentColumnHolder = this,
                        Ordinal = 46,
                        Name = "StatusOhneAbstimmung",
                        DataType = MyGetTypeFromCashWinAbbreviation(global::StringTable.Get(784502740)),
                    },
                };
            }
            // Assigning Columns throws NotImplementedException, so the layout comes only from the
            // getter.
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Turns a colon-separated abbreviation into a CLR type using only its second segment. Only
        /// bool comes back as a non-nullable type. The other value types come back as
        /// Nullable&lt;T&gt;, and text comes back as string, so every column except bool ones can
        /// hold null.
        /// </summary>
        private Type MyGetTypeFromCashWinAbbreviation(string abbreviation)
        {
            // The input needs at least one colon: with none, parts has one element and parts[1]
            // throws IndexOutOfRangeException. For input shaped a:B:c, only B is used, and a and
            // anything after the second colon are ignored.
            var parts = abbreviation.Split(':');
            // Lowercasing applies only to the input. Each StringTable value is compared as
            // returned, using ordinal string equality through ==. For example, a segment B becomes
            // b before any comparison.
            var type = parts[1].ToLower();
            // Cases are tried top to bottom, and the first equal string wins. There are 32 cases:
            // nine lead to DateTime?, twelve to string, six to decimal?, two to int?, and one each
            // to bool, double? and long?.
            switch (type)
            {
                // This is the only mapping to a non-nullable type, so bool columns are the only
                // ones whose type cannot hold null.
                case var mtc when mtc == global::StringTable.Get(-672724515):
                    return typeof(bool);
                case var mtc when mtc == global::StringTable.Get(-672724533):
                    return typeof(double?);
                // This case and the next eight all return DateTime?. They differ only in the type
                // segment they accept.
                case var mtc when mtc == global::StringTable.Get(-672724682):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724701):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724720):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724707):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724723):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724615):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724632):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724652):
                    return typeof(DateTime?);
                case var mtc when mtc == global::StringTable.Get(-672724671):
                    return typeof(DateTime?);
                // Two type segments map to int?, and the case after them maps to long?, which
                // keeps 64-bit integers distinct from 32-bit ones.
                case var mtc when mtc == global::StringTable.Get(-672724816):
                    return typeof(int?);
                case var mtc when mtc == global::StringTable.Get(-672724804):
                    return typeof(int?);
                case var mtc when mtc == global::StringTable.Get(-672724826):
                    return typeof(long?);
                // This case and the eleven that follow all return string.
                case var mtc when mtc == global::StringTable.Get(-672724845):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724834):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724849):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724746):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724766):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724783):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724774):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724791):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724937):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724948):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724963):
                    return typeof(string);
                case var mtc when mtc == global::StringTable.Get(-672724984):
                    return typeof(string);
                // The last six cases return decimal?, which is separate from the single double?
                // case above.
                case var mtc when mtc == global::StringTable.Get(-672724876):
                    return typeof(decimal?);
                case var mtc when mtc == global::StringTable.Get(-672724886):
                    return typeof(decimal?);
                case var mtc when mtc == global::StringTable.Get(-672724904):
                    return typeof(decimal?);
                case var mtc when mtc == global::StringTable.Get(-672724922):
                    return typeof(decimal?);
                case var mtc when mtc == global::StringTable.Get(-672724063):
                    return typeof(decimal?);
                case var mtc when mtc == global::StringTable.Get(-672724072):
                    return typeof(decimal?);
                // Any segment not matched above throws NotImplementedException. Because Columns
                // resolves every type inside its initializer, this aborts the whole Columns read
                // rather than skipping one column.
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Returns Name unchanged, the same as the column and database types do.
        /// </summary>
        public string TechnicalName
        {
            get
            {
                return Name;
            }
        }
    }
}

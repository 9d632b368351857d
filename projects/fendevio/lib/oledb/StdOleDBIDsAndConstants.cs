/*
 * Holds fixed identifiers used to talk to OLE DB providers. Column identifiers are tagDBID values,
 * each built from a shared GUID and a small number. Property identifiers are uint constants,
 * grouped in nested classes, and each class carries the Guid of the property set its constants
 * belong to. Callers pick a nested class, send its PROPSET together with one of its constants, and
 * compare column identifiers by both GUID and number. The Guid and tagDBID fields are static
 * readonly, so each is built once when its class is first used, while the uint values are const
 * and are copied into calling code at compile time.
 */
using System;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Standard column identifiers. Each pairs a GUID with a number, and both parts identify the
    /// column.
    /// </summary>
    public static class StdDBID
    {
        /// <summary>
        /// Built from a null name.
        /// </summary>
        public readonly static tagDBID DB_NULLID = new tagDBID(null);
        /// <summary>
        /// These numbers must match what providers use; changing one silently asks for a different
        /// column.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_IDNAME = new tagDBID(DBGuid.DBCIDGUID, 2);
        /// <summary>
        /// Every entry from here to DBCOLUMN_KEYCOLUMN uses DBGuid.DBCIDGUID, so only the number
        /// tells them apart. Giving one entry another entry's number makes both fields identify the
        /// same column. The entries are listed in ascending number order.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_NAME = new tagDBID(DBGuid.DBCIDGUID, 3);
        public readonly static tagDBID DBCOLUMN_NUMBER = new tagDBID(DBGuid.DBCIDGUID, 4);
        public readonly static tagDBID DBCOLUMN_TYPE = new tagDBID(DBGuid.DBCIDGUID, 5);
        /// <summary>
        /// Number 6 also has no entry. PRECISION is 7 even though it directly follows TYPE at 5, so
        /// an entry's number cannot be worked out from its position in the list.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_PRECISION = new tagDBID(DBGuid.DBCIDGUID, 7);
        public readonly static tagDBID DBCOLUMN_SCALE = new tagDBID(DBGuid.DBCIDGUID, 8);
        public readonly static tagDBID DBCOLUMN_FLAGS = new tagDBID(DBGuid.DBCIDGUID, 9);
        public readonly static tagDBID DBCOLUMN_BASECOLUMNNAME = new tagDBID(DBGuid.DBCIDGUID, 10);
        public readonly static tagDBID DBCOLUMN_BASETABLENAME = new tagDBID(DBGuid.DBCIDGUID, 11);
        public readonly static tagDBID DBCOLUMN_COLLATINGSEQUENCE = new tagDBID(DBGuid.DBCIDGUID, 12);
        public readonly static tagDBID DBCOLUMN_COMPUTEMODE = new tagDBID(DBGuid.DBCIDGUID, 13);
        public readonly static tagDBID DBCOLUMN_DEFAULTVALUE = new tagDBID(DBGuid.DBCIDGUID, 14);
        public readonly static tagDBID DBCOLUMN_DOMAINNAME = new tagDBID(DBGuid.DBCIDGUID, 15);
        public readonly static tagDBID DBCOLUMN_HASDEFAULT = new tagDBID(DBGuid.DBCIDGUID, 16);
        public readonly static tagDBID DBCOLUMN_ISAUTOINCREMENT = new tagDBID(DBGuid.DBCIDGUID, 17);
        public readonly static tagDBID DBCOLUMN_ISCASESENSITIVE = new tagDBID(DBGuid.DBCIDGUID, 18);
        /// <summary>
        /// Numbers are not contiguous; 19, 22 and 25 to 28 have no entry here.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_ISSEARCHABLE = new tagDBID(DBGuid.DBCIDGUID, 20);
        public readonly static tagDBID DBCOLUMN_ISUNIQUE = new tagDBID(DBGuid.DBCIDGUID, 21);
        /// <summary>
        /// BASECATALOGNAME and BASESCHEMANAME take 23 and 24, so they come after ISUNIQUE at 21 in
        /// number order, even though their names would sort earlier.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_BASECATALOGNAME = new tagDBID(DBGuid.DBCIDGUID, 23);
        public readonly static tagDBID DBCOLUMN_BASESCHEMANAME = new tagDBID(DBGuid.DBCIDGUID, 24);
        public readonly static tagDBID DBCOLUMN_GUID = new tagDBID(DBGuid.DBCIDGUID, 29);
        public readonly static tagDBID DBCOLUMN_PROPID = new tagDBID(DBGuid.DBCIDGUID, 30);
        public readonly static tagDBID DBCOLUMN_TYPEINFO = new tagDBID(DBGuid.DBCIDGUID, 31);
        public readonly static tagDBID DBCOLUMN_DOMAINCATALOG = new tagDBID(DBGuid.DBCIDGUID, 32);
        public readonly static tagDBID DBCOLUMN_DOMAINSCHEMA = new tagDBID(DBGuid.DBCIDGUID, 33);
        public readonly static tagDBID DBCOLUMN_DATETIMEPRECISION = new tagDBID(DBGuid.DBCIDGUID, 34);
        public readonly static tagDBID DBCOLUMN_NUMERICPRECISIONRADIX = new tagDBID(DBGuid.DBCIDGUID, 35);
        public readonly static tagDBID DBCOLUMN_OCTETLENGTH = new tagDBID(DBGuid.DBCIDGUID, 36);
        public readonly static tagDBID DBCOLUMN_COLUMNSIZE = new tagDBID(DBGuid.DBCIDGUID, 37);
        public readonly static tagDBID DBCOLUMN_CLSID = new tagDBID(DBGuid.DBCIDGUID, 38);
        public readonly static tagDBID DBCOLUMN_MAYSORT = new tagDBID(DBGuid.DBCIDGUID, 39);
        public readonly static tagDBID DBCOLUMN_BASETABLEVERSION = new tagDBID(DBGuid.DBCIDGUID, 40);
        /// <summary>
        /// KEYCOLUMN, at 41, is the highest DBCIDGUID number here. A new DBCIDGUID entry with a
        /// higher number goes after this line to keep the list in ascending order.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_KEYCOLUMN = new tagDBID(DBGuid.DBCIDGUID, 41);
        /// <summary>
        /// Uses the same number 2 as DBCOLUMN_IDNAME but a different GUID, so comparisons must
        /// check the GUID as well as the number.
        /// </summary>
        public readonly static tagDBID DBCOLUMN_SELFBOOKMARK = new tagDBID(DBGuid.DBCOL_SPECIALCOL, 2);
    }

    /// <summary>
    /// Property identifiers grouped by property set. A property ID only has meaning together with
    /// its set's GUID; the same number can name unrelated properties in different sets.
    /// </summary>
    public static class StdPropID
    {
        /// <summary>
        /// These GUIDs name whole groups and carry no property IDs of their own; they differ from
        /// the PROPSET GUIDs of the nested classes below.
        /// </summary>
        public readonly static Guid DBINITALL = new Guid("c8b522ca-5cf3-11ce-ade5-00aa0044773d");
        /// <summary>
        /// These four strings and DBINITALL differ from one another, and from the five PROPSET
        /// strings, only in the last two characters of their first group. A one-character slip
        /// therefore still parses as a well-formed GUID, but it names a different set.
        /// </summary>
        public readonly static Guid DATASOURCEALL = new Guid("c8b522c0-5cf3-11ce-ade5-00aa0044773d");
        public readonly static Guid DATASOURCEINFOALL = new Guid("c8b522c1-5cf3-11ce-ade5-00aa0044773d");
        public readonly static Guid SESSIONALL = new Guid("c8b522c7-5cf3-11ce-ade5-00aa0044773d");
        /// <summary>
        /// Guid equality compares all 16 bytes, so none of these group values is equal to any
        /// PROPSET value below, even though the strings look alike.
        /// </summary>
        public readonly static Guid ROWSETALL = new Guid("c8b522c2-5cf3-11ce-ade5-00aa0044773d");

        /// <summary>
        /// Initialization properties; IDs are unsigned 32-bit values.
        /// </summary>
        public static class Init
        {
            /// <summary>
            /// The set GUID to send with every ID in this class.
            /// </summary>
            public readonly static Guid PROPSET = new Guid("c8b522bc-5cf3-11ce-ade5-00aa0044773d");
            /// <summary>
            /// Entries are sorted by name, not value, so scan the whole class before adding an ID
            /// to avoid reusing a number.
            /// </summary>
            public const uint DBPROP_AUTH_CACHE_AUTHINFO = 5;
            /// <summary>
            /// These IDs are const, so each caller gets the number compiled into its own code. A
            /// changed value here reaches another assembly only after that assembly is rebuilt.
            /// </summary>
            public const uint DBPROP_AUTH_ENCRYPT_PASSWORD = 6;
            public const uint DBPROP_AUTH_INTEGRATED = 7;
            public const uint DBPROP_AUTH_MASK_PASSWORD = 8;
            public const uint DBPROP_AUTH_PASSWORD = 9;
            public const uint DBPROP_AUTH_PERSIST_ENCRYPTED = 10;
            public const uint DBPROP_AUTH_PERSIST_SENSITIVE_AUTHINFO = 11;
            public const uint DBPROP_AUTH_USERID = 12;
            /// <summary>
            /// The INIT_ values jump from the AUTH_ block's 5 to 12 up to 200, then move up and
            /// down. For example, BINDFLAGS at 270 is listed before CATALOG at 233, so no value can
            /// be guessed from its neighbours.
            /// </summary>
            public const uint DBPROP_INIT_ASYNCH = 200;
            public const uint DBPROP_INIT_BINDFLAGS = 270;
            public const uint DBPROP_INIT_CATALOG = 233;
            /// <summary>
            /// DATASOURCE, HWND, IMPERSONATION_LEVEL, LOCATION, MODE, PROMPT, PROTECTION_LEVEL and
            /// TIMEOUT hold the consecutive values 59 to 66, although other entries sit between
            /// them in the list.
            /// </summary>
            public const uint DBPROP_INIT_DATASOURCE = 59;
            public const uint DBPROP_INIT_GENERALTIMEOUT = 284;
            public const uint DBPROP_INIT_HWND = 60;
            public const uint DBPROP_INIT_IMPERSONATION_LEVEL = 61;
            public const uint DBPROP_INIT_LCID = 186;
            public const uint DBPROP_INIT_LOCATION = 62;
            public const uint DBPROP_INIT_LOCKOWNER = 271;
            public const uint DBPROP_INIT_MODE = 63;
            public const uint DBPROP_INIT_OLEDBSERVICES = 248;
            public const uint DBPROP_INIT_PROMPT = 64;
            public const uint DBPROP_INIT_PROTECTION_LEVEL = 65;
            public const uint DBPROP_INIT_PROVIDERSTRING = 160;
            /// <summary>
            /// TIMEOUT (66) and GENERALTIMEOUT (284) are separate IDs with unrelated numbers, so
            /// picking the wrong constant asks for a different property.
            /// </summary>
            public const uint DBPROP_INIT_TIMEOUT = 66;
        }

        /// <summary>
        /// Data source properties, paired with this class's PROPSET.
        /// </summary>
        public static class DataSource
        {
            public readonly static Guid PROPSET = new Guid("c8b522ba-5cf3-11ce-ade5-00aa0044773d");
            /// <summary>
            /// DataSource and Information each have their own PROPSET. CURRENTCATALOG must
            /// therefore be sent with DataSource.PROPSET, not Information.PROPSET, even though both
            /// classes describe the data source.
            /// </summary>
            public const uint DBPROP_CURRENTCATALOG = 37;
            public const uint DBPROP_MULTIPLECONNECTIONS = 237;
            public const uint DBPROP_RESETDATASOURCE = 247;
        }

        /// <summary>
        /// Data source information properties, paired with this class's PROPSET.
        /// </summary>
        public static class Information
        {
            public readonly static Guid PROPSET = new Guid("c8b522bb-5cf3-11ce-ade5-00aa0044773d");
            /// <summary>
            /// Information is the largest set here, and its DBPROP and MDPROP entries together must
            /// not repeat a number. Search by value, not by name, before adding one.
            /// </summary>
            public const uint DBPROP_ACTIVESESSIONS = 3;
            public const uint DBPROP_ALTERCOLUMN = 245;
            /// <summary>
            /// ASYNCTXNABORT (168) and ASYNCTXNCOMMIT (4) sit next to each other in the list but
            /// are far apart in value.
            /// </summary>
            public const uint DBPROP_ASYNCTXNABORT = 168;
            public const uint DBPROP_ASYNCTXNCOMMIT = 4;
            public const uint DBPROP_BYREFACCESSORS = 120;
            public const uint DBPROP_CATALOGLOCATION = 22;
            public const uint DBPROP_CATALOGTERM = 23;
            public const uint DBPROP_CATALOGUSAGE = 24;
            public const uint DBPROP_COLUMNDEFINITION = 32;
            public const uint DBPROP_COMSERVICES = 285;
            public const uint DBPROP_CONCATNULLBEHAVIOR = 36;
            public const uint DBPROP_CONNECTIONSTATUS = 244;
            /// <summary>
            /// DATASOURCENAME here (38) and Init.DBPROP_INIT_DATASOURCE (59) are different IDs in
            /// different sets. Each must go with its own class's PROPSET.
            /// </summary>
            public const uint DBPROP_DATASOURCENAME = 38;
            public const uint DBPROP_DATASOURCEREADONLY = 39;
            public const uint DBPROP_DATASOURCE_TYPE = 251;
            public const uint DBPROP_DBMSNAME = 40;
            public const uint DBPROP_DBMSVER = 41;
            public const uint DBPROP_DSOTHREADMODEL = 169;
            public const uint DBPROP_GENERATEURL = 273;
            public const uint DBPROP_GROUPBY = 44;
            public const uint DBPROP_HETEROGENEOUSTABLES = 45;
            public const uint DBPROP_IDENTIFIERCASE = 46;
            public const uint DBPROP_MAXINDEXSIZE = 70;
            public const uint DBPROP_MAXOPENCHAPTERS = 199;
            public const uint DBPROP_MAXROWSIZE = 74;
            public const uint DBPROP_MAXROWSIZEINCLUDESBLOB = 75;
            public const uint DBPROP_MAXTABLESINSELECT = 76;
            public const uint DBPROP_MULTIPLEPARAMSETS = 191;
            /// <summary>
            /// Information.DBPROP_MULTIPLERESULTS (196) and Rowset.DBPROP_IMultipleResults (217)
            /// are distinct IDs in distinct sets. Sending either one with the other class's PROPSET
            /// asks for whatever that number means in the other set.
            /// </summary>
            public const uint DBPROP_MULTIPLERESULTS = 196;
            public const uint DBPROP_MULTIPLESTORAGEOBJECTS = 80;
            public const uint DBPROP_MULTITABLEUPDATE = 81;
            public const uint DBPROP_NULLCOLLATION = 83;
            public const uint DBPROP_OLEOBJECTS = 84;
            public const uint DBPROP_OPENROWSETSUPPORT = 280;
            public const uint DBPROP_ORDERBYCOLUMNSINSELECT = 85;
            public const uint DBPROP_OUTPUTPARAMETERAVAILABILITY = 184;
            public const uint DBPROP_PERSISTENTIDTYPE = 185;
            public const uint DBPROP_PREPAREABORTBEHAVIOR = 91;
            public const uint DBPROP_PREPARECOMMITBEHAVIOR = 92;
            public const uint DBPROP_PROCEDURETERM = 93;
            public const uint DBPROP_PROVIDERFRIENDLYNAME = 235;
            /// <summary>
            /// PROVIDERMEMORY is listed before PROVIDERFILENAME, so this class is only roughly
            /// alphabetical. A scan by name can miss an entry that a scan by value would find.
            /// </summary>
            public const uint DBPROP_PROVIDERMEMORY = 259;
            public const uint DBPROP_PROVIDERFILENAME = 96;
            public const uint DBPROP_PROVIDEROLEDBVER = 97;
            public const uint DBPROP_PROVIDERVER = 98;
            public const uint DBPROP_QUOTEDIDENTIFIERCASE = 100;
            public const uint DBPROP_ROWSETCONVERSIONSONCOMMAND = 192;
            public const uint DBPROP_SCHEMATERM = 106;
            public const uint DBPROP_SCHEMAUSAGE = 107;
            public const uint DBPROP_SERVERNAME = 250;
            public const uint DBPROP_SQLSUPPORT = 109;
            public const uint DBPROP_STRUCTUREDSTORAGE = 111;
            public const uint DBPROP_SUBQUERIES = 112;
            public const uint DBPROP_SUPPORTEDTXNDDL = 161;
            public const uint DBPROP_SUPPORTEDTXNISOLEVELS = 113;
            public const uint DBPROP_SUPPORTEDTXNISORETAIN = 114;
            public const uint DBPROP_TABLESTATISTICS = 288;
            public const uint DBPROP_TABLETERM = 115;
            public const uint DBPROP_USERNAME = 118;
            /// <summary>
            /// The MDPROP entries belong to the same set as the DBPROP entries above and share its
            /// number space.
            /// </summary>
            public const uint MDPROP_AGGREGATECELL_UPDATE = 230;
            public const uint MDPROP_AXES = 252;
            public const uint MDPROP_FLATTENING_SUPPORT = 253;
            public const uint MDPROP_MDX_CASESUPPORT = 222;
            public const uint MDPROP_MDX_DESCFLAGS = 225;
            public const uint MDPROP_MDX_FORMULAS = 229;
            public const uint MDPROP_MDX_JOINCUBES = 254;
            public const uint MDPROP_MDX_MEMBER_FUNCTIONS = 227;
            public const uint MDPROP_MDX_NONMEASURE_EXPRESSIONS = 262;
            public const uint MDPROP_MDX_NUMERIC_FUNCTIONS = 228;
            public const uint MDPROP_MDX_OBJQUALIFICATION = 261;
            public const uint MDPROP_MDX_OUTERREFERENCE = 220;
            public const uint MDPROP_MDX_QUERYBYPROPERTY = 221;
            /// <summary>
            /// RANGEROWSET (256) sits between QUERYBYPROPERTY and SET_FUNCTIONS, out of name order
            /// within the MDPROP block.
            /// </summary>
            public const uint MDPROP_RANGEROWSET = 256;
            public const uint MDPROP_MDX_SET_FUNCTIONS = 226;
            public const uint MDPROP_MDX_SLICER = 218;
            public const uint MDPROP_MDX_STRING_COMPOP = 224;
            public const uint MDPROP_NAMED_LEVELS = 255;
            /// <summary>
            /// VISUALMODE, at 293, is the largest property ID in this file.
            /// </summary>
            public const uint MDPROP_VISUALMODE = 293;
        }

        /// <summary>
        /// Session properties, paired with this class's PROPSET.
        /// </summary>
        public static class Session
        {
            public readonly static Guid PROPSET = new Guid("c8b522c6-5cf3-11ce-ade5-00aa0044773d");
            /// <summary>
            /// Session holds a single ID. It goes with Session.PROPSET, which is a different GUID
            /// from SESSIONALL above.
            /// </summary>
            public const uint DBPROP_SESS_AUTOCOMMITISOLEVELS = 190;
        }

        /// <summary>
        /// Rowset properties; every ID below belongs with this PROPSET only.
        /// </summary>
        public static class Rowset
        {
            public readonly static Guid PROPSET = new Guid("c8b522be-5cf3-11ce-ade5-00aa0044773d");
            /// <summary>
            /// ABORTPRESERVE, at 2, is the smallest property ID in this file. Information starts at
            /// 3 and Init at 5.
            /// </summary>
            public const uint DBPROP_ABORTPRESERVE = 2;
            public const uint DBPROP_ACCESSORDER = 231;
            public const uint DBPROP_APPENDONLY = 187;
            public const uint DBPROP_BLOCKINGSTORAGEOBJECTS = 13;
            public const uint DBPROP_BOOKMARKINFO = 232;
            public const uint DBPROP_BOOKMARKS = 14;
            public const uint DBPROP_BOOKMARKSKIPPED = 15;
            public const uint DBPROP_BOOKMARKTYPE = 16;
            public const uint DBPROP_CACHEDEFERRED = 17;
            /// <summary>
            /// CANFETCHBACKWARDS (18) and CANHOLDROWS (19) are followed by CANSCROLLBACKWARDS at
            /// 21, so 20 has no Rowset entry here.
            /// </summary>
            public const uint DBPROP_CANFETCHBACKWARDS = 18;
            public const uint DBPROP_CANHOLDROWS = 19;
            public const uint DBPROP_CANSCROLLBACKWARDS = 21;
            public const uint DBPROP_CHANGEINSERTEDROWS = 188;
            public const uint DBPROP_CLIENTCURSOR = 260;
            public const uint DBPROP_COLUMNRESTRICT = 33;
            public const uint DBPROP_COMMANDTIMEOUT = 34;
            public const uint DBPROP_COMMITPRESERVE = 35;
            public const uint DBPROP_DEFERRED = 42;
            public const uint DBPROP_DELAYSTORAGEOBJECTS = 43;
            public const uint DBPROP_FINDCOMPAREOPS = 210;
            public const uint DBPROP_HIDDENCOLUMNS = 258;
            /// <summary>
            /// Properties named after an interface ask the rowset to expose that interface.
            /// </summary>
            public const uint DBPROP_IAccessor = 121;
            /// <summary>
            /// The interface-named entries are sorted by name, so their values jump. IBindResource
            /// at 268 follows IAccessor at 121.
            /// </summary>
            public const uint DBPROP_IBindResource = 268;
            public const uint DBPROP_IChapteredRowset = 202;
            public const uint DBPROP_IColumnsInfo = 122;
            /// <summary>
            /// IColumnsInfo2 has its own ID, 275. It is not derived from IColumnsInfo's 122 and
            /// must be requested on its own.
            /// </summary>
            public const uint DBPROP_IColumnsInfo2 = 275;
            public const uint DBPROP_IColumnsRowset = 123;
            public const uint DBPROP_IConnectionPointContainer = 124;
            public const uint DBPROP_IConvertType = 194;
            public const uint DBPROP_ICreateRow = 269;
            public const uint DBPROP_IDBAsynchStatus = 203;
            public const uint DBPROP_IGetRow = 266;
            public const uint DBPROP_IGetSession = 277;
            public const uint DBPROP_IGetSourceRow = 278;
            public const uint DBPROP_ILockBytes = 136;
            /// <summary>
            /// IMMOBILEROWS sits among the interface-named entries only because of alphabetical
            /// order. Its value, 47, lies outside the range of its neighbours.
            /// </summary>
            public const uint DBPROP_IMMOBILEROWS = 47;
            public const uint DBPROP_IMultipleResults = 217;
            public const uint DBPROP_IParentRowset = 257;
            public const uint DBPROP_IRow = 263;
            public const uint DBPROP_IRowChange = 264;
            public const uint DBPROP_IRowSchemaChange = 265;
            public const uint DBPROP_IRowset = 126;
            public const uint DBPROP_IRowsetBookmark = 292;
            public const uint DBPROP_IRowsetChange = 127;
            public const uint DBPROP_IRowsetCurrentIndex = 279;
            public const uint DBPROP_IRowsetFind = 204;
            public const uint DBPROP_IRowsetIdentity = 128;
            public const uint DBPROP_IRowsetIndex = 159;
            public const uint DBPROP_IRowsetInfo = 129;
            public const uint DBPROP_IRowsetLocate = 130;
            public const uint DBPROP_IRowsetRefresh = 249;
            public const uint DBPROP_IRowsetScroll = 133;
            public const uint DBPROP_IRowsetUpdate = 134;
            public const uint DBPROP_IRowsetView = 212;
            public const uint DBPROP_IScopedOperations = 267;
            public const uint DBPROP_ISequentialStream = 137;
            public const uint DBPROP_IStorage = 138;
            public const uint DBPROP_IStream = 139;
            public const uint DBPROP_ISupportErrorInfo = 135;
            public const uint DBPROP_LITERALBOOKMARKS = 67;
            public const uint DBPROP_LITERALIDENTITY = 68;
            public const uint DBPROP_LOCKMODE = 236;
            public const uint DBPROP_MAXOPENROWS = 71;
            public const uint DBPROP_MAXPENDINGROWS = 72;
            public const uint DBPROP_MAXROWS = 73;
            public const uint DBPROP_MAYWRITECOLUMN = 77;
            public const uint DBPROP_MEMORYUSAGE = 78;
            public const uint DBPROP_NOTIFICATIONGRANULARITY = 198;
            public const uint DBPROP_NOTIFICATIONPHASES = 82;
            /// <summary>
            /// The NOTIFY entries use 171 to 183 but skip 172 and 176. NOTIFYROWSETCHANGED lies
            /// outside that run at 211.
            /// </summary>
            public const uint DBPROP_NOTIFYCOLUMNSET = 171;
            public const uint DBPROP_NOTIFYROWDELETE = 173;
            public const uint DBPROP_NOTIFYROWFIRSTCHANGE = 174;
            public const uint DBPROP_NOTIFYROWINSERT = 175;
            public const uint DBPROP_NOTIFYROWRESYNCH = 177;
            public const uint DBPROP_NOTIFYROWSETCHANGED = 211;
            public const uint DBPROP_NOTIFYROWSETFETCHPOSITIONCHANGE = 179;
            /// <summary>
            /// NOTIFYROWSETRELEASE (178) is listed after NOTIFYROWSETFETCHPOSITIONCHANGE (179)
            /// because the list follows names, not values.
            /// </summary>
            public const uint DBPROP_NOTIFYROWSETRELEASE = 178;
            public const uint DBPROP_NOTIFYROWUNDOCHANGE = 180;
            public const uint DBPROP_NOTIFYROWUNDODELETE = 181;
            public const uint DBPROP_NOTIFYROWUNDOINSERT = 182;
            public const uint DBPROP_NOTIFYROWUPDATE = 183;
            public const uint DBPROP_ORDEREDBOOKMARKS = 86;
            /// <summary>
            /// OTHERINSERT, OTHERUPDATEDELETE, OWNINSERT and OWNUPDATEDELETE hold the consecutive
            /// values 87 to 90.
            /// </summary>
            public const uint DBPROP_OTHERINSERT = 87;
            public const uint DBPROP_OTHERUPDATEDELETE = 88;
            public const uint DBPROP_OWNINSERT = 89;
            public const uint DBPROP_OWNUPDATEDELETE = 90;
            public const uint DBPROP_QUICKRESTART = 99;
            public const uint DBPROP_REENTRANTEVENTS = 101;
            public const uint DBPROP_REMOVEDELETED = 102;
            public const uint DBPROP_REPORTMULTIPLECHANGES = 103;
            public const uint DBPROP_RETURNPENDINGINSERTS = 189;
            /// <summary>
            /// ROW_BULKOPS (234) sorts before ROWRESTRICT (104) because the underscore is placed by
            /// name order. Its value has no relation to the entries around it.
            /// </summary>
            public const uint DBPROP_ROW_BULKOPS = 234;
            public const uint DBPROP_ROWRESTRICT = 104;
            public const uint DBPROP_ROWSET_ASYNCH = 201;
            public const uint DBPROP_ROWTHREADMODEL = 105;
            public const uint DBPROP_SERVERCURSOR = 108;
            public const uint DBPROP_SERVERDATAONINSERT = 239;
            public const uint DBPROP_SKIPROWCOUNTRESULTS = 291;
            public const uint DBPROP_STRONGIDENTITY = 119;
            public const uint DBPROP_TRANSACTEDOBJECT = 116;
            public const uint DBPROP_UNIQUEROWS = 238;
            /// <summary>
            /// The Rowset list ends here in name order. A new Rowset ID belongs at its alphabetical
            /// place, after checking that no entry in the class already uses its number.
            /// </summary>
            public const uint DBPROP_UPDATABILITY = 117;
        }
    }
}

namespace fendevio.data.oledb.core
{
    using fendevio.lib.oledb;
    using fendevio.data.oledb.core.sdk.ibprovider;

    /// <summary>
    /// Определения идентификаторов свойств 
    /// </summary>
    internal static class Core_OleDbPropID
    {
        /// <summary>
        /// Параметры свойства Init
        /// </summary>
        public static class Init
        {
            /// <summary>
            /// Имя пользователя
            /// </summary>
            public static readonly TDBPropertyID UserID = new TDBPropertyID(StdPropID.Init.PROPSET, 12u);
            /// <summary>
            /// Пароль подключения
            /// </summary>
            public static readonly TDBPropertyID Password = new TDBPropertyID(StdPropID.Init.PROPSET, 9u);
            /// <summary>
            /// Признак используемого типа аутентификации
            /// </summary>
            public static readonly TDBPropertyID IntegratedSecurity = new TDBPropertyID(StdPropID.Init.PROPSET, 7u);
            /// <summary>
            /// Дополнительные параметры источника
            /// </summary>
            public static readonly TDBPropertyID ExtPropID = new TDBPropertyID(StdPropID.Init.PROPSET, 160u);
            /// <summary>
            /// Начальный каталог
            /// </summary>
            public static readonly TDBPropertyID InitialCatalog = new TDBPropertyID(StdPropID.Init.PROPSET, 233u);
            /// <summary>
            /// Имя сервера (хоста)
            /// </summary>
            public static readonly TDBPropertyID DataSource = new TDBPropertyID(StdPropID.Init.PROPSET, 59u);
            /// <summary>
            /// Дескриптор окна для запроса
            /// </summary>
            public static readonly TDBPropertyID WindowHandle=new TDBPropertyID(StdPropID.Init.PROPSET, 60u);
            /// <summary>
            /// Режим запроса свойств инициализации 
            /// </summary>
            public static readonly TDBPropertyID Prompt = new TDBPropertyID(StdPropID.Init.PROPSET, 64u);
        }

        /// <summary>
        /// Параметры свойства Init провайдера InterBase
        /// </summary>
        public static class IBP_Init
        {
            /// <summary>
            /// Префикс именного параметра
            /// </summary>
            public static readonly TDBPropertyID NamedParamPrefix = new TDBPropertyID(IBP_DBPROPSET.INIT.ID, IBP_DBPROPSET.INIT.PROPID.NAMED_PARAM_PREFIX);
            /// <summary>
            /// Правила для именных параметров
            /// </summary>
            public static readonly TDBPropertyID NamedParamRules = new TDBPropertyID(IBP_DBPROPSET.INIT.ID, IBP_DBPROPSET.INIT.PROPID.NAMED_PARAM_RULES);
        }

        /// <summary>
        /// Параметры свойства Information
        /// </summary>
        public static class Info
        {
            /// <summary>
            /// Имя источника данных
            /// </summary>
            public static readonly TDBPropertyID DataSourceName = new TDBPropertyID(StdPropID.Information.PROPSET, 38u);
            /// <summary>
            /// Признак состояния соединения
            /// </summary>
            public static readonly TDBPropertyID ConnectionState = new TDBPropertyID(StdPropID.Information.PROPSET, 244u);
            /// <summary>
            /// Имя сервера
            /// </summary>
            public static readonly TDBPropertyID DBMS_Name = new TDBPropertyID(StdPropID.Information.PROPSET, 40u);
            /// <summary>
            /// Версия сервера
            /// </summary>
            public static readonly TDBPropertyID DBMS_Version = new TDBPropertyID(StdPropID.Information.PROPSET, 41u);
            /// <summary>
            /// Поддержка конструкции GROUP BY
            /// </summary>
            public static readonly TDBPropertyID GroupBy = new TDBPropertyID(StdPropID.Information.PROPSET, 44u);
            /// <summary>
            /// Поддержка конструкции ORDER BY
            /// </summary>
            public static readonly TDBPropertyID OrderByColumnsInSelect = new TDBPropertyID(StdPropID.Information.PROPSET, 85u);
            /// <summary>
            /// Поддержка учета регистра имен объектов
            /// </summary>
            public static readonly TDBPropertyID IdentifierCase= new TDBPropertyID(StdPropID.Information.PROPSET, 46u);
            /// <summary>
            /// Поддержка учета регистра квотированных имен объектов
            /// </summary>
            public static readonly TDBPropertyID QuotedIdentifierCase =new TDBPropertyID(StdPropID.Information.PROPSET, 100u);
            /// <summary>
            /// Дружественное имя провайдера
            /// </summary>
            public static readonly TDBPropertyID OLEDB_Provider_FriendlyName = new TDBPropertyID(StdPropID.Information.PROPSET, 235u);
            /// <summary>
            /// Версия провайдера
            /// </summary>
            public static readonly TDBPropertyID OLEDB_Provider_Version = new TDBPropertyID(StdPropID.Information.PROPSET, 98u);
            /// <summary>
            /// Имя файла провайдера
            /// </summary>
            public static readonly TDBPropertyID OLEDB_Provider_FileName = new TDBPropertyID(StdPropID.Information.PROPSET, 96u);
        }

        /// <summary>
        /// Параметры свойства Information провайдера InterBase
        /// </summary>
        public static class IBP_Info
        {
            /// <summary>
            /// Приближенный диалект базы данных по критерию наивысшей поддержки целевого сервера
            /// </summary>
            public static readonly TDBPropertyID IB_DatabaseDialect = new TDBPropertyID(IBP_DBPROPSET.DATASOURCEINFO.ID, IBP_DBPROPSET.DATASOURCEINFO.PROPID.IB_DATABASE_DIALECT);
            /// <summary>
            /// Текущий диалект базы данных
            /// </summary>
            public static readonly TDBPropertyID IB_ConnectionDialect = new TDBPropertyID(IBP_DBPROPSET.DATASOURCEINFO.ID, IBP_DBPROPSET.DATASOURCEINFO.PROPID.IB_CONNECTION_DIALECT);
            /// <summary>
            /// Версия структуры базы данных
            /// </summary>
            public static readonly TDBPropertyID IB_DatabaseOdsVersion = new TDBPropertyID(IBP_DBPROPSET.DATASOURCEINFO.ID, IBP_DBPROPSET.DATASOURCEINFO.PROPID.IB_DATABASE_ODS_VERSION);
            /// <summary>
            /// Размер страницы базы данных
            /// </summary>
            public static readonly TDBPropertyID IB_DatabasePageSize = new TDBPropertyID(IBP_DBPROPSET.DATASOURCEINFO.ID, IBP_DBPROPSET.DATASOURCEINFO.PROPID.IB_DATABASE_PAGE_SIZE);
        }

        /// <summary>
        /// Параметры свойства DataSource
        /// </summary>
        public static class DataSource
        {
            /// <summary>
            /// Текущий каталог
            /// </summary>
            public static readonly TDBPropertyID CurrentCatalog = new TDBPropertyID(StdPropID.DataSource.PROPSET, 37u);
        }

        /// <summary>
        /// Параметры свойства Rowset
        /// </summary>
        public static class Rowset
        {
            /// <summary>
            /// Таймаут выполнения запроса (в секундах)
            /// </summary>
            public static readonly TDBPropertyID CommandTimeout = new TDBPropertyID(StdPropID.Rowset.PROPSET, 34u);
            /// <summary>
            /// Порядок создания аксессоров
            /// </summary>
            public static readonly TDBPropertyID AccessorOrder = new TDBPropertyID(StdPropID.Rowset.PROPSET, 231u);
            /// <summary>
            /// Поддержка интерфейса IColumnsRowset
            /// </summary>
            public static readonly TDBPropertyID IColumnsRowset = new TDBPropertyID(StdPropID.Rowset.PROPSET, 123u);
            /// <summary>
            /// Только уникальные строки
            /// </summary>
            public static readonly TDBPropertyID UniqueRows = new TDBPropertyID(StdPropID.Rowset.PROPSET, 238u);
            /// <summary>
            /// Нужно ли использовать закладки строк
            /// </summary>
            public static readonly TDBPropertyID UseBookmarks = new TDBPropertyID(StdPropID.Rowset.PROPSET, 14u);
            /// <summary>
            /// Поддержка интерфейса IRowsetLocate
            /// </summary>
            public static readonly TDBPropertyID IRowsetLocate = new TDBPropertyID(StdPropID.Rowset.PROPSET, 130u);
            /// <summary>
            /// Поддержка обратного считывания строк
            /// </summary>
            public static readonly TDBPropertyID FetchBackwards = new TDBPropertyID(StdPropID.Rowset.PROPSET, 18u);
            /// <summary>
            /// Поддержка обратной прокрутки
            /// </summary>
            public static readonly TDBPropertyID ScrollBackwards = new TDBPropertyID(StdPropID.Rowset.PROPSET, 21u);
        }
    }
}

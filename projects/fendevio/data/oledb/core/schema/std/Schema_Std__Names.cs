namespace fendevio.data.oledb.core.schema.std
{
    using System.Data.Common;

    /// <summary>
    /// Константы наименований схем и коллекций
    /// </summary>
    internal static class Schema_Std__Names
    {
        /// <summary>
        /// Константы схемы MetaDataCollections
        /// </summary>
        public static class MetaDataCollections
        {
            /// <summary>
            /// Схема MetaDataCollections
            /// </summary>
            public static string Name= DbMetaDataCollectionNames.MetaDataCollections;
            /// <summary>
            /// Колонки схемы MetaDataCollections
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// Имя коллекции метаданных
                /// </summary>
                public static readonly string CollectionName = DbMetaDataColumnNames.CollectionName;
                /// <summary>
                /// Количество аргументов фильтрации коллекции метаданных
                /// </summary>
                public static readonly string NumberOfRestrictions = DbMetaDataColumnNames.NumberOfRestrictions;
                /// <summary>
                /// Количество частей идентификатора объекта
                /// </summary>
                public static readonly string NumberOfIdentifierParts = DbMetaDataColumnNames.NumberOfIdentifierParts;
            }
        }

        /// <summary>
        /// Константы схемы с описанием аргументов фильтрации схем и коллекций метаданных
        /// </summary>
        public static class Restrictions
        {
            /// <summary>
            /// Схема Restrictions
            /// </summary>
            public static readonly string Name = DbMetaDataCollectionNames.Restrictions;
            /// <summary>
            /// Колонки схемы Restrictions
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// Имя коллекции
                /// </summary>
                public static readonly string CollectionName = DbMetaDataColumnNames.CollectionName;
                /// <summary>
                /// Имя аргумента фильтрации
                /// </summary>
                public static readonly string RestrictionName = "RestrictionName";
                /// <summary>
                /// Значение аргумента по умолчанию
                /// </summary>
                public static readonly string RestrictionDefault = "RestrictionDefault";
                /// <summary>
                /// Порядковый номер аргумента
                /// </summary>
                public static readonly string RestrictionNumber = "RestrictionNumber";
            }
        }

        /// <summary>
        /// Константы схемы DataTypes (список доступных типов данных)
        /// </summary>
        public static class DataTypes
        {
            /// <summary>
            /// Схема DataTypes
            /// </summary>
            public static readonly string Name = DbMetaDataCollectionNames.DataTypes;
            /// <summary>
            /// Колонки схемы DataTypes
            /// </summary>
            public static class Columns 
            { 
                /// <summary>
                /// Базовое имя типа данных
                /// </summary>
                public static readonly string TypeName = DbMetaDataColumnNames.TypeName;
                /// <summary>
                /// Значение типа данных
                /// </summary>
                public static readonly string ProviderDbType = DbMetaDataColumnNames.ProviderDbType;
                /// <summary>
                /// Размер полей типа данных (в байтах)
                /// </summary>
                public static readonly string ColumnSize = DbMetaDataColumnNames.ColumnSize;
                /// <summary>
                /// Спецификация типа данных для представления в SQL
                /// </summary>
                public static readonly string CreateFormat = DbMetaDataColumnNames.CreateFormat;
                /// <summary>
                /// Аргументы типа данных для представления в SQL
                /// </summary>
                public static readonly string CreateParameters = DbMetaDataColumnNames.CreateParameters;
                /// <summary>
                /// Базовый тип .NET
                /// </summary>
                public static readonly string DataType = DbMetaDataColumnNames.DataType;
                /// <summary>
                /// Признак автоинкрементируемого типа данных
                /// </summary>
                public static readonly string IsAutoIncrementable = DbMetaDataColumnNames.IsAutoIncrementable;
                /// <summary>
                /// Признак наилучшего соответствия типа данных
                /// </summary>
                public static readonly string IsBestMatch = DbMetaDataColumnNames.IsBestMatch;
                /// <summary>
                /// Учет регистра при сравнении
                /// </summary>
                public static readonly string IsCaseSensitive = DbMetaDataColumnNames.IsCaseSensitive;
                /// <summary>
                /// Фиксированная длина поля
                /// </summary>
                public static readonly string IsFixedLength = DbMetaDataColumnNames.IsFixedLength;
                /// <summary>
                /// Фиксированная точность и масштаб
                /// </summary>
                public static readonly string IsFixedPrecisionScale = DbMetaDataColumnNames.IsFixedPrecisionScale;
                /// <summary>
                /// Поле содержит длинный объект
                /// </summary>
                public static readonly string IsLong = DbMetaDataColumnNames.IsLong;
                /// <summary>
                /// Возможность хранения пустых значений в поле
                /// </summary>
                public static readonly string IsNullable = DbMetaDataColumnNames.IsNullable;
                /// <summary>
                /// Возможность фильтрации по полю
                /// </summary>
                public static readonly string IsSearchable = DbMetaDataColumnNames.IsSearchable;
                /// <summary>
                /// Поддержка сравнения по шаблону
                /// </summary>
                public static readonly string IsSearchableWithLike = DbMetaDataColumnNames.IsSearchableWithLike;
                /// <summary>
                /// Беззнаковый тип
                /// </summary>
                public static readonly string IsUnsigned = DbMetaDataColumnNames.IsUnsigned;
                /// <summary>
                /// Максимальный масштаб
                /// </summary>
                public static readonly string MaximumScale = DbMetaDataColumnNames.MaximumScale;
                /// <summary>
                /// Минимальный масштаб
                /// </summary>
                public static readonly string MinimumScale = DbMetaDataColumnNames.MinimumScale;
                /// <summary>
                /// Используется ли тип для работы с конкурентными данными
                /// </summary>
                public static readonly string IsConcurrencyType = DbMetaDataColumnNames.IsConcurrencyType;
                /// <summary>
                /// Используются ли литералы для представления значения типа данных
                /// </summary>
                public static readonly string IsLiteralSupported = DbMetaDataColumnNames.IsLiteralSupported;
                /// <summary>
                /// Префикс литерала значения типа данных
                /// </summary>
                public static readonly string LiteralPrefix = DbMetaDataColumnNames.LiteralPrefix;
                /// <summary>
                /// Суффикс литерала значения типа данных
                /// </summary>
                public static readonly string LiteralSuffix = DbMetaDataColumnNames.LiteralSuffix;
                /// <summary>
                /// Имя типа данных нативного клиента
                /// </summary>
                public static readonly string NativeDataType = "NativeDataType";                
            }
        }

        /// <summary>
        /// Константы схемы ReservedWords (список зарезервированных слов)
        /// </summary>
        public static class ReservedWords
        {
            /// <summary>
            /// Схема ReservedWords
            /// </summary>
            public static readonly string Name = DbMetaDataCollectionNames.ReservedWords;
            /// <summary>
            /// Колонки схемы ReservedWords
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// Слово
                /// </summary>
                public static readonly string ReservedWord = DbMetaDataColumnNames.ReservedWord;
            }
        }

        /// <summary>
        /// Константы схемы DataSourceInformation (информация о поставщике данных)
        /// </summary>
        public static class DataSourceInformation
        {
            /// <summary>
            /// Схема DataSourceInformation
            /// </summary>
            public static readonly string Name = DbMetaDataCollectionNames.DataSourceInformation;
            /// <summary>
            /// Колонки схемы DataSourceInformation
            /// </summary>
            public static class  Columns 
            {
                /// <summary>
                /// Последовательность символов, используемых для разделения компонентов при составном идентификаторе
                /// </summary>
                public static readonly string CompositeIdentifierSeparatorPattern = DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern;
                /// <summary>
                /// Наименование поставщика данных
                /// </summary>
                public static readonly string DataSourceProductName = DbMetaDataColumnNames.DataSourceProductName;
                /// <summary>
                /// Версия поставщика данных
                /// </summary>
                public static readonly string DataSourceProductVersion = DbMetaDataColumnNames.DataSourceProductVersion;
                /// <summary>
                /// Нормализованная версия поставщика данных
                /// </summary>
                public static readonly string DataSourceProductVersionNormalized = DbMetaDataColumnNames.DataSourceProductVersionNormalized;
                /// <summary>
                /// Возможность группировки по столбцам, не входящим в список выборки
                /// </summary>
                public static readonly string GroupByBehavior = DbMetaDataColumnNames.GroupByBehavior;
                /// <summary>
                /// Регулярное выражение, описывающее необрамленные идентификаторы
                /// </summary>
                public static readonly string IdentifierPattern = DbMetaDataColumnNames.IdentifierPattern;
                /// <summary>
                /// Регистр при сравнении идентификаторов
                /// </summary>
                public static readonly string IdentifierCase = DbMetaDataColumnNames.IdentifierCase;
                /// <summary>
                /// Возможность сортировки результатов выборки по колонкам, не включенным в нее
                /// </summary>
                public static readonly string OrderByColumnsInSelect = DbMetaDataColumnNames.OrderByColumnsInSelect;
                /// <summary>
                /// Формат описания параметров запроса
                /// </summary>
                public static readonly string ParameterMarkerFormat = DbMetaDataColumnNames.ParameterMarkerFormat;
                /// <summary>
                /// Регулярное выражение, описывающее маркер параметра
                /// </summary>
                public static readonly string ParameterMarkerPattern = DbMetaDataColumnNames.ParameterMarkerPattern;
                /// <summary>
                /// Максимальная длина имени параметра
                /// </summary>
                public static readonly string ParameterNameMaxLength = DbMetaDataColumnNames.ParameterNameMaxLength;
                /// <summary>
                /// Описание имени параметра
                /// </summary>
                public static readonly string ParameterNamePattern = DbMetaDataColumnNames.ParameterNamePattern;
                /// <summary>
                /// Регулярное выражение, описывающее обрамленные идентификаторы
                /// </summary>
                public static readonly string QuotedIdentifierPattern = DbMetaDataColumnNames.QuotedIdentifierPattern;
                /// <summary>
                /// Регистр при сравнении обрамленных идентификаторов
                /// </summary>
                public static readonly string QuotedIdentifierCase = DbMetaDataColumnNames.QuotedIdentifierCase;
                /// <summary>
                /// Шаблон разделителя выражений
                /// </summary>
                public static readonly string StatementSeparatorPattern = DbMetaDataColumnNames.StatementSeparatorPattern;
                /// <summary>
                /// Регулярное выражение, описывающее строковый литерал
                /// </summary>
                public static readonly string StringLiteralPattern = DbMetaDataColumnNames.StringLiteralPattern;
                /// <summary>
                /// Поддерживаемые операторы объедининия
                /// </summary>
                public static readonly string SupportedJoinOperators = DbMetaDataColumnNames.SupportedJoinOperators;

                /// <summary>
                /// Префикс параметра запроса
                /// </summary>
                public static readonly string FENDEVIO_ParameterPrefix = "FENDEVIO_ParameterPrefix";

                /// <summary>
                /// Автоматическое определение префикса параметра запроса
                /// </summary>
                public static readonly string FENDEVIO_ParameterPrefixInName = "FENDEVIO_ParameterPrefixInName";

                /// <summary>
                /// Признак поддержки спецификации ANSI-92
                /// </summary>
                public static readonly string FENDEVIO_SupportsAnsi92Sql = "FENDEVIO_SupportsAnsi92Sql";

                /// <summary>
                /// Идентификатор класса провайдера OLEDB 
                /// </summary>
                public static readonly string FENDEVIO_OleDbProviderClassID = "FENDEVIO_OleDbProviderClassID";

                /// <summary>
                /// Версия провайдера OLEDB
                /// </summary>
                public static readonly string FENDEVIO_OleDbProviderVersion = "FENDEVIO_OleDbProviderVersion";

                /// <summary>
                /// Имя файла провайдера
                /// </summary>
                public static readonly string FENDEVIO_OleDbProviderFileName = "FENDEVIO_OleDbProviderFileName";

                /// <summary>
                /// Дружественное имя провайдера
                /// </summary>
                public static readonly string FENDEVIO_OleDbProviderFriendlyName = "FENDEVIO_OleDbProviderFriendlyName";

                /// <summary>
                /// Свойства схемы InterBase specific
                /// </summary>
                public static class ISC
                {
                    /// <summary>
                    /// Приближенный диалект базы данных по критерию наивысшей поддержки целевого сервера
                    /// </summary>
                    public static readonly string DatabaseDialect = "ISC:DatabaseDialect";
                    /// <summary>
                    /// Текущий диалект базы данных
                    /// </summary>
                    public static readonly string ConnectionDialect = "ISC:ConnectionDialect";
                    /// <summary>
                    /// Версия структуры базы данных
                    /// </summary>
                    public static readonly string DatabaseOdsVersion = "ISC:DatabaseOdsVersion";
                    /// <summary>
                    /// Размер страницы базы данных
                    /// </summary>
                    public static readonly string DatabasePageSize = "ISC:DatabasePageSize";
                }

            }

            /// <summary>
            /// Идентификаторы колонок схемы DataSourceInformation
            /// </summary>
            public static class ColumnIdxs
            {
                /// <summary>
                /// Последовательность символов, используемых для разделения компонентов при составном идентификаторе
                /// </summary>
                public const int CompositeIdentifierSeparatorPattern = 0;
                /// <summary>
                /// Наименование поставщика данных
                /// </summary>
                public const int DataSourceProductName = 1;
                /// <summary>
                /// Версия поставщика данных
                /// </summary>
                public const int DataSourceProductVersion = 2;
                /// <summary>
                /// Нормализованная версия поставщика данных
                /// </summary>
                public const int DataSourceProductVersionNormalized = 3;
                /// <summary>
                /// Возможность группировки по столбцам, не входящим в список выборки
                /// </summary>
                public const int GroupByBehavior = 4;
                /// <summary>
                /// Регулярное выражение, описывающее необрамленные идентификаторы
                /// </summary>
                public const int IdentifierPattern = 5;
                /// <summary>
                /// Регистр при сравнении идентификаторов
                /// </summary>
                public const int IdentifierCase = 6;
                /// <summary>
                /// Возможность сортировки результатов выборки по колонкам, не включенным в нее
                /// </summary>
                public const int OrderByColumnsInSelect = 7;
                /// <summary>
                /// Формат описания параметров запроса
                /// </summary>
                public const int ParameterMarkerFormat = 8;
                /// <summary>
                /// Регулярное выражение, описывающее маркер параметра
                /// </summary>
                public const int ParameterMarkerPattern = 9;
                /// <summary>
                /// Максимальная длина имени параметра
                /// </summary>
                public const int ParameterNameMaxLength = 10;
                /// <summary>
                /// Описание имени параметра
                /// </summary>
                public const int ParameterNamePattern = 11;
                /// <summary>
                /// Регулярное выражение, описывающее обрамленные идентификаторы
                /// </summary>
                public const int QuotedIdentifierPattern = 12;
                /// <summary>
                /// Регистр при сравнении обрамленных идентификаторов
                /// </summary>
                public const int QuotedIdentifierCase = 13;
                /// <summary>
                /// Шаблон разделителя выражений
                /// </summary>
                public const int StatementSeparatorPattern = 14;
                /// <summary>
                /// Регулярное выражение, описывающее строковый литерал
                /// </summary>
                public const int StringLiteralPattern = 15;
                /// <summary>
                /// Поддерживаемые операторы объедининия
                /// </summary>
                public const int SupportedJoinOperators = 16;

                /// <summary>
                /// Префикс параметра запроса
                /// </summary>
                public const int FENDEVIO_ParameterPrefix = 17;
                /// <summary>
                /// Автоматическое определение префикса параметра запроса
                /// </summary>
                public const int FENDEVIO_ParameterPrefixInName = 18;
                /// <summary>
                /// Признак поддержки спецификации ANSI-92
                /// </summary>
                public const int FENDEVIO_SupportsAnsi92Sql = 19;
                /// <summary>
                /// Идентификатор класса провайдера OLEDB 
                /// </summary>
                public const int FENDEVIO_OleDbProviderClassID = 20;
                /// <summary>
                /// Версия провайдера OLEDB
                /// </summary>
                public const int FENDEVIO_OleDbProviderVersion = 21;
                /// <summary>
                /// Имя файла провайдера
                /// </summary>
                public const int FENDEVIO_OleDbProviderFileName = 22;
                /// <summary>
                /// Дружественное имя провайдера
                /// </summary>
                public const int FENDEVIO_OleDbProviderFriendlyName = 23;

            }


        }

    }

}

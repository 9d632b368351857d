namespace fendevio.data.oledb.core.schema.std
{
    /// <summary>
    /// Определения для фитрации коллекций метаданных
    /// </summary>
    internal static class Schema_Std__RestrictionDescrs
    {
        /// <summary>
        /// Параметры схемы MetaDataCollections
        /// </summary>
        public static class MetaDataCollections
        {
            /// <summary>
            /// Количество аргументов
            /// </summary>
            public const int NumberOfRestrictions = 1;
            /// <summary>
            /// Количество идентификаторов объекта
            /// </summary>
            public const int NumberOfIdentifierParts = 1;
            /// <summary>
            /// Описание аргументов схемы
            /// </summary>
            public static readonly Schema_Std__RestrictionDescr[] Descrs =
            {
                new Schema_Std__RestrictionDescr(Schema_Std__Names.MetaDataCollections.Columns.CollectionName),
            };

            /// <summary>
            /// Индексы аргументов
            /// </summary>
            public static class Idx
            {
                /// <summary>
                /// Имя коллекции метаданных
                /// </summary>
                public const int CollectionName = 0;
            }
        }

        /// <summary>
        /// Параметры схемы Restrictions
        /// </summary>
        public static class Restrictions
        {
            /// <summary>
            /// Количество аргументов
            /// </summary>
            public const int NumberOfRestrictions = 2;
            /// <summary>
            /// Количество идентификаторов объекта
            /// </summary>
            public const int NumberOfIdentifierParts = 2;
            /// <summary>
            /// Описание аргументов схемы
            /// </summary>
            public static readonly Schema_Std__RestrictionDescr[] Descrs =
            {
                new Schema_Std__RestrictionDescr(Schema_Std__Names.Restrictions.Columns.CollectionName),
                new Schema_Std__RestrictionDescr(Schema_Std__Names.Restrictions.Columns.RestrictionName),
            };

            /// <summary>
            /// Индексы аргументов
            /// </summary>
            public static class Idx
            {
                /// <summary>
                /// Имя коллекции метаданных
                /// </summary>
                public const int CollectionName = 0;
                /// <summary>
                /// Имя аргумента фильтрации
                /// </summary>
                public const int RestrictionName = 1;
            }
        }
    }
}

/*
 * Decides whether one column value of a schema row passes one restriction value while a collection
 * is being built. In both overloads a null restriction passes everything, a null column value
 * fails any other restriction, and the match is exact ordinal string equality. The object overload
 * also makes DBNull match nothing, and it reports a non-string restriction through ThrowError,
 * passing the collection and restriction names.
 */
namespace fendevio.data.oledb.core.schema.std
{
    using System;
    using fendevio.data.oledb;
    using fendevio.data.oledb.core;

    #region Утилиты для построения информации о схеме данных метаданных
    internal static class Schema_Std__Utils
    {
        public static bool TestRestrictionValue(
             string/*  */columnValue,
             string/*  */restrictionValue)
        {
            #region Пропускает все по умолчанию.
            // A null restriction means the caller placed no restriction, so the row passes
            // whatever the column holds.
            if (restrictionValue == null)
            {
                return true;
            }
            #endregion

            #region Ограничений нет.
            // A null column can never equal a non-null restriction, so the row is rejected.
            if (columnValue == null)
            {
                return false;
            }
            #endregion
            // The comparison is exact, case-sensitive and culture-independent: "dbo" against "DBO"
            // returns false.
            return System.StringComparer.Ordinal.Compare(columnValue, restrictionValue) == 0;
        }
        public static bool TestRestrictionValue(
             string/*  */collectionName,
             string/*  */restrictionName,
             string/*  */columnValue,
             object/*  */restrictionValue)
        {
            #region Пропускает все по умолчанию.
            if (restrictionValue == null)
            {
                return true;
            }
            #endregion

            #region Ограничений нет.
            // DBNull rejects every row, even one whose column value is null, because it is tested
            // before the column.
            if (restrictionValue == System.DBNull.Value) return false;
            #endregion

            #region Неверный тип ограничения
            string rValue;
            // Any restriction that is not null, not DBNull and not a string, such as a boxed int,
            // takes the error path.
            if ((rValue = restrictionValue as string) == null)
            {
                ThrowError.ArgError__InvalidMetaDataCollectionRestrictionValueType(
                    collectionName,
                    restrictionName,
                    restrictionValue);
            }
            #endregion

            #region Ограничений нет.
            if (columnValue == null)
            {
                return false;
            }
            #endregion
            return System.StringComparer.Ordinal.Compare(columnValue, rValue) == 0;
        }
    }
    #endregion------------------------------------------------------------------
}//                                                                                                                 namespace_fendevio.data.oledb.core.schema.std ---

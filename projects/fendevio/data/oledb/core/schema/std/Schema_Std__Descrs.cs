/*
 * Defines the shared descriptors of the standard metadata collections, each pairing a collection
 * name from Schema_Std__Names with the build method of its builder. Two of the five,
 * MetaDataCollections and Restrictions, also carry restriction descriptors, an empty schema GUID
 * and an identifier-part count. The other three use the short constructor and therefore report
 * zero restrictions.
 */
namespace fendevio.data.oledb.core.schema.std
{
    using System;
    using fendevio.data.oledb;
    using fendevio.data.oledb.core.schema.std.builders;

    /// <summary>
    /// Описатели информационных объектов.
    /// </summary>
    /// <remarks>
    /// Для совместимости с Microsoft OLE-DB Providers
    /// http://msdn.microsoft.com/en-us/library/ms173760.aspx </remarks>
    internal static class Schema_Std__Descrs
    {
        /// <summary>
        /// Restrictions come from Schema_Std__RestrictionDescrs, and the collection declares one
        /// identifier part.
        /// </summary>
        public static Schema_Std__Descr/*                   */MetaDataCollections = new Schema_Std__Descr(
            Schema_Std__Names.MetaDataCollections.Name,
            builders.Schema_Std__Builder__MetaDataCollections.build,
            System.Guid.Empty,
            Schema_Std__RestrictionDescrs.MetaDataCollections.Descrs,
            1);
        /// <summary>
        /// Same shape as above, but with two identifier parts.
        /// </summary>
        public static Schema_Std__Descr/*                   */Restrictions = new Schema_Std__Descr(
            Schema_Std__Names.Restrictions.Name,
            builders.Schema_Std__Builder__Restrictions.build,
            System.Guid.Empty,
            Schema_Std__RestrictionDescrs.Restrictions.Descrs,
            2);
        /// <summary>
        /// Built without restrictions: NumberOfRestrictions is 0 and Restrictions is null here and
        /// in the next two descriptors.
        /// </summary>
        public static Schema_Std__Descr/*                   */ReservedWords = new Schema_Std__Descr(
            Schema_Std__Names.ReservedWords.Name,
            builders.Schema_Std__Builder__ReservedWords.build);
        public static Schema_Std__Descr/*                   */DataTypes = new Schema_Std__Descr(
            Schema_Std__Names.DataTypes.Name,
            builders.Schema_Std__Builder__DataTypes.build);
        public static Schema_Std__Descr/*                   */DataSourceInformation = new Schema_Std__Descr(
            Schema_Std__Names.DataSourceInformation.Name,
            builders.Schema_Std__Builder__DataSourceInformation.build);
    }
}//                                                                                                                                          namespace_fendevio.data.oledb.core.schema.std ---

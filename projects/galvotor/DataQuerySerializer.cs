/*
 * Converts DbDataQuery objects to and from JSON. It copies the seven clause strings into the
 * nested DataQueryDto and lets JsonObjectHandler do the text work. Serialize reports the version
 * it wrote, and that number must be stored with the string and passed back to Deserialize.
 */
using galvotor.Library.FileHandlers;
using galvotor.Library.Orm.DataQuery;
using galvotor.Library.Serialization;
using System;

internal sealed class DataQuerySerializer : ISerializedObjectMigrator<DbDataQuery>
{
    /// <summary>
    /// Version reported by Serialize; every value it can hold needs a matching arm in Deserialize's
    /// switch, or saved data cannot be read back.
    /// </summary>
    private readonly int v = 1;

    /// <summary>
    /// Only version 1 is understood; any other number throws before the string is parsed.
    /// </summary>
    public DbDataQuery Deserialize(string serializedString, int serializerVersion)
        => serializerVersion switch
        {
            1 => Convert(SerializeUnwrap<DataQueryDto>(serializedString)),
            _ => throw new Exception("Unsupported serialized object version: " + serializerVersion),
        };

    public string Serialize(DbDataQuery type, out int serializerVersion) { serializerVersion = v; return JsonObjectHandler.SerializeToJson(SerializeWrap(type));   }

    private static T? SerializeUnwrap<T>(string json) where T : class
    {
        T? ret = null;
        // Null, empty or whitespace input skips parsing and yields null, which Convert passes on
        // as null.
        if (!string.IsNullOrWhiteSpace(json))
            ret = JsonObjectHandler.DeserializeFromJson<T>(json);
        return ret;
    }

    // Convert
    private DbDataQuery? Convert(DataQueryDto? wrap)
    {
        DbDataQuery? dbq = null;
        if (wrap != null)
        {
            dbq = new DbDataQuery();
            dbq.SelectClause = wrap.Select;
            dbq.FromClause = wrap.From;
            dbq.JoinClause = wrap.Join;
            dbq.WhereClause = wrap.Where;
            dbq.GroupByClause = wrap.GroupBy;
            dbq.HavingClause = wrap.Having;
            dbq.OrderByClause = wrap.OrderBy;
        }
        return dbq;
    }

    /// <summary>
    /// Mirror of Convert; a clause added to DbDataQuery must be added here, in Convert and in
    /// DataQueryDto.
    /// </summary>
    private static DataQueryDto? SerializeWrap(DbDataQuery? dbq)
    {
        DataQueryDto wrap = null;
        if (dbq != null)
        {
            wrap = new DataQueryDto();
            wrap.Select = dbq.SelectClause;
            wrap.From = dbq.FromClause;
            wrap.Join = dbq.JoinClause;
            wrap.Where = dbq.WhereClause;
            wrap.GroupBy = dbq.GroupByClause;
            wrap.Having = dbq.HavingClause;
            wrap.OrderBy = dbq.OrderByClause;
        }
        return wrap;
    }




    // Classes
    public sealed class DataQueryDto
    {
        public string Select { get; set; }
        public string From { get; set; }
        public string? GroupBy { get; set; }
        public string? Having { get; set; }
        public string? Join { get; set; }
        public string? OrderBy { get; set; }
        public string? Where { get; set; }
    }
}

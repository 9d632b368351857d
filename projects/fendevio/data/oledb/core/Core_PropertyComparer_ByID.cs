/*
 * Orders property info records, property value records and bare property IDs by ID alone, so
 * sorted collections of either record type can be compared or searched with a plain ID key. Every
 * overload delegates to TDBPropertyID.CompareTo, which fixes the order. The constructor is
 * private, so Instance is the only instance.
 */
using System.Collections.Generic;
using fendevio.lib.oledb;
using fendevio.lib.structure;
namespace fendevio.data.oledb.core
{
internal class Core_PropertyComparer_ByID :
    IComparer2<TDBPropertyInfo, TDBPropertyID>,
    IComparer2<TDBProperty, TDBPropertyID>,
    IComparer<TDBPropertyInfo>,
    IComparer<TDBProperty>,
    IComparer<TDBPropertyID>
{
    /// <summary>
    /// The comparer holds no state, so one shared instance serves all callers.
    /// </summary>
    public static readonly Core_PropertyComparer_ByID Instance = 
                                    new Core_PropertyComparer_ByID();

    Core_PropertyComparer_ByID() {}

    //--------------------------

    public int Compare(TDBPropertyInfo x1, TDBPropertyInfo x2)
    { return Compare(x1.id, x2.id); }

    /// <summary>
    /// The record-versus-ID overloads cover both argument orders, so an ID key works on either side
    /// of a comparison.
    /// </summary>
    public int Compare(TDBPropertyInfo x, TDBPropertyID id)
    { return Compare(x.id, id); }

    public int Compare(TDBPropertyID id, TDBPropertyInfo x)
    { return Compare(id, x.id); }

    //--------------------------

    public int Compare(TDBProperty x1, TDBProperty x2)
    { return Compare(x1.id, x2.id); }

    /// <summary>
    /// These mirror the TDBPropertyInfo overloads but apply to TDBProperty records.
    /// </summary>
    public int Compare(TDBProperty x, TDBPropertyID id)
    { return Compare(x.id, id); }

    public int Compare(TDBPropertyID id, TDBProperty x)
    { return Compare(id, x.id); }

    //--------------------------

    public int Compare(TDBPropertyID id1, TDBPropertyID id2)
    { return id1.CompareTo(id2); }
    //--------------------------
    
}
}

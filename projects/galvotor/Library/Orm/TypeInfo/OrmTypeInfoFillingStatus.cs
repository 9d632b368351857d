using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Tracks how far metadata loading for one type has got; Status is null before any step has
    /// been recorded.
    /// </summary>
    public class OrmTypeInfoFillingStatus
    {
        Type _OrmType;
        OrmTypeInfoFillingEnum? _Status;
        bool _Completed;
        OrmTypeInfo _OrmTypeInfo;
        /// <summary>
        /// Records the thread doing the loading, so other threads can tell whose fill is in
        /// progress.
        /// </summary>
        System.Threading.Thread _FillingThread;

        public Type OrmType { get => _OrmType; set => _OrmType = value; }
        public OrmTypeInfoFillingEnum? Status { get => _Status; set => _Status = value; }
        public bool Completed { get => _Completed; set => _Completed = value; }
        public OrmTypeInfo OrmTypeInfo { get => _OrmTypeInfo; set => _OrmTypeInfo = value; }
        public System.Threading.Thread FillingThread { get => _FillingThread; set => _FillingThread = value; }
        /// <summary>
        /// The original ORM type of the info being filled, or null while no info is attached.
        /// </summary>
        public Type OriginalOrmType { get => _OrmTypeInfo?.OriginalType; }
    }
}

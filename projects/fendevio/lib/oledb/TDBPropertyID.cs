/*
 * Value key for a property, made of a property-set GUID and a numeric id. Equality and the
 * ordering operators all go through Equals and CompareTo, which sort first by GUID and then by id.
 */
using System;

namespace fendevio.lib.oledb
{
    // Идентификатор свойства с учетом пространства именования. Аналог структуры DBPROPID.

    public  struct  TDBPropertyID    :   IComparable <TDBPropertyID>,
                                        IEquatable <TDBPropertyID>
    {
        public Guid guid;
        public uint id;
        //
        public TDBPropertyID(Guid _guid, uint _id)
        {
            guid = _guid;
            id = _id;
            //
            // --------
        }
        /// <summary>
        /// The operators forward to Equals and CompareTo, so == and &lt;= always agree with each
        /// other.
        /// </summary>
        public static   bool    operator == (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  x1.Equals(x2);
        }
        public static   bool    operator != (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  !(x1.Equals(x2));
        }
        public static   bool    operator <  (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  x1.CompareTo(x2) < 0;
        }
        public static   bool    operator >  (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  x1.CompareTo(x2) > 0;
        }
        public static   bool    operator <= (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  x1.CompareTo(x2) <= 0;
        }
        public static   bool    operator >= (TDBPropertyID x1, TDBPropertyID x2)
        {
            return  x1.CompareTo(x2) >= 0;
        }
        /// <summary>
        /// The GUID decides the order first; the id is compared only when both GUIDs are equal.
        /// </summary>
        public  int     CompareTo(TDBPropertyID other)
        {
            var x = guid.CompareTo(other.guid);
            if (x != 0)
            {
                return  x;
            }
            return  id.CompareTo(other.id);
        }
        /// <summary>
        /// Two keys are equal only when both the GUID and the id match.
        /// </summary>
        public  bool    Equals(TDBPropertyID other)
        {
            if (this.guid != other.guid)
            {
                return  false;
            }
            if (this.id != other.id)
            {
                return  false;
            }
            return  true;
        }
        public  override    bool    Equals(object? obj)
        {
            if (obj == null)
            {
                return  false;
            }
            // Only a boxed TDBPropertyID of exactly this type can compare equal; anything else,
            // including null, gives false.
            if (obj.GetType().Equals(this.GetType()) == false)
            {
                return  false;
            }
            return  Equals((TDBPropertyID)obj);
        }
        public  override    int     GetHashCode()
        {
            // Uses the default ValueType hash; keys that are equal have the same field values, so
            // they get the same hash.
            return  base.GetHashCode();
        }
    } // struct
}

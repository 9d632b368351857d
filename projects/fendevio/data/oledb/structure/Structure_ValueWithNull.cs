/*
 * Holds a value of any T together with a null flag and converts it to database form, where a
 * missing value becomes DBNull.Value.
 */
using System;

namespace fendevio.data.oledb.structure
{
//========================================================================
internal struct Structure_ValueWithNull<T>
{
    /// <summary>
    /// The flag is stored as "has value", so a default-initialized instance reads as null.
    /// </summary>
    private bool    m_HasValue;
    private T   m_Value;

 #region CONSTRUCTORS

    public Structure_ValueWithNull(T Value, bool IsNull)
    {
        m_HasValue = (IsNull == false);
        m_Value    = Value;
    }

    public Structure_ValueWithNull(T Value)
    {
        m_HasValue = true;
        m_Value    = Value;
    }

    #endregion

 #region PUBLIC METHODS

    // WARNING: DO NOT forget to return "this" from this method.
    public Structure_ValueWithNull<T> SetValue(T Value)
    {
        m_Value    = Value;
        m_HasValue = true;
        // Because this is a struct, a call on a copy changes only that copy. Returning this lets a
        // caller keep the change with x = x.SetValue(v).
        return this;
    }

    // WARNING: DO NOT forget to return "this" from this method.
    public Structure_ValueWithNull<T> Reset()
    {
        m_Value    = default(T);
        m_HasValue = false;
        return this;
    }

    #endregion

 #region "GetAsDBValue" method implementation

    public object GetAsDBValue()
    {
        if (!m_HasValue)
        {
            return DBNull.Value;
        }

        // If T is a reference type holding null and the flag is set, this returns null, not
        // DBNull.Value.
        return m_Value;
    }
    #endregion

 #region PUBLIC PROPERTIES

    public bool IsNull  {   get { return !m_HasValue ; }   }
    /// <summary>
    /// Value can still be read when IsNull is true. It then returns default(T) after Reset, or
    /// whatever value was passed to the constructor together with IsNull set to true.
    /// </summary>
    public   T  Value   {   get { return m_Value; }        }

    #endregion
}
//------------------------------------------------------------------------
}//namespace

using System;
using System.Runtime.Serialization;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Typed access to SerializationInfo: the value is stored and read back as its declared type.
public static class SerializationUtils
{
    public static void WriteValue<T>( SerializationInfo si, string name, T value )
    {
        si.AddValue( name, value, typeof( T ) );
    }

    public static void ReadValue<T>( SerializationInfo si, string name, out T value )
    {
        value = (T)si.GetValue( name, typeof( T ) );
    }
} // class SerializationUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure

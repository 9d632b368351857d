/*
 * Chooses the ValueService singleton that handles a parameter value, based on its runtime type.
 * GetValueService treats null and DBNull as the common case, then sends arrays to a switch on the
 * element type and other values to a switch on their own type. Each switch first tests TypeCode,
 * then checks Guid, TimeSpan and DateTimeOffset by exact type and TextReader and Stream by
 * assignability, and otherwise falls back to the common or array-common service. The OleDbType
 * hint is consulted only for char and byte element arrays, where it decides between a general
 * array service and a variable-length text or binary one.
 */
using System;

using fendevio.data.oledb.structure;

using fendevio.data.oledb.core.value_services;

namespace fendevio.data.oledb.core
    {
    internal static class DataType_ValueHelper
        {
        //=====================================================================
        static public bool IsNullOrDbNull (this object value)
            {
            // A null reference and DBNull.Value both count as null, so callers need one test for
            // either.
            if (value == null) return (true);
            if (value is DBNull) return (true);

            return (false);
            }

        //=====================================================================
        // hintOleDbType - type code, which was used as substitution of
        //   missed or null value of parameter, obtained outside from
        //   (from metadata or application).
        // Method examines hintOleDbType only in special cases, when
        //   type information from stock value is not enough and (possibly)
        //   incorrect for controlling flow reaction.
        static public ValueService GetValueService (
            this object value,
            OleDbType hintOleDbType)
            {
            return (Helper__GetValueService (value, hintOleDbType));
            }

        //=====================================================================
        // hintOleDbType - type code, which was used as substitution of
        //   missed or null value of parameter, obtained outside from
        //   (from metadata or application).
        // Method examines hintOleDbType only in special cases, when
        //   type information from stock value is not enough and (possibly)
        //   incorrect for controlling flow reaction.
        static private ValueService Helper__GetValueService (
            object value,
            OleDbType hintOleDbType)
            {
            // Checked first so that neither the array test nor value.GetType() runs on a null
            // reference.
            if (IsNullOrDbNull (value))
                {
                return (ValueService__Common.Instance);
                }
            //
            if (value is Array)
                {
                // Any array, whatever its rank or bounds, goes to the element-type switch; the
                // 'as' cast cannot yield null here because of the preceding 'is' test.
                return (Helper__GetValueService__ArrayType
                    (value as Array, hintOleDbType)
                    );
                }
            else
                {
                // it is not an array
                return (Helper__GetValueService__SimpleType
                    (value, hintOleDbType)
                    );
                }
            }

        //=====================================================================
        private static ValueService Helper__GetValueService__SimpleType (
            object simpleValue,
            OleDbType hintOleDbType)
            {
            // valueType is never null here, because null values were handled by the caller.
            Type valueType = simpleValue.GetType ();
            // Type.GetTypeCode returns the underlying type's code for an enum, so, for example, an
            // Int32-based enum value gets the Int32 service.
            switch (Type.GetTypeCode (valueType))
                {
                #region Type: Empty, DBNull
                // Both codes map to the common service, the same result a null value gets.
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return (ValueService__Common.Instance);
                #endregion

                #region Type: Boolean
                case TypeCode.Boolean:
                    return (ValueService__Boolean.Instance);
                #endregion

                #region Type: Char
                case TypeCode.Char:
                    return (ValueService__Char.Instance);
                #endregion

                #region Type: SByte
                case TypeCode.SByte:
                    return (ValueService__SByte.Instance);
                #endregion

                #region Type: Byte
                case TypeCode.Byte:
                    return (ValueService__Byte.Instance);
                #endregion

                #region Type: Int16
                case TypeCode.Int16:
                    return (ValueService__Int16.Instance);
                #endregion

                #region Type: UInt16
                case TypeCode.UInt16:
                    return (ValueService__UInt16.Instance);
                #endregion

                #region Type: Int32
                case TypeCode.Int32:
                    return (ValueService__Int32.Instance);
                #endregion

                #region Type: UInt32
                case TypeCode.UInt32:
                    return (ValueService__UInt32.Instance);
                #endregion

                #region Type: Int64
                case TypeCode.Int64:
                    return (ValueService__Int64.Instance);
                #endregion

                #region Type: UInt64
                case TypeCode.UInt64:
                    return (ValueService__UInt64.Instance);
                #endregion

                #region Type: Single
                case TypeCode.Single:
                    return (ValueService__Single.Instance);
                #endregion

                #region Type: Double
                case TypeCode.Double:
                    return (ValueService__Double.Instance);
                #endregion

                #region Type: Decimal
                case TypeCode.Decimal:
                    return (ValueService__Decimal.Instance);
                #endregion

                #region Type: DateTime
                case TypeCode.DateTime:
                    return (ValueService__DateTime.Instance);
                #endregion

                #region Type: String
                case TypeCode.String:
                    return (ValueService__String.Instance);
                #endregion

                #region Type: Other
                default:
                    // Guid, TimeSpan and DateTimeOffset report TypeCode.Object, so they are
                    // matched here by exact type.
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_Guid))
                        {
                        //-------------------------------------------------
                        return (ValueService__Guid.Instance);
                        }
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_TimeSpan))
                        {
                        //-------------------------------------------------
                        return (ValueService__TimeSpan.Instance);
                        }
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_DateTimeOffset))
                        {
                        //-------------------------------------------------
                        return (ValueService__DateTimeOffset.Instance);
                        }
                    // TextReader and Stream are matched by assignability, so subclasses such as
                    // StringReader or MemoryStream get these services; any other type, such as an
                    // arbitrary class, falls through to the common service.
                    if (Structure_TypeCache.TypeOf__SystemIO_TextReader.IsAssignableFrom (valueType))
                        {
                        //-------------------------------------------------
                        return (ValueService__TextReader.Instance);
                        }
                    if (Structure_TypeCache.TypeOf__SystemIO_Stream.IsAssignableFrom (valueType))
                        {
                        //-------------------------------------------------
                        return (ValueService__Stream.Instance);
                        }
                    //---------------------------------------------------------
                    return (ValueService__Common.Instance);
                #endregion
                }
            }

        //=====================================================================
        private static ValueService Helper__GetValueService__ArrayType (
            Array arrayValue,
            OleDbType hintOleDbType)
            {
            // Only the element type matters; for example, int[,] and int[] both yield Int32 and
            // therefore the same array service.
            Type valueType = arrayValue.GetType ().GetElementType ();

            // As with simple values, an array of enums switches on the enum's underlying integer
            // type.
            switch (Type.GetTypeCode (valueType))
                {
                #region Type: Boolean
                case TypeCode.Boolean:
                    return (ValueService__ArrayBoolean.Instance);
                #endregion

                #region Type: Char
                case TypeCode.Char:
                    // An array hint takes precedence over the array's shape: whenever the hint is
                    // an array type, char arrays get the general array service.
                    if (DataType_OleDbTypeHelper.IsArray (hintOleDbType))
                        {
                        return (ValueService__ArrayChar.Instance);
                        }
                    // Without such a hint, a one-dimensional zero-based char[] such as new char[]
                    // { 'a', 'b' } is given the service that treats it as VarWChar text.
                    if (arrayValue.Rank == 1)
                        {
                        // A one-dimensional array has a non-zero lower bound only when created
                        // with explicit bounds through Array.CreateInstance.
                        if (arrayValue.GetLowerBound (0) == 0)
                            {
                            return (ValueService__ArrayChar_as_VarWChar.Instance);
                            }
                        else
                            {
                            // [LowerBound <> 0] implies special error-case
                            // for correct repeating of it use more common service.
                            return (ValueService__ArrayChar.Instance);
                            }
                        }
                    else
                        {
                        // [Rank <> 1] implies special error-case for correct
                        // repeating of it use more common service.
                        // [It is not possible to map array of Char to [adVarWChar+adArray]
                        // or to [adWChar+adArray]]
                        return (ValueService__ArrayChar.Instance);
                        }
                #endregion

                #region Type: SByte
                case TypeCode.SByte:
                    return (ValueService__ArraySByte.Instance);
                #endregion

                #region Type: Byte
                case TypeCode.Byte:
                    // Mirrors the char branch: an array hint selects the general array service;
                    // otherwise a zero-based one-dimensional byte[] is given the VarBinary-style
                    // service, and other shapes get the general array service.
                    if (DataType_OleDbTypeHelper.IsArray (hintOleDbType))
                        {
                        return (ValueService__ArrayByte.Instance);
                        }
                    if (arrayValue.Rank == 1)
                        {
                        if (arrayValue.GetLowerBound (0) == 0)
                            {
                            return (ValueService__ArrayByte_as_VarBinary.Instance);
                            }
                        else
                            {
                            // [LowerBound <> 0] implies special error-case
                            // for correct repeating of it use more common service.
                            return (ValueService__ArrayByte.Instance);
                            }
                        }
                    else
                        {
                        // [Rank <> 1] implies special error-case for correct
                        // repeating of it use more common service.
                        // [It is not possible to map array of Byte to [adVarBinary+adArray]
                        // or to [adBinary+adArray]]
                        return (ValueService__ArrayByte.Instance);
                        }
                #endregion

                #region Type: Int16
                case TypeCode.Int16:
                    return (ValueService__ArrayInt16.Instance);
                #endregion

                #region Type: UInt16
                case TypeCode.UInt16:
                    return (ValueService__ArrayUInt16.Instance);
                #endregion

                #region Type: Int32
                case TypeCode.Int32:
                    return (ValueService__ArrayInt32.Instance);
                #endregion

                #region Type: UInt32
                case TypeCode.UInt32:
                    return (ValueService__ArrayUInt32.Instance);
                #endregion

                #region Type: Int64
                case TypeCode.Int64:
                    return (ValueService__ArrayInt64.Instance);
                #endregion

                #region Type: UInt64
                case TypeCode.UInt64:
                    return (ValueService__ArrayUInt64.Instance);
                #endregion

                #region Type: Single
                case TypeCode.Single:
                    return (ValueService__ArraySingle.Instance);
                #endregion

                #region Type: Double
                case TypeCode.Double:
                    return (ValueService__ArrayDouble.Instance);
                #endregion

                #region Type: Decimal
                case TypeCode.Decimal:
                    return (ValueService__ArrayDecimal.Instance);
                #endregion

                #region Type: DateTime
                case TypeCode.DateTime:
                    return (ValueService__ArrayDateTime.Instance);
                #endregion

                #region Type: String
                case TypeCode.String:
                    return (ValueService__ArrayString.Instance);
                #endregion

                #region Type: Other
                default:
                    // Guid, TimeSpan and DateTimeOffset elements report TypeCode.Object and are
                    // matched by exact type.
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_Guid))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayGuid.Instance);
                        }
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_TimeSpan))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayTimeSpan.Instance);
                        }
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_DateTimeOffset))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayDateTimeOffset.Instance);
                        }
                    // Jagged arrays land here: a byte[][] has element type byte[] and is treated
                    // as an array of binary values, whatever the hint.
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_Array_Byte))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayBinary.Instance);
                        }
                    // Likewise, a char[][] is treated as an array of variable-length wide-string
                    // values.
                    if (valueType.Equals (Structure_TypeCache.TypeOf__System_Array_Char))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayChars_as_ArrayVarWChar.Instance);
                        }
                    // Arrays of readers or streams, including their subclasses, get the array
                    // forms of those services; object[], DBNull[] (whose DBNull code has no case
                    // in this switch) and any other element type fall to the array-common service.
                    if (Structure_TypeCache.TypeOf__SystemIO_TextReader.IsAssignableFrom (valueType))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayTextReader.Instance);
                        }
                    if (Structure_TypeCache.TypeOf__SystemIO_Stream.IsAssignableFrom (valueType))
                        {
                        //-------------------------------------------------
                        return (ValueService__ArrayStream.Instance);
                        }
                    //---------------------------------------------------------
                    return (ValueService__ArrayCommon.Instance);
                #endregion
                }
            }
        }
    }

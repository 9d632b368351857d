/*
 * Turns a property value given as text into the CLR type that matches the property's OLE
 * Automation variant type. ConvertToRequiredType picks one typed helper per variant code, and each
 * helper hands the text to a string parser. Three parse-style exceptions are wrapped into an
 * invalid-operation error naming the property's id, name and type. Text for string-typed or
 * unlisted variant types is returned as it came in.
 */
using System;
using fendevio.data.oledb.core.dbprops_cvts.utils;
using fendevio.lib;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core {
    internal static class Core_PropertyValueConverter {
        /// <summary>
        /// Bundles the error source, descriptor and text so the helpers and the error builder take
        /// one argument, passed by ref so the struct is not copied.
        /// </summary>
        private struct tagData {
            public readonly ErrSourceID RootSrcID;
            public readonly TDBPropertyInfo Info;
            public string Value;

            public tagData(ErrSourceID _RootSrcID, TDBPropertyInfo _Info, string _Value) {
                this.RootSrcID = _RootSrcID;
                this.Info = _Info;
                this.Value = _Value;
            }
        }

        public static object ConvertToRequiredType(ErrSourceID RootSrcID, TDBPropertyInfo PropertyInfo, string Value) {
            // A null value stays null for every variant type, before any parsing.
            if (Value == null) {
                return null;
            }

            tagData data = new tagData(RootSrcID, PropertyInfo, Value);
#pragma warning disable RCS1154
            try {
                // Any variant code without a case here falls out of the switch, and the original
                // string is returned unchanged below.
                switch (PropertyInfo.vt_type) {
                    case fendevio.lib.ole_auto.VarTypeCode.BSTR:
                        return Value; // no need to do conversion: return without conversion

                    case fendevio.lib.ole_auto.VarTypeCode.BOOL:
                        return Helper__To_BOOL(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.I1:
                        return Helper__To_I1(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.I2:
                        return Helper__To_I2(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.I4:
                        return Helper__To_I4(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.I8:
                        return Helper__To_I8(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.UI1:
                        return Helper__To_UI1(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.UI2:
                        return Helper__To_UI2(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.UI4:
                        return Helper__To_UI4(ref data);

                    case fendevio.lib.ole_auto.VarTypeCode.UI8:
                        return Helper__To_UI8(ref data);
                } // switch
            } // try
            catch (Exception e) {
                // Only InvalidCastException, FormatException and OverflowException become a
                // conversion error; any other exception is rethrown untouched.
                if (!Helper__CvtExcFilter(e)) {
                    throw;
                }

                // The caught exception becomes the inner exception, so the parser's message
                // survives. Example: if the UI1 parser throws OverflowException on text that does
                // not fit in a byte, the caller sees an invalid-operation error citing that
                // property.
                Helper__ThrowErr__CantConvert(e, ref data);
            }

#pragma warning restore RCS1154

            return Value; // return the value without modification
        }

        /// <summary>
        /// Each helper returns a nullable. A null from the parser boxes to a null object; otherwise
        /// the caller gets a boxed bool, sbyte, short and so on.
        /// </summary>
        private static bool? Helper__To_BOOL(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_Boolean.Exec(data.Value);
        }

        private static sbyte? Helper__To_I1(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_SByte.Exec(data.Value);
        }

        private static short? Helper__To_I2(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_Int16.Exec(data.Value);
        }

        private static int? Helper__To_I4(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_Int32.Exec(data.Value);
        }

        private static long? Helper__To_I8(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_Int64.Exec(data.Value);
        }

        private static byte? Helper__To_UI1(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_Byte.Exec(data.Value);
        }

        private static ushort? Helper__To_UI2(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_UInt16.Exec(data.Value);
        }

        private static uint? Helper__To_UI4(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_UInt32.Exec(data.Value);
        }

        private static ulong? Helper__To_UI8(ref tagData data) {
            return Core_DBPropCvt__Utils__String_to_UInt64.Exec(data.Value);
        }

        /// <summary>
        /// The checks are type tests, so subclasses of the three exception types are also treated
        /// as conversion failures.
        /// </summary>
        private static bool Helper__CvtExcFilter(Exception exc) {
            if (exc is InvalidCastException) {
                return true;
            }

            if (exc is FormatException) {
                return true;
            }

            if (exc is OverflowException) {
                return true;
            }

            return false;
        }

        private static void Helper__ThrowErr__CantConvert(Exception InnerException, ref tagData data) {
            Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_FAIL, data.RootSrcID, ErrMessageID.prop_err__cant_convert_prop_value_to_req_type_4);
            // Fills the message arguments in the order id, name, variant type.
            err.push2(data.Info.id).push(data.Info.name).push(data.Info.vt_type);
            ThrowSysError.invalid_operation(err, InnerException);
        }
    }
}

/*
 * Turns a value supplied for the NetProv:NestedTransRules property into the NestedTransRules enum.
 * ConvertValue returns None for null, then tries an exact enum of that type, then any integral
 * number, then a string, and raises a conversion error for any other type. Every accepting path
 * applies the same validity check, which admits only 0 and 1. Bad input is reported through one
 * error helper that carries the property name, the value and its type.
 */
using System;
using System.Globalization;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.dbprops_svcs.NetProvider {

	/// <summary>
	/// dbPropertySvc
	/// </summary>
	
	internal static class Core_DBPropSvc__NetProvider__NestedTransRules {
		private const ErrSourceID c_src_id = ErrSourceID.Core_DBPropSvc__NetProvider__NestedTransRules;
		
		private const String c_PropName = "NetProv:NestedTransRules";
		
		private const OleDbPropertiesValues.NetProvider.NestedTransRules c_DefaultValue = OleDbPropertiesValues.NetProvider.NestedTransRules.None;

		// -----------------------------------------------------------------------------
		// converter value if needed
		// -----------------------------------------------------------------------------

		public static OleDbPropertiesValues.NetProvider.NestedTransRules ConvertValue(Object value) {
			if (value == null) {
				return c_DefaultValue;
			}
			// <>
			Type value_type = value.GetType();

			OleDbPropertiesValues.NetProvider.NestedTransRules dest_value;
			// A helper returns false only when the value is not its kind. Once the type matches,
			// bad content goes to the error helper instead of falling through to the next helper.
			if (Helper__TryConvertFromEnum(value, value_type, out dest_value)) {
				return dest_value;
			}
			if (Helper__TryConvertFromNumeric(value, value_type, out dest_value)) {
				return dest_value;
			}
			if (Helper__TryConvertFromString(value, value_type, out dest_value)) {
				return dest_value;
			}
			// Reached for types none of the helpers take, such as Double or Boolean.
			ThrowSysError.cant_convert_value_between_types(c_src_id, value_type, sm_TypeOf__OleDbPropertyValue);
			return c_DefaultValue;
		}
		#region Helper::
		private static readonly System.Type sm_TypeOf__OleDbPropertyValue = Structure_TypeCache.TypeOf__OleDbPropertiesValues_NetProvider_NestedTransRules;
		
		// ---------------------------------------------------------------------------
		// validator
		// ---------------------------------------------------------------------------

		private static Boolean Helper__TryConvertFromEnum(Object value, System.Type value_type, out OleDbPropertiesValues.NetProvider.NestedTransRules result) {
			// The type comparison is exact, so only a boxed NestedTransRules passes. The Int32
			// cast lets the shared check reject combined or undefined bits.
			result = c_DefaultValue;
			// <>
			if (!sm_TypeOf__OleDbPropertyValue.Equals(value_type)) {
				return false;
			}
			// <>
			OleDbPropertiesValues.NetProvider.NestedTransRules src_value = (OleDbPropertiesValues.NetProvider.NestedTransRules)value;
			if (!Helper__IsValidValue((Int32)src_value)) {
				Helper__ThrowErr__InvalidPropValue(value, value_type);
			}
			// <>
			result = src_value;
			return true;
		}

		/// <summary>
		/// Convert.ToInt32 throws OverflowException for a value outside Int32 range, such as a
		/// UInt64 of 5000000000, before validation runs. An in-range value such as 2 converts but
		/// is then rejected.
		/// </summary>
		private static Boolean Helper__TryConvertFromNumeric(Object value, System.Type value_type, out OleDbPropertiesValues.NetProvider.NestedTransRules result) {
			result = c_DefaultValue;
			// <>
			Int32 src_value;
			switch (System.Type.GetTypeCode(value_type)) {
			case TypeCode.SByte:
			case TypeCode.Byte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
			case TypeCode.UInt64:
				src_value = Convert.ToInt32(value, NumberFormatInfo.InvariantInfo);
				if (!Helper__IsValidValue(src_value)) {
					Helper__ThrowErr__InvalidPropValue(value, value_type);
				}
				// <>
				result = (OleDbPropertiesValues.NetProvider.NestedTransRules)src_value;
				return true;
			default:
				return false;
			}
		}

		// ---------------------------------------------------------------------------
		// conversion from string
		// items are separated by "|" or ","
		// ---------------------------------------------------------------------------

		private static Boolean Helper__TryConvertFromString(Object value, System.Type value_type, out OleDbPropertiesValues.NetProvider.NestedTransRules result) {
			// Attempts run in this order: an empty string gives None, then a decimal number, then
			// a split on the first separator present, then a single member name. Whitespace-only
			// text trims to empty and fails in Enum.Parse.
			result = c_DefaultValue;
			// <>
			if (!Structure_TypeCache.TypeOf__System_String.Equals(value_type)) {
				return false;
			}
			String src_value = (String)value;
			// <>
			if (src_value.Length == 0) {
				result = OleDbPropertiesValues.NetProvider.NestedTransRules.None;
				return true;
			}
			// <>
			Int32 num_val;
			// TryParse uses the current culture and allows surrounding spaces and a sign. So " 1 "
			// yields 1, while "-1" parses but is rejected, because -1 with bit 0 cleared is -2.
			if (Int32.TryParse(src_value, out num_val)) {
				if (!Helper__IsValidValue(num_val)) {
					Helper__ThrowErr__InvalidPropValue(value, value_type);
				}
				result = (OleDbPropertiesValues.NetProvider.NestedTransRules)num_val;
				return true;
			}
			// <>
			Int32 sep_cnt = sm_Separators.Length;
			// Separators are tried in array order, so "x|y,z" is split on '|' only, and the item
			// "y,z" goes whole to Enum.Parse.
			for (Int32 sep_idx = 0; sep_idx != sep_cnt; sep_idx++) {
				if (src_value.IndexOf(sm_Separators[sep_idx][0]) != -1) {
					String[] items = src_value.Split(sm_Separators[sep_idx]);
					// <>
					OleDbPropertiesValues.NetProvider.NestedTransRules accum = OleDbPropertiesValues.NetProvider.NestedTransRules.None;
					// found_none and accum enforce the item rules: None may appear at most once
					// and never beside another member, and no member bit may appear twice.
					Boolean found_none = false;
					// <>
					foreach (String xitem in items) {
						OleDbPropertiesValues.NetProvider.NestedTransRules item = OleDbPropertiesValues.NetProvider.NestedTransRules.None;
						try {
							// Each item is trimmed before parsing. An empty item, as in "x|" or
							// "|x", makes Enum.Parse throw ArgumentException, which becomes the
							// inner exception of the invalid-value error.
							item = Helper__ConvertStringToEnumItem(xitem.Trim());
						} catch (System.ArgumentException x) {
							Helper__ThrowErr__InvalidPropValue(value, value_type, x);
						}
						if (item == OleDbPropertiesValues.NetProvider.NestedTransRules.None) {
							if (found_none) {
								Helper__ThrowErr__InvalidPropValue(value, value_type);
							}
							if (accum != OleDbPropertiesValues.NetProvider.NestedTransRules.None) {
								Helper__ThrowErr__InvalidPropValue(value, value_type);
							}
							found_none = true;
						} else {
							if (found_none) {
								Helper__ThrowErr__InvalidPropValue(value, value_type);
							}
							// A shared bit means a member repeats, for example two items that both
							// parse to 1.
							if ((accum & item) != 0) {
								Helper__ThrowErr__InvalidPropValue(value, value_type);
							}
						}
						// <>
						accum |= item;
					}
					// <>
					if (!Helper__IsValidValue((Int32)accum)) {
						Helper__ThrowErr__InvalidPropValue(value, value_type);
					}
					result = accum;
					return true;
				}
			} // for
			// <>
			{
				// No separator was found, so the trimmed string must be one name or a number form
				// that Enum.Parse accepts.
				OleDbPropertiesValues.NetProvider.NestedTransRules sep_val = OleDbPropertiesValues.NetProvider.NestedTransRules.None;
				try {
					sep_val = Helper__ConvertStringToEnumItem(src_value.Trim());
				} catch (System.ArgumentException x) {
					Helper__ThrowErr__InvalidPropValue(value, value_type, x);
				}
				if (!Helper__IsValidValue((Int32)sep_val)) {
					Helper__ThrowErr__InvalidPropValue(value, value_type);
				}
				result = sep_val;
				return true;
			}
		}

		private static OleDbPropertiesValues.NetProvider.NestedTransRules Helper__ConvertStringToEnumItem(String s) {
			return (OleDbPropertiesValues.NetProvider.NestedTransRules)System.Enum.Parse(sm_TypeOf__OleDbPropertyValue, s, true);
		}

		// ---------------------------------------------------------------------------
		// errors handling
		// ---------------------------------------------------------------------------

		private static Boolean Helper__IsValidValue(Int32 x) {
			// Clearing bit 0 and testing for zero admits exactly 0 and 1. For example, 3 becomes 2
			// and -1 becomes -2, and both are rejected.
			x &= ~1;
			return x == 0;
		}

		/// <summary>
		/// Builds an E_INVALIDARG record with this source ID. It pushes the property name, the
		/// value and the full name of its type as the message's three arguments, then raises it
		/// against the "value" argument.
		/// </summary>
		private static void Helper__ThrowErr__InvalidPropValue(Object value, System.Type value_type, System.Exception innerException) {
			Core_ExceptionRecord err = new Core_ExceptionRecord(
				HResultCode.E_INVALIDARG,
				c_src_id,
				ErrMessageID.common_err__incorrect_dbprop_value_3
			);
			err
				.push(c_PropName)
				.push_object(value)
				.push(value_type.FullName)
				;
			ThrowSysError.invalid_arg(err, "value", innerException);
		}

		private static void Helper__ThrowErr__InvalidPropValue(Object value, System.Type value_type) {
			Helper__ThrowErr__InvalidPropValue(value, value_type, null);
		}
		#endregion // Helper

		// ---------------------------------------------------------------------------
		// data
		// ---------------------------------------------------------------------------

		private static readonly Char [][] sm_Separators = new Char[ 2 ][] {
			
			new Char[ 1 ] { '|'  },
			new Char[ 1 ] { ','  }
			
		};
	}
}
//
// eof "Core_DBPropSvc__NetProvider__NestedTransRules.cs"
//

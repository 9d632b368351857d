/*
 * Parses a stored string as a Guid in the 36-character hyphenated form, or in the 38-character
 * form wrapped in braces. to_Guid checks for null, the length and the braces, then hands the start
 * of the hex text to Helper__Convert__HEX. The helper walks sm_rules to match the hyphens and to
 * place each pair of hex digits into a byte slot for the Guid byte constructor. Any other shape or
 * any non-hex digit gives DB_E_CANTCONVERTVALUE.
 */
using System;

using fendevio.lib.com;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_String_to_Guid
		: Core_DBValueCvt_to_Guid
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_String_to_Guid Instance = new Core_DBValueCvt_String_to_Guid();
		private Core_DBValueCvt_String_to_Guid() { }

		public HResultCode to_Guid(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Guid> resultValue)
		{
			resultValue = null;

			if (srcValue.IsDBNull())
				return HResultCode.S_OK;

			string r = ((Core_DBValue__String) srcValue).GetString();

			if (r == null)
				return HResultCode.DB_E_CANTCONVERTVALUE;

			if (r.Length == 0)
				return HResultCode.DB_E_CANTCONVERTVALUE;

			if (StringUtils.GetFront(r) == '{')
			{
				if (r.Length != 38)
					return HResultCode.DB_E_CANTCONVERTVALUE;

				if (StringUtils.GetBack(r) != '}')
					return HResultCode.DB_E_CANTCONVERTVALUE;

				return Helper__Convert__HEX(r, 1, r.Length - 1, out resultValue);
			}

			// Without braces only the exact 36-character length is accepted, so 32 bare hex digits
			// are rejected.
			if (r.Length == 36)
				return Helper__Convert__HEX(r, 0, r.Length, out resultValue);

			return HResultCode.DB_E_CANTCONVERTVALUE;
		}

		private static HResultCode Helper__Convert__HEX(string str, int beg, int end, out Nullable<Guid> resultValue)
		{
			resultValue = null;

			byte[] bytes = new byte[16];
			// Each rule consumes either one hyphen or two hex digits of either case; the 16 byte
			// rules and 4 hyphen rules read exactly 36 characters from beg, which the length
			// checks in to_Guid keep in range.
			for (int i = 0, size = sm_rules.Length; i != size; i++)
			{
				char c = str[beg];
				sbyte i_byte = sm_rules[i];

				if (i_byte == -1)
				{
					if (c != '-')
						return HResultCode.DB_E_CANTCONVERTVALUE;

					beg++;
				}
				else
				{
					byte v = 0;

					if (c >= '0' && c <= '9')
						v = ((byte) (c - '0'));
					else if (c >= 'a' && c <= 'f')
						v = ((byte) (10 + (c - 'a')));
					else if (c >= 'A' && c <= 'F')
						v = ((byte) (10 + (c - 'A')));
					else
						return HResultCode.DB_E_CANTCONVERTVALUE;

					beg++;

					c = str[beg];

					v <<= (4);

					if (c >= '0' && c <= '9')
						v += ((byte) (c - '0'));
					else if (c >= 'a' && c <= 'f')
						v += ((byte) (10 + (c - 'a')));
					else if (c >= 'A' && c <= 'F')
						v += ((byte) (10 + (c - 'A')));
					else
						return HResultCode.DB_E_CANTCONVERTVALUE;

					// The constructor reads the first three groups least significant byte first,
					// so for "00112233-4455-..." the pair 33 lands in bytes[0] and 00 in bytes[3].
					bytes[i_byte] = v;

					beg++;
				}
			}

			resultValue = new Guid(bytes);
			return HResultCode.S_OK;
		}
		private static readonly sbyte[] sm_rules =
		{
			3,
			2,
			1,
			0,
			-1, // -
			5,
			4,

			-1, // -

			7,
			6,

			-1, // -

			8,
			9,

			-1, // -

			10,
			11,
			12,
			13,
			14,
			15,
		};
	}
}

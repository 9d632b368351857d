/*
 * A string converter that offers a fixed list of names as suggestions but still accepts any typed
 * text. It turns a null value into null rather than the empty string the base converter would
 * give. Conversion to string is always allowed; other targets and non-null values are handled by
 * StringConverter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    /// <summary>
    /// Drop-down of the InterBase/Firebird character set names for the text of NONE columns (ctype_none, ctype_user). The list is not exclusive.
    /// </summary>
    internal sealed class CoreUI_Converter_CType__user : StringConverter
    {
        /// <summary>
        /// A single TypeConverterAttribute naming this converter type, built once at type
        /// initialisation.
        /// </summary>
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_CType__user));
        /// <summary>
        /// Built once and handed out as the same collection by every GetStandardValues call.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[]
    {
      "NONE",
      "OCTETS",
      "ASCII",
      "UNICODE_FSS",
      "UTF8",
      "SJIS_0208",
      "EUCJ_0208",
      "DOS437",
      "DOS737",
      "DOS775",
      "DOS850",
      "DOS852",
      "DOS857",
      "DOS858",
      "DOS860",
      "DOS861",
      "DOS862",
      "DOS863",
      "DOS864",
      "DOS865",
      "DOS866",
      "DOS869",
      "ISO8859_1",
      "ISO8859_2",
      "ISO8859_3",
      "ISO8859_4",
      "ISO8859_5",
      "ISO8859_6",
      "ISO8859_7",
      "ISO8859_8",
      "ISO8859_9",
      "ISO8859_13",
      "WIN1250",
      "WIN1251",
      "WIN1252",
      "WIN1253",
      "WIN1254",
      "WIN1255",
      "WIN1256",
      "WIN1257",
      "WIN1258",
      "KOI8R",
      "KOI8U",
      "BIG_5",
      "GB_2312",
      "GBK",
      "KSC_5601",
      "CP943C",
      "TIS620",
      "NEXT",
      "CYRL",
    });

        public CoreUI_Converter_CType__user()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // The cast to object makes this a reference comparison with the cached String type,
            // not a call to Type's == operator.
            if (!(destinationType == (object)Structure_TypeCache.TypeOf__System_String))
                return base.CanConvertTo(context, destinationType);
            return true;
        }

        public override object ConvertTo(
          ITypeDescriptorContext context,
          CultureInfo culture,
          object value,
          Type destinationType)
        {
            // Null is returned unchanged: the property is not set and the provider uses its default.
            if (destinationType == (object)Structure_TypeCache.TypeOf__System_String && value == null)
                return null;
            // Non-null values, and every target other than string, go through StringConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// True together with the non-exclusive answer below makes the editor offer the list while
        /// still taking free text.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        /// <summary>
        /// Not exclusive: a value outside the list is passed to the provider as typed.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        /// <summary>
        /// The context is ignored, so every property using this converter gets the same list.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)=>CoreUI_Converter_CType__user.sm_standardValues;
    }
}

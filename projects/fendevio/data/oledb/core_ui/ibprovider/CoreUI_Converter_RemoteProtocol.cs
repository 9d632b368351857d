/*
 * Supplies text choices for a remote protocol setting. The strings "10" to "13" are offered as
 * suggestions from one static list and are kept as strings, not numbers. The list is not
 * exclusive, so other text is accepted. A null value converted to string stays null, matching
 * c_remote_protocol__default.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_RemoteProtocol : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteProtocol));

        /// <summary>
        /// Created once and shared across instances; GetStandardValues returns this same object on
        /// each call.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[4]
    {
      "10",
      "11",
      "12",
      "13"
    });

        private const string c_remote_protocol__10 = "10";
        private const string c_remote_protocol__11 = "11";
        private const string c_remote_protocol__12 = "12";
        private const string c_remote_protocol__13 = "13";
        private const string c_remote_protocol__default = null;
        public CoreUI_Converter_RemoteProtocol()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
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
            if (destinationType == (object)Structure_TypeCache.TypeOf__System_String && value == null)
                return null;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        /// <summary>
        /// False lets a value outside 10 to 13 be typed in.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(
          ITypeDescriptorContext context)
        {
            return CoreUI_Converter_RemoteProtocol.sm_standardValues;
        }
    }
}

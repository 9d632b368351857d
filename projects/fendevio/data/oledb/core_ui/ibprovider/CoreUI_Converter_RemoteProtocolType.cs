/*
 * Supplies text choices for a remote protocol type setting. Four names, from "rpc" to "lazy_send",
 * are offered as suggestions from one static list. The list is not exclusive, so other text
 * passes. Converting a null value to string returns null, matching c_remote_ptype__default, where
 * the base converter would give an empty string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_RemoteProtocolType : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteProtocolType));
        /// <summary>
        /// Built once at type initialization and shared by every instance; the entries match the
        /// four constants below.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[4]
    {
      "rpc",
      "batch_send",
      "out_of_band",
      "lazy_send"
    });
        private const string c_remote_ptype__rpc = "rpc";
        private const string c_remote_ptype__batch_send = "batch_send";
        private const string c_remote_ptype__out_of_band = "out_of_band";
        private const string c_remote_ptype__lazy_send = "lazy_send";
        private const string c_remote_ptype__default = null;

        public CoreUI_Converter_RemoteProtocolType()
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
        /// False lets users enter names outside the four suggestions.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(
          ITypeDescriptorContext context)
        {
            return CoreUI_Converter_RemoteProtocolType.sm_standardValues;
        }
    }
}

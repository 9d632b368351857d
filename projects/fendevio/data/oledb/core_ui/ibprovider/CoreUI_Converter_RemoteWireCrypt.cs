/*
 * Supplies text choices for a remote wire crypt setting. "disabled", "enabled" and "required" come
 * from one static list as suggestions. Other strings are still accepted because the list is not
 * exclusive. Converting a null value to string returns null, matching c_remote_ptype__default,
 * rather than the empty string the base converter gives.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_RemoteWireCrypt : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteWireCrypt));
        /// <summary>
        /// Shared by every instance and created once; its entries match the three constants below.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[3]
    {
      "disabled",
      "enabled",
      "required"
    });

        private const string c_remote_ptype__disabled = "disabled";
        private const string c_remote_ptype__enabled = "enabled";
        private const string c_remote_ptype__required = "required";
        private const string c_remote_ptype__default = null;

        public CoreUI_Converter_RemoteWireCrypt()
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
        /// False lets values outside the three names be entered.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)=> CoreUI_Converter_RemoteWireCrypt.sm_standardValues;
        
    }
}

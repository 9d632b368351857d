/*
 * Supplies text choices for a remote wire compression setting. "disabled", "enabled" and
 * "required" are offered as suggestions from one static list. Other strings are still accepted
 * because the list is not exclusive. A null value converted to string stays null, matching
 * c_remote_wire_compression__default.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_RemoteWireCompression : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteWireCompression));
        /// <summary>
        /// One collection, created once and shared by all instances, so GetStandardValues allocates
        /// nothing per call.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[3]
    {
      "disabled",
      "enabled",
      "required"
    });
        private const string c_remote_wire_compression__disabled = "disabled";
        private const string c_remote_wire_compression__enabled = "enabled";
        private const string c_remote_wire_compression__required = "required";
        private const string c_remote_wire_compression__default = null;

        public CoreUI_Converter_RemoteWireCompression()
        {
        }

        /// <summary>
        /// Only conversion to string is claimed here; other targets are decided by the base
        /// converter.
        /// </summary>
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
        /// False allows entries beyond the three suggestions.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)=>CoreUI_Converter_RemoteWireCompression.sm_standardValues;
        
    }
}

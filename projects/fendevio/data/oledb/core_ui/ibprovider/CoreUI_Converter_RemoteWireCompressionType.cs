/*
 * Supplies the type converter for a string property that names where the wire compression library
 * comes from. GetStandardValues offers a two-item list that is built once and shared by every
 * instance, and the user may still type other text. ConvertTo returns null for a null value headed
 * to string, and hands all other cases to StringConverter. Conversion from text is inherited from
 * StringConverter unchanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    /// <summary>
    /// Drop-down of compression library sources. The null default leaves the choice unset.
    /// </summary>
    internal sealed class CoreUI_Converter_RemoteWireCompressionType : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteWireCompressionType));
        /// <summary>
        /// Static, so every converter instance returns this same collection. Its order is the order
        /// the entries are offered in.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[2]
    {
      "zlib1.dll",
      "zlib1.builtin"
    });
        /// <summary>
        /// The array above repeats these literals instead of using the constants, so editing a
        /// constant alone leaves the offered list unchanged.
        /// </summary>
        private const string c_remote_wire_compression_type__zlib1_dll = "zlib1.dll";
        private const string c_remote_wire_compression_type__zlib1_builtin = "zlib1.builtin";
        private const string c_remote_wire_compression_type__default = null;
        public CoreUI_Converter_RemoteWireCompressionType()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is claimed here. Other destination types get the base answer.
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
            // Null stays null, so no library source is implied when nothing was chosen.
            if (destinationType == (object)Structure_TypeCache.TypeOf__System_String && value == null)
                return null;
            // Non-null values, and null headed to a type other than string, take the
            // StringConverter path.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        /// <summary>
        /// Not exclusive, so a different library name can be typed in.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(
          ITypeDescriptorContext context)
        {
            return CoreUI_Converter_RemoteWireCompressionType.sm_standardValues;
        }
    }
}

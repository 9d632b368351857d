/*
 * Supplies the fixed text choices for a database client type setting. One static list of four
 * names is offered as suggestions, and any other string is still accepted because the list is not
 * exclusive. Converting a null value to string yields "ib", the same as c_dbclient_type__default,
 * where the base converter would give an empty string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_DbClientType : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_DbClientType));
        /// <summary>
        /// Created once and shared by every instance; GetStandardValues hands out this same
        /// collection.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[4]
    {
      "ib",
      "fb",
      "fb.direct",
      "ya"
    });
        private const string c_dbclient_type__ib = "ib";
        private const string c_dbclient_type__fb = "fb";
        private const string c_dbclient_type__fb_direct = "fb.direct";
        private const string c_dbclient_type__ya = "ya";
        private const string c_dbclient_type__default = "ib";

        public CoreUI_Converter_DbClientType()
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
                return "ib";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        /// <summary>
        /// False lets users type a value outside the four listed names.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(
          ITypeDescriptorContext context)
        {
            return CoreUI_Converter_DbClientType.sm_standardValues;
        }
    }
}

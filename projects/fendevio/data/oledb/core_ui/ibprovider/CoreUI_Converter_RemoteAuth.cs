/*
 * Supplies text choices for a remote authentication setting. Three names are offered as
 * suggestions from one static list, and other strings are still accepted because the list is not
 * exclusive. A null value converted to string stays null, matching c_remote_ptype__default,
 * instead of becoming the empty string the base converter would return.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    internal sealed class CoreUI_Converter_RemoteAuth : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_RemoteAuth));
        /// <summary>
        /// Built once and shared by every instance; the entries match the three name constants
        /// below.
        /// </summary>
        private static readonly TypeConverter.StandardValuesCollection sm_standardValues = new TypeConverter.StandardValuesCollection(new string[3]
    {
      "Legacy_Auth",
      "Win_Sspi",
      "Srp"
    });
        private const string c_remote_ptype__Legacy_Auth = "Legacy_Auth";
        private const string c_remote_ptype__Win_Sspi = "Win_Sspi";
        private const string c_remote_ptype__Srp = "Srp";
        private const string c_remote_ptype__default = null;

        public CoreUI_Converter_RemoteAuth()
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
        /// False allows names beyond the three listed.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)=> CoreUI_Converter_RemoteAuth.sm_standardValues;
        
    }
}

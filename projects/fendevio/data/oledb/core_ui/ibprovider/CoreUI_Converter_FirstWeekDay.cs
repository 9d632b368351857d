using System;
using System.ComponentModel;
using System.Globalization;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core_ui.ibprovider
{
    /// <summary>
    /// Converter of the first day of the week (first_week_day). The provider's list of values is not in this source, so the property is edited as
    /// free text and passed to the provider as typed.
    /// </summary>
    internal sealed class CoreUI_Converter_FirstWeekDay : StringConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_FirstWeekDay));

        public CoreUI_Converter_FirstWeekDay()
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
            // Null is returned unchanged: the property is not set and the provider uses its default.
            if (destinationType == (object)Structure_TypeCache.TypeOf__System_String && value == null)
                return null;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => false;
    }
}

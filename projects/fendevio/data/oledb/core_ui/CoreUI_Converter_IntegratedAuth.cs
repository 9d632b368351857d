/*
 * Supplies a property-grid type converter that suggests the single value "SSPI" for a string
 * property and still lets the user type any other text. The static attribute field lets properties
 * attach this converter by reusing one attribute object.
 */
using System;
using System.ComponentModel;

namespace fendevio.data.oledb.core_ui
{
//=========================================================================
internal sealed class CoreUI_Converter_IntegratedAuth : StringConverter
{
    public CoreUI_Converter_IntegratedAuth()
    {
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return  true;

    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        // False makes the list a suggestion only, so the grid accepts text that is not in it.
        return  false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        return  sm_standardValues;
    }

    public static readonly Attribute AttributeInstance =
        new TypeConverterAttribute(typeof(CoreUI_Converter_IntegratedAuth));

    private static readonly TypeConverter.StandardValuesCollection sm_standardValues =
        new TypeConverter.StandardValuesCollection(new string[]{"SSPI"});
}
//-------------------------------------------------------------------------
}//namespace

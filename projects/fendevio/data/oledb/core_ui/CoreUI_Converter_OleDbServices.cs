/*
 * Converts an OLE DB services setting between text and int flag values. Text comes in through
 * ConvertFrom as a plain number, as one flag name, or as comma-separated names ORed together. An
 * Int32 goes out through ConvertTo as flag names formatted from OleDbServiceValues.
 * GetStandardValues builds a sorted list of the enum members once per converter instance and
 * offers it as suggestions. IsValid and the non-exclusive setting let any other value through.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core_ui
{
    internal sealed class CoreUI_Converter_OleDbServices : TypeConverter
    {
        public static readonly Attribute AttributeInstance = new TypeConverterAttribute(typeof(CoreUI_Converter_OleDbServices));
        private static readonly Type sm_TypeOf__OleDbServiceValues = typeof(CoreUI_Converter_OleDbServices.OleDbServiceValues);
        private static readonly char[] sm_Separator = new char[] { ',' };

        /// <summary>
        /// Built lazily by GetStandardValues and reused after that; it stays null until the first
        /// call.
        /// </summary>
        private TypeConverter.StandardValuesCollection m_standardValues;

        [Flags]
        public enum OleDbServiceValues : int
        {
            DisableAll = 0,
            ResourcePooling = 1,
            TransactionEnlistment = 2,
            ClientCursor = 4,
            AggregationAfterSession = 8,
            EnableAll = -1,
            /// <summary>
            /// -13 is ~12, so Default sets every bit except ClientCursor (4) and
            /// AggregationAfterSession (8).
            /// </summary>
            Default = -13,
        }

        public CoreUI_Converter_OleDbServices()
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (Structure_TypeCache.TypeOf__System_String != (object)sourceType)
                return base.CanConvertFrom(context, sourceType);
            return true;
        }

        public override object ConvertFrom(
          ITypeDescriptorContext context,
          CultureInfo culture,
          object value)
        {
            if (value == null)
                return value;
            // Strings go to the helper, which yields a boxed int rather than an
            // OleDbServiceValues, or null for empty text.
            if (value is string)
                return CoreUI_Converter_OleDbServices.Helper__ConvertFrom_String(context, culture, (string)value);
            return base.ConvertFrom(context, culture, value);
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
            // Only a boxed Int32 is formatted as names: for example, 5 becomes "ResourcePooling,
            // ClientCursor" and -1 becomes "EnableAll". Values of other types fall to the base
            // converter.
            if (destinationType == (object)Structure_TypeCache.TypeOf__System_String && value != null && value.GetType() == Structure_TypeCache.TypeOf__System_Int32)
                return Enum.Format(CoreUI_Converter_OleDbServices.sm_TypeOf__OleDbServiceValues, (CoreUI_Converter_OleDbServices.OleDbServiceValues)(int)value, "G");
            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override TypeConverter.StandardValuesCollection GetStandardValues(
          ITypeDescriptorContext context)
        {
            if (this.m_standardValues == null)
            {
                Array enumValues = Enum.GetValues(CoreUI_Converter_OleDbServices.sm_TypeOf__OleDbServiceValues);
                // Array.Sort compares enum members by their signed int values, so the list runs
                // Default, EnableAll, DisableAll, then the single flags upward.
                Array.Sort(enumValues, 0, enumValues.Length);
                // If two threads build the list at once, only the first stored collection is kept,
                // and both threads return it.
                Interlocked.CompareExchange(ref this.m_standardValues, new TypeConverter.StandardValuesCollection(enumValues), null);
            }
            return this.m_standardValues;
        }

        public override bool IsValid(ITypeDescriptorContext context, object value) => true;

        private static object Helper__ConvertFrom_String(
          ITypeDescriptorContext context,
          CultureInfo culture,
          string value)
        {
            // Empty text yields null rather than an error.
            if (value.Length == 0)
                return null;
            int result;
            // Plain integers, including negative ones such as -13, pass through unchanged and are
            // not checked against the enum.
            if (int.TryParse(value, out result))
                return  result;
            if (value.IndexOf(CoreUI_Converter_OleDbServices.sm_Separator[0]) != -1)
            {
                int num = 0;
                // Each piece is parsed case-insensitively and ORed in, so
                // "ResourcePooling,ClientCursor" gives 1|4 = 5. An unknown name makes Enum.Parse
                // throw ArgumentException.
                foreach (string s in value.Split(CoreUI_Converter_OleDbServices.sm_Separator))
                    num |= CoreUI_Converter_OleDbServices.Helper__ConvertStringToEnumItem(s);
                return  num;
            }
            return CoreUI_Converter_OleDbServices.Helper__ConvertStringToEnumItem(value);
        }

        private static int Helper__ConvertStringToEnumItem(string s) => (int)(CoreUI_Converter_OleDbServices.OleDbServiceValues)Enum.Parse(CoreUI_Converter_OleDbServices.sm_TypeOf__OleDbServiceValues, s, true);
    }
}

/*
 * Declares UI metadata attributes for properties. DateMetaDataAttribute carries the date/time
 * kind, picker style and a .NET format string. The remaining classes are parameterless markers
 * whose presence alone flags a property.
 */
using System;
using galvotor.Library.Enums;

namespace galvotor.Library.Attributes.UI
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DateMetaDataAttribute : Attribute
    {
        public DateMetaDataAttribute(DateTimeTypeEnum dateTimeType, DateTimePickerTypeEnum pickerType,
            string displayFormat)
        {
            DateTimeType = dateTimeType;
            PickerType = pickerType;
            DisplayFormat = displayFormat;
        }

        /// <summary>
        /// Chains to the full constructor first, which sets Default and "F0". The switch then
        /// overrides both for the three listed kinds, so any other DateTimeTypeEnum value keeps
        /// "F0" with the Default picker.
        /// </summary>
        public DateMetaDataAttribute(DateTimeTypeEnum dateTimeType) : this(dateTimeType, DateTimePickerTypeEnum.Default,
            "F0")
        {
            DateTimeType = dateTimeType;

            switch (dateTimeType)
            {
                // The standard .NET format strings chosen are "d" for short date, "t" for short
                // time and "g" for short date plus short time.
                case DateTimeTypeEnum.Date:
                    DisplayFormat = "d";
                    PickerType = DateTimePickerTypeEnum.Default;
                    break;
                case DateTimeTypeEnum.Time:
                    DisplayFormat = "t";
                    PickerType = DateTimePickerTypeEnum.Default;
                    break;
                case DateTimeTypeEnum.Datetime:
                    DisplayFormat = "g";
                    PickerType = DateTimePickerTypeEnum.NoDropDown;
                    break;
            }
        }

        /// <summary>
        /// Runs the single-argument constructor first, so the switch sets DisplayFormat and then
        /// the given picker replaces the one it chose. For example, Datetime with Default yields
        /// "g" with Default instead of NoDropDown.
        /// </summary>
        public DateMetaDataAttribute(DateTimeTypeEnum dateTimeType, DateTimePickerTypeEnum pickerType) : this(
            dateTimeType)
        {
            PickerType = pickerType;
        }

        public DateTimeTypeEnum DateTimeType { get; set; }

        public DateTimePickerTypeEnum PickerType { get; set; }

        /// <summary>
        ///     Formatting date.
        /// </summary>
        /// <remarks>
        ///     https://msdn.microsoft.com/en-US/library/az4se3k1(v=vs.110).aspx
        /// </remarks>
        public string DisplayFormat { get; set; }
    }

    public class DoNotFilterAttribute : Attribute
    {
        public DoNotFilterAttribute()
        {
        }
    }

    public class DoNotSearchAttribute : Attribute
    {
        public DoNotSearchAttribute()
        {
        }
    }

    public class DoNotSortAttribute : Attribute
    {
        public DoNotSortAttribute()
        {
        }
    }

    public class IsHiddenAttribute : Attribute
    {
        public IsHiddenAttribute()
        {
        }
    }

    public class IsImageAttribute : Attribute
    {
        public IsImageAttribute()
        {
        }
    }

    public class IsNotEditableAttribute : Attribute
    {
        public IsNotEditableAttribute()
        {
        }
    }

    public class IsPasswordAttribute : Attribute
    {
        public IsPasswordAttribute()
        {
        }
    }
}

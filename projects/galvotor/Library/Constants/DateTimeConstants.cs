using System;

namespace galvotor.Library.Constants
{
    //Constants for DateTime formatting in all appliciations standardized in the same way
    public static class DateTimeConstants
    {
        /// <summary>
        /// Day comes before month, and HH gives a 24-hour clock, so 5 March 2021 at 14:07 formats
        /// as "05-03-2021 14:07".
        /// </summary>
        public const string DefaultDateTimeFormat = "dd-MM-yyyy HH:mm";
        public const string DefaultDateFormat = "dd-MM-yyyy";
        public const string DefaultTimeFormat = "HH:mm";
    }
}

/*
 * Two enums: whether a value is a date, a time or both, and six picker styles, with Native as
 * zero.
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Enums
{
    public enum DateTimeTypeEnum
    {
        Date,
        Time,
        Datetime
    }

    public enum DateTimePickerTypeEnum
    {
        Native,
        Calendar,
        Rollers,
        List,
        Default,
        NoDropDown
    }


}

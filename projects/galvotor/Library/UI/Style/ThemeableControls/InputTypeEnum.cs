using System;
using galvotor.Library.UI.Style.ThemeableControls.Enum;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    namespace Enum
    {
        /// <summary>
        /// Integer is value 0, so an unassigned field of this type reads as Integer. General
        /// accepts any text.
        /// </summary>
        public enum InputTypeEnum
        {
            Integer,
            Decimal,
            General,
        }
    }
}

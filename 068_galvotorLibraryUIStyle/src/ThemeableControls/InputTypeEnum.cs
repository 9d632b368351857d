using System;
using galvotor.Library.UI.Style.ThemeableControls.Enum;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    namespace Enum
    {
        /// <summary>
        /// Int is value 0, so an unassigned field of this type reads as Int.
        /// </summary>
        public enum InputTypeEnum
        {
            Int,
            Decimal,
        }
    }
}

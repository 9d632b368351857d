using System;

namespace galvotor.Library.Core.Localization
{
    /// <summary>
    /// Marks a connection setting with the id of the localized label shown for it in an input form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataInputLabelAttribute : Attribute
    {
        public DataInputLabelAttribute(int labelId)
        {
            LabelId = labelId;
        }

        public int LabelId { get; }
    }
}

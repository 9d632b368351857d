using System;

namespace galvotor.Library.Attributes.Profiles.UI
{
    /// <summary>
    /// Indicates that multi-line editing is presented and WPF binding TextBox Text="{Binding .., Mode=TwoWay}" will not be generated.
    /// Instead this has to be explicitly declared.
    /// </summary>
    public class MultiLineAttribute : Attribute
    {
        public MultiLineAttribute()
        {
        }

        /// <summary>
        /// Default height is 128 when the attribute sets no Height.
        /// </summary>
        public int Height { get; set; } = 128;
    }
}

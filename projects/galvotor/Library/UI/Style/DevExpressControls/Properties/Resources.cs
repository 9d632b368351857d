/*
 * Loads the grid toolbar images from the assembly's embedded resources. One ResourceManager is
 * created on first use and then reused by every Load method. Each Load method asks it for one
 * named object and casts that object to Bitmap.
 */
namespace galvotor.Library.UI.Style.DevExpressControls.Properties
{
    using global::System;

    /// <summary>
    /// The toolbar images of the grid container, read from Properties/Resources.resx:
    /// Bitmap2 create, Bitmap3 CSV export, Bitmap4 edit, Bitmap6 delete, Bitmap8 Excel and
    /// DataSet export.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Internal, so code outside the assembly cannot create an instance; callers use the static
        /// members.
        /// </summary>
        internal Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created lazily on the first read; later reads return the same manager.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("galvotor.Library.UI.Style.DevExpressControls.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap LoadCreateImage()
        {
            // GetObject returns null for a missing name, and the cast passes that null on; an
            // object of another type makes the cast throw InvalidCastException.
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Bitmap2");
        }

        public static global::System.Drawing.Bitmap LoadCsvExportImage()
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Bitmap3");
        }

        public static global::System.Drawing.Bitmap LoadEditImage()
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Bitmap4");
        }

        public static global::System.Drawing.Bitmap LoadDeleteImage()
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Bitmap6");
        }

        public static global::System.Drawing.Bitmap LoadExcelExportImage()
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Bitmap8");
        }
    }
}

using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// Base class for connection editors controls.
    /// </summary>
    public class ConnectionEditorBase : ThemeableUserControlBase
    {
        /// <summary>
        /// Plain storage for editors that keep the string as text; subclasses that derive it from
        /// another object override the property and leave this field unused.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionEditorBase() 
        {
        }

        /// <summary>
        /// Connection string
        /// </summary>
        public virtual string ConnectionString 
        {
            get
            {
                return this.connectionString;
            }
            set
            {
                this.connectionString = value;
            }
        }
    }
}

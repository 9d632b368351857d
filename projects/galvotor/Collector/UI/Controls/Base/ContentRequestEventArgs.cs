namespace galvotor.Collector.UI.Controls.Base {
    #region

    using System;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    ///     The content request event arguments
    /// </summary>
    public class ContentRequestEventArgs : EventArgs {
        #region Fields

        /// <summary>
        ///     The new content.
        /// </summary>
        private Control newContent;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="ContentRequestEventArgs" /> class.
        /// </summary>
        /// <param name="newContent">
        ///     The new content.
        /// </param>
        public ContentRequestEventArgs( Control newContent ) {
            // Content is fixed once the event is raised, because the setter is private. A null
            // control is stored as given.
            this.Content = newContent;
        }

        #region Public Properties

        /// <summary>
        ///     Gets the custom content.
        /// </summary>
        /// <value>The custom content.</value>
        public Control Content {
            get {
                return this.newContent;
            }

            // Private so that handlers can read the requested content but cannot swap it.
            private set {
                this.newContent = value;
            }
        }

        #endregion
    }
}

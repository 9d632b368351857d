/*
 * Holds the settings of a Visual FoxPro connection for editing in a property grid, and carries
 * them to and from a connection string builder. Each public property is a plain get/set over its
 * backing field. Its attributes set the label, grouping, help text and, for the data source, a
 * file-picker editor. The provider field starts with a resolved default, while the other fields
 * start empty or at the first enum value.
 */
using System;
using System.ComponentModel;

namespace galvotor.Library.DataProviders.VisualFoxPro.Objects
{
    public class VfpConnectionObject
    {
        #region Variables

        private CollatingSequenceType _CollatingSequence;
        private string _DataSource;
        private string _DSN;
        /// <summary>
        /// Resolved once per instance, so a new object already names a provider before any
        /// connection string is read.
        /// </summary>
        private string _Provider = StringResolver.ResolveString(0x168E0D1F);

        #endregion

        public VfpConnectionObject() {}

        #region Properties

        /// <summary>
        /// The letter prefixes in the display names keep the grid order fixed as A to D inside the
        /// single category.
        /// </summary>
        [DisplayName("A.CollatingSequence")]
        [Category("01.System")]
        [Description("COLLATING SEQUENCE")]
        public CollatingSequenceType CollatingSequence
        {
            get { return _CollatingSequence; }
            set { _CollatingSequence = value; }
        }

        /// <summary>
        /// The editor type is named by a string, so it loads only when a designer asks for it.
        /// </summary>
        [DisplayName("B.DataSource")]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("01.System")]
        [Description("DATA SOURCE")]
        [Localizable(true)]
        [Editor("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        [Description("DSN")]
        [DisplayName("C.DSN")]
        [Category("01.System")]
        public string DSN
        {
            get { return _DSN; }
            set { _DSN = value; }
        }

        [DisplayName("D.Provider")]
        [Description("PROVIDER")]
        [Category("01.System")]
        public string Provider
        {
            get { return _Provider; }
            set { _Provider = value; }
        }

        #endregion
    }
}

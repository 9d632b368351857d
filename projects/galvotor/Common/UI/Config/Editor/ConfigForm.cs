/*
 * A window that hosts one ConfigurationEditor docked to fill the client area. The constructor
 * builds the layout, takes the global language code, and then hands the editor its type-info
 * container and the configuration, in that order. Callers reach the editor through the
 * ConfigurationEditor property.
 */
using System.Windows.Forms;
using galvotor.Common.UI.Config.Editor.Controls;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Common.UI.Config.Editor
{
    /// <summary>
    /// Window that shows a configuration in a ConfigurationEditor filling the whole form.
    /// </summary>
    public class ConfigForm : ThemeableFormBase
    {
        private ConfigurationEditor configurationEditor;

        public ConfigForm(IConfiguration configuration, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            InitializeComponent();
            this.SelectedLanguage = LanguageSetter.GlobalLanguageCode;

            // The container must be set before the configuration, so the group views built for
            // the configuration receive it.
            this.configurationEditor.OrmTypeInfoContainer = ormTypeInfoContainer;
            this.configurationEditor.Configuration = configuration;
        }

        public ConfigurationEditor ConfigurationEditor
        {
            get { return this.configurationEditor; }
        }

        /// <summary>
        /// Layout is suspended while the editor is added and resumed without forcing an immediate
        /// layout pass. Font-based autoscaling adapts the 994×575 client size to the system font.
        /// </summary>
        private void InitializeComponent()
        {
            this.configurationEditor = new ConfigurationEditor();
            this.SuspendLayout();
            // 
            // configurationEditor
            // 
            this.configurationEditor.Dock = DockStyle.Fill;
            this.configurationEditor.Name = "configurationEditor";
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(994, 575);
            this.Controls.Add(this.configurationEditor);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Name = "ConfigForm";
            this.Text = "ConfigForm";
            this.ResumeLayout(false);
        }
    }
}

/*
 * Hosts a data-provider explorer view in a themeable window, with a controller that loads the
 * view, takes data providers and queries, and raises FileCreated. The constructor must build the
 * view before the controller loads it. The form then relays the controller's FileCreated event to
 * its own subscribers. The window caption comes from language items looked up by the selected
 * language.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using galvotor.Library.DataProviders;
using galvotor.Library.UI.DataProviders.Controller;
using galvotor.Library.UI.DataProviders.View;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Library.UI.DataProviders.Forms
{
    public class DbExplorerForm : ThemeableFormBase
    {
        private DataProviderExplorerView providerExplorerView;
        private DataProviderExplorerController providerExplorerController;

        private LanguageItems languageItems;
        /// <summary>
        /// Backing delegate for the public FileCreated event, changed only through the
        /// compare-and-swap loops in its accessors.
        /// </summary>
        private EventHandler<FileInfoEventArgs> fileCreated;

        private System.ComponentModel.IContainer components;

        public event EventHandler<FileInfoEventArgs> FileCreated
        {
            // Combines the new handler into a snapshot and stores it only if the field still
            // equals that snapshot; if another thread changed it first, the loop retries with the
            // value it found.
            add
            {
                EventHandler<FileInfoEventArgs> handler = this.fileCreated;
                EventHandler<FileInfoEventArgs> comparand;
                do
                {
                    comparand = handler;
                    EventHandler<FileInfoEventArgs> value2 = (EventHandler<FileInfoEventArgs>)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref fileCreated, value2, comparand);
                }
                while ((object)handler != comparand);
            }

            // Mirrors add, using Delegate.Remove; removing a handler that was never added leaves
            // the list as it was.
            remove
            {
                EventHandler<FileInfoEventArgs> handler = this.fileCreated;
                EventHandler<FileInfoEventArgs> comparand;
                do
                {
                    comparand = handler;
                    EventHandler<FileInfoEventArgs> value2 = (EventHandler<FileInfoEventArgs>)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref fileCreated, value2, comparand);
                }
                while ((object)handler != comparand);
            }
        }

        public DbExplorerForm()
        {
            // The view must exist before LoadView receives it, so InitializeComponent runs first.
            InitializeComponent();
            UpdateLanguage();
            providerExplorerController = new DataProviderExplorerController(SelectedLanguage);
            providerExplorerController.LoadView(providerExplorerView);

            providerExplorerController.FileCreated += ProviderExplorerController_FileCreated;
        }

        /// <summary>
        /// Passes the controller's sender and arguments through unchanged, and does nothing when no
        /// one has subscribed.
        /// </summary>
        private void ProviderExplorerController_FileCreated(object sender, FileInfoEventArgs e)
        {
            if (this.fileCreated != null)
            {
                this.fileCreated(sender, e);
            }
        }

        /// <summary>
        /// Calls LoadView again, then adds providers in enumeration order; a null sequence throws
        /// at the foreach.
        /// </summary>
        public void SetDataProviders(IEnumerable<IDataProvider> dataProviders)
        {
            providerExplorerController.LoadView(providerExplorerView);
            foreach(var dataProvider in dataProviders)
            {
                providerExplorerController.AddDataProvider(dataProvider);
            }
        }

        protected override void UpdateLanguage()
        {
            // The base update runs before this form loads its own language items and caption.
            base.UpdateLanguage();
            languageItems = Library.Language.LanguageManager.Language<LanguageItems>(SelectedLanguage);
            this.Text = languageItems.DbExplorerFormText;
        }

        public void AddQuery(IDataProvider dataProvider, string query)
        {
            providerExplorerController.AddQuery(dataProvider, query);
        }

        public void AddDataProvider(IDataProvider dataProvider)
        {
            providerExplorerController.AddDataProvider(dataProvider);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The components container is disposed only on an explicit Dispose call, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.providerExplorerView = new galvotor.Library.UI.DataProviders.View.DataProviderExplorerView();
            this.SuspendLayout();
            // 
            // providerExplorerView
            // 
            this.providerExplorerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.providerExplorerView.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.providerExplorerView.ForeColor = System.Drawing.Color.Black;
            this.providerExplorerView.Location = new System.Drawing.Point(0, 0);
            this.providerExplorerView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.providerExplorerView.Name = "providerExplorerView";
            this.providerExplorerView.Size = new System.Drawing.Size(844, 520);
            this.providerExplorerView.TabIndex = 0;
            // 
            // DbExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 520);
            this.Controls.Add(this.providerExplorerView);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DbExplorerForm";
            this.Text = "DbExplorerForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace Kodi.Stealth.Launcher
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showKodiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideKodiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startKodiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeKodiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TrayIcon
            // 
            this.TrayIcon.ContextMenuStrip = this.Menu;
            this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
            this.TrayIcon.Text = "TrayIcon";
            this.TrayIcon.Visible = true;
            // 
            // Menu
            // 
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showKodiToolStripMenuItem,
            this.hideKodiToolStripMenuItem,
            this.startKodiToolStripMenuItem,
            this.closeKodiToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.autoStartToolStripMenuItem});
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(153, 158);
            this.Menu.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_Opening);
            // 
            // showKodiToolStripMenuItem
            // 
            this.showKodiToolStripMenuItem.Name = "showKodiToolStripMenuItem";
            this.showKodiToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.showKodiToolStripMenuItem.Text = "Show Kodi";
            this.showKodiToolStripMenuItem.Click += new System.EventHandler(this.showKodiToolStripMenuItem_Click);
            // 
            // hideKodiToolStripMenuItem
            // 
            this.hideKodiToolStripMenuItem.Name = "hideKodiToolStripMenuItem";
            this.hideKodiToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hideKodiToolStripMenuItem.Text = "Hide Kodi";
            this.hideKodiToolStripMenuItem.Click += new System.EventHandler(this.hideKodiToolStripMenuItem_Click);
            // 
            // startKodiToolStripMenuItem
            // 
            this.startKodiToolStripMenuItem.Name = "startKodiToolStripMenuItem";
            this.startKodiToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.startKodiToolStripMenuItem.Text = "Start Kodi";
            this.startKodiToolStripMenuItem.Click += new System.EventHandler(this.startKodiToolStripMenuItem_Click);
            // 
            // closeKodiToolStripMenuItem
            // 
            this.closeKodiToolStripMenuItem.Name = "closeKodiToolStripMenuItem";
            this.closeKodiToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeKodiToolStripMenuItem.Text = "Close Kodi";
            this.closeKodiToolStripMenuItem.Click += new System.EventHandler(this.closeKodiToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // autoStartToolStripMenuItem
            // 
            this.autoStartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem,
            this.disableToolStripMenuItem});
            this.autoStartToolStripMenuItem.Name = "autoStartToolStripMenuItem";
            this.autoStartToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.autoStartToolStripMenuItem.Text = "Auto Start";
            // 
            // enableToolStripMenuItem
            // 
            this.enableToolStripMenuItem.Name = "enableToolStripMenuItem";
            this.enableToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.enableToolStripMenuItem.Text = "Enable";
            this.enableToolStripMenuItem.Click += new System.EventHandler(this.enableToolStripMenuItem_Click);
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            this.disableToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.disableToolStripMenuItem.Text = "Disable";
            this.disableToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Menu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon TrayIcon;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.ToolStripMenuItem showKodiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideKodiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startKodiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeKodiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
    }
}

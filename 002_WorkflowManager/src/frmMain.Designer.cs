namespace WorkflowManager
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.filesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileWorkflowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProfileWorkflowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.importTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsWindowCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTileHor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTileVer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMinimize = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDivider = new System.Windows.Forms.ToolStripSeparator();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDradevoHandleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFileItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuException = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filesToolStripMenuItem,
            this.windowToolStripMenuItem,
            this.debugToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // filesToolStripMenuItem
            // 
            this.filesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileWorkflowToolStripMenuItem,
            this.openProfileWorkflowToolStripMenuItem,
            this.openTemplateToolStripMenuItem,
            this.toolStripMenuItem3,
            this.settingsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.importTemplateToolStripMenuItem,
            this.exportTemplateToolStripMenuItem,
            this.toolStripMenuItem4,
            this.aboutToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.filesToolStripMenuItem.Name = "filesToolStripMenuItem";
            this.filesToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.filesToolStripMenuItem.Text = "&File";
            // 
            // openFileWorkflowToolStripMenuItem
            // 
            this.openFileWorkflowToolStripMenuItem.Name = "openFileWorkflowToolStripMenuItem";
            this.openFileWorkflowToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openFileWorkflowToolStripMenuItem.Text = "Open &File Workflow";
            this.openFileWorkflowToolStripMenuItem.Click += new System.EventHandler(this.openFileWorkflowToolStripMenuItem_Click);
            // 
            // openProfileWorkflowToolStripMenuItem
            // 
            this.openProfileWorkflowToolStripMenuItem.Name = "openProfileWorkflowToolStripMenuItem";
            this.openProfileWorkflowToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openProfileWorkflowToolStripMenuItem.Text = "Open &Profile Workflow";
            this.openProfileWorkflowToolStripMenuItem.Click += new System.EventHandler(this.openProfileWorkflowToolStripMenuItem_Click);
            // 
            // openTemplateToolStripMenuItem
            // 
            this.openTemplateToolStripMenuItem.Name = "openTemplateToolStripMenuItem";
            this.openTemplateToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openTemplateToolStripMenuItem.Text = "Open &Template Workflow";
            this.openTemplateToolStripMenuItem.Click += new System.EventHandler(this.openTemplateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(207, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.settingsToolStripMenuItem.Text = "&User Preferences";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(207, 6);
            // 
            // importTemplateToolStripMenuItem
            // 
            this.importTemplateToolStripMenuItem.Name = "importTemplateToolStripMenuItem";
            this.importTemplateToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.importTemplateToolStripMenuItem.Text = "&Import Template";
            this.importTemplateToolStripMenuItem.Click += new System.EventHandler(this.importTemplateToolStripMenuItem_Click);
            // 
            // exportTemplateToolStripMenuItem
            // 
            this.exportTemplateToolStripMenuItem.Name = "exportTemplateToolStripMenuItem";
            this.exportTemplateToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exportTemplateToolStripMenuItem.Text = "&Export Template";
            this.exportTemplateToolStripMenuItem.Click += new System.EventHandler(this.exportTemplateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(207, 6);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
            this.aboutToolStripMenuItem1.Text = "&About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(207, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsWindowCascade,
            this.tsTileHor,
            this.tsTileVer,
            this.tsMinimize,
            this.tsCloseAll,
            this.tsDivider});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.windowToolStripMenuItem.Text = "&Window";
            this.windowToolStripMenuItem.DropDownOpening += new System.EventHandler(this.windowToolStripMenuItem_DropDownOpening);
            // 
            // tsWindowCascade
            // 
            this.tsWindowCascade.Name = "tsWindowCascade";
            this.tsWindowCascade.Size = new System.Drawing.Size(160, 22);
            this.tsWindowCascade.Text = "&Cascade";
            this.tsWindowCascade.Click += new System.EventHandler(this.tsWindowCascade_Click);
            // 
            // tsTileHor
            // 
            this.tsTileHor.Name = "tsTileHor";
            this.tsTileHor.Size = new System.Drawing.Size(160, 22);
            this.tsTileHor.Text = "Tile &Horizontally";
            this.tsTileHor.Click += new System.EventHandler(this.tsTileHor_Click);
            // 
            // tsTileVer
            // 
            this.tsTileVer.Name = "tsTileVer";
            this.tsTileVer.Size = new System.Drawing.Size(160, 22);
            this.tsTileVer.Text = "Tile &Vertically";
            this.tsTileVer.Click += new System.EventHandler(this.tsTileVer_Click);
            // 
            // tsMinimize
            // 
            this.tsMinimize.Name = "tsMinimize";
            this.tsMinimize.Size = new System.Drawing.Size(160, 22);
            this.tsMinimize.Text = "&Minimize All";
            this.tsMinimize.Click += new System.EventHandler(this.tsMinimize_Click);
            // 
            // tsCloseAll
            // 
            this.tsCloseAll.Name = "tsCloseAll";
            this.tsCloseAll.Size = new System.Drawing.Size(160, 22);
            this.tsCloseAll.Text = "C&lose All";
            this.tsCloseAll.Click += new System.EventHandler(this.tsCloseAll_Click);
            // 
            // tsDivider
            // 
            this.tsDivider.Name = "tsDivider";
            this.tsDivider.Size = new System.Drawing.Size(157, 6);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setDradevoHandleToolStripMenuItem,
            this.addFileItemToolStripMenuItem,
            this.mnuException});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.debugToolStripMenuItem.Text = "Debug";
            this.debugToolStripMenuItem.Visible = false;
            // 
            // setDradevoHandleToolStripMenuItem
            // 
            this.setDradevoHandleToolStripMenuItem.Name = "setDradevoHandleToolStripMenuItem";
            this.setDradevoHandleToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.setDradevoHandleToolStripMenuItem.Text = "Set Dradevo Handle";
            // 
            // addFileItemToolStripMenuItem
            // 
            this.addFileItemToolStripMenuItem.Name = "addFileItemToolStripMenuItem";
            this.addFileItemToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.addFileItemToolStripMenuItem.Text = "Add File Item";
            this.addFileItemToolStripMenuItem.Click += new System.EventHandler(this.addFileItemToolStripMenuItem_Click);
            // 
            // mnuException
            // 
            this.mnuException.Name = "mnuException";
            this.mnuException.Size = new System.Drawing.Size(170, 22);
            this.mnuException.Text = "Throw Exception";
            this.mnuException.Click += new System.EventHandler(this.mnuException_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(129)))), ((int)(((byte)(152)))));
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "Workflow Manager";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem filesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFileWorkflowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsWindowCascade;
        private System.Windows.Forms.ToolStripMenuItem tsTileHor;
        private System.Windows.Forms.ToolStripMenuItem tsTileVer;
        private System.Windows.Forms.ToolStripMenuItem tsMinimize;
        private System.Windows.Forms.ToolStripMenuItem tsCloseAll;
        private System.Windows.Forms.ToolStripSeparator tsDivider;
        private System.Windows.Forms.ToolStripMenuItem openProfileWorkflowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem importTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exportTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDradevoHandleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFileItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuException;
    }
}

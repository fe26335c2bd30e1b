namespace SearchApp
{
    partial class frmInfotrack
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
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.wbrInfotrack = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            this.txtUrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtUrl.Location = new System.Drawing.Point(0, 0);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.ReadOnly = true;
            this.txtUrl.Size = new System.Drawing.Size(1008, 20);
            this.txtUrl.TabIndex = 0;
            // 
            // wbrInfotrack
            // 
            this.wbrInfotrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbrInfotrack.Location = new System.Drawing.Point(0, 20);
            this.wbrInfotrack.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbrInfotrack.Name = "wbrInfotrack";
            this.wbrInfotrack.Size = new System.Drawing.Size(1008, 709);
            this.wbrInfotrack.TabIndex = 1;
            // 
            // frmInfotrack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.wbrInfotrack);
            this.Controls.Add(this.txtUrl);
            this.Name = "frmInfotrack";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InfoTrack";
            this.Load += new System.EventHandler(this.frmInfotrack_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.WebBrowser wbrInfotrack;
    }
}

namespace WorkflowManager.Controls
{
    partial class AddWhenControl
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

        private void InitializeComponent()
        {
            this.rdoEntry = new System.Windows.Forms.RadioButton();
            this.cboWaitType = new System.Windows.Forms.ComboBox();
            this.rdoWhen = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoEntry
            // 
            this.rdoEntry.AutoCheck = false;
            this.rdoEntry.AutoSize = true;
            this.rdoEntry.Location = new System.Drawing.Point(6, 21);
            this.rdoEntry.Name = "rdoEntry";
            this.rdoEntry.Size = new System.Drawing.Size(141, 17);
            this.rdoEntry.TabIndex = 0;
            this.rdoEntry.TabStop = true;
            this.rdoEntry.Text = "When File is first created";
            this.rdoEntry.UseVisualStyleBackColor = true;
            this.rdoEntry.Click += new System.EventHandler(this.rdoEntry_Click);
            // 
            // cboWaitType
            // 
            this.cboWaitType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWaitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWaitType.FormattingEnabled = true;
            this.cboWaitType.Location = new System.Drawing.Point(61, 46);
            this.cboWaitType.Name = "cboWaitType";
            this.cboWaitType.Size = new System.Drawing.Size(144, 21);
            this.cboWaitType.TabIndex = 2;
            this.cboWaitType.TextChanged += new System.EventHandler(this.cboWaitType_TextChanged);
            // 
            // rdoWhen
            // 
            this.rdoWhen.AutoCheck = false;
            this.rdoWhen.AutoSize = true;
            this.rdoWhen.Checked = true;
            this.rdoWhen.Location = new System.Drawing.Point(6, 48);
            this.rdoWhen.Name = "rdoWhen";
            this.rdoWhen.Size = new System.Drawing.Size(54, 17);
            this.rdoWhen.TabIndex = 1;
            this.rdoWhen.TabStop = true;
            this.rdoWhen.Text = "When";
            this.rdoWhen.UseVisualStyleBackColor = true;
            this.rdoWhen.Click += new System.EventHandler(this.rdoWhen_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoEntry);
            this.groupBox1.Controls.Add(this.rdoWhen);
            this.groupBox1.Controls.Add(this.cboWaitType);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(211, 74);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add to File";
            // 
            // AddWhenControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "AddWhenControl";
            this.Size = new System.Drawing.Size(211, 74);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton rdoEntry;
        private System.Windows.Forms.ComboBox cboWaitType;
        private System.Windows.Forms.RadioButton rdoWhen;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}

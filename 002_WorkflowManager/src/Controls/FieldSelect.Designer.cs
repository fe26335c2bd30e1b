namespace WorkflowManager.Controls
{
    partial class FieldSelect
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
            this.cboTable = new System.Windows.Forms.ComboBox();
            this.cboField = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboTable
            // 
            this.cboTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable.Location = new System.Drawing.Point(0, 0);
            this.cboTable.Name = "cboTable";
            this.cboTable.Size = new System.Drawing.Size(106, 21);
            this.cboTable.TabIndex = 0;
            // 
            // cboField
            // 
            this.cboField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboField.Location = new System.Drawing.Point(112, 0);
            this.cboField.Name = "cboField";
            this.cboField.Size = new System.Drawing.Size(112, 21);
            this.cboField.TabIndex = 1;
            this.cboField.SelectedIndexChanged += new System.EventHandler(this.cboField_SelectedIndexChanged);
            // 
            // FieldSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboField);
            this.Controls.Add(this.cboTable);
            this.Name = "FieldSelect";
            this.Size = new System.Drawing.Size(224, 21);
            this.Load += new System.EventHandler(this.FieldSelect_Load);
            this.Resize += new System.EventHandler(this.FieldSelect_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboTable;
        public System.Windows.Forms.ComboBox cboField;
    }
}

namespace WorkflowManager.Controls
{
    partial class DateSelect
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
            this.cboDateType = new System.Windows.Forms.ComboBox();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.fsField = new WorkflowManager.Controls.DateFieldSelect();
            this.SuspendLayout();
            // 
            // cboDateType
            // 
            this.cboDateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDateType.FormattingEnabled = true;
            this.cboDateType.Location = new System.Drawing.Point(0, 0);
            this.cboDateType.Name = "cboDateType";
            this.cboDateType.Size = new System.Drawing.Size(121, 21);
            this.cboDateType.TabIndex = 0;
            this.cboDateType.SelectedIndexChanged += new System.EventHandler(this.cboDateType_SelectedIndexChanged);
            // 
            // txtOffset
            // 
            this.txtOffset.Enabled = false;
            this.txtOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOffset.Location = new System.Drawing.Point(127, 0);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(40, 21);
            this.txtOffset.TabIndex = 1;
            this.txtOffset.Validating += new System.ComponentModel.CancelEventHandler(this.txtOffset_Validating);
            // 
            // fsField
            // 
            this.fsField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsField.Enabled = false;
            this.fsField.Field = "";
            this.fsField.Location = new System.Drawing.Point(173, 0);
            this.fsField.Name = "fsField";
            this.fsField.Size = new System.Drawing.Size(224, 21);
            this.fsField.TabIndex = 2;
            this.fsField.Table = "";
            this.fsField.FieldChanged += new WorkflowManager.Controls.ValueChangedEventHandler(this.fsField_FieldChanged);
            // 
            // DateSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.fsField);
            this.Controls.Add(this.cboDateType);
            this.MaximumSize = new System.Drawing.Size(0, 21);
            this.MinimumSize = new System.Drawing.Size(398, 21);
            this.Name = "DateSelect";
            this.Size = new System.Drawing.Size(398, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cboDateType;
        private DateFieldSelect fsField;
        private System.Windows.Forms.TextBox txtOffset;
    }
}

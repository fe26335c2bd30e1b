namespace WorkflowManager.Controls
{
    partial class BillingOptionsControl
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
            this.label29 = new System.Windows.Forms.Label();
            this.numUnits = new System.Windows.Forms.NumericUpDown();
            this.rdoClock = new System.Windows.Forms.RadioButton();
            this.rdoTimesheet = new System.Windows.Forms.RadioButton();
            this.label20 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.grpBilling = new System.Windows.Forms.GroupBox();
            this.cboAssignee = new System.Windows.Forms.ComboBox();
            this.timeItemLookup = new WorkflowManager.Controls.TimeItemLookup();
            ((System.ComponentModel.ISupportInitialize)(this.numUnits)).BeginInit();
            this.grpBilling.SuspendLayout();
            this.SuspendLayout();
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(368, 47);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(29, 13);
            this.label29.TabIndex = 8;
            this.label29.Text = "units";
            // 
            // numUnits
            // 
            this.numUnits.Location = new System.Drawing.Point(285, 45);
            this.numUnits.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.numUnits.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUnits.Name = "numUnits";
            this.numUnits.Size = new System.Drawing.Size(77, 20);
            this.numUnits.TabIndex = 7;
            this.numUnits.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rdoClock
            // 
            this.rdoClock.AutoCheck = false;
            this.rdoClock.AutoSize = true;
            this.rdoClock.Checked = true;
            this.rdoClock.Location = new System.Drawing.Point(77, 45);
            this.rdoClock.Name = "rdoClock";
            this.rdoClock.Size = new System.Drawing.Size(85, 17);
            this.rdoClock.TabIndex = 5;
            this.rdoClock.TabStop = true;
            this.rdoClock.Text = "Start a clock";
            this.rdoClock.UseVisualStyleBackColor = true;
            this.rdoClock.Click += new System.EventHandler(this.rdoClock_Click);
            // 
            // rdoTimesheet
            // 
            this.rdoTimesheet.AutoCheck = false;
            this.rdoTimesheet.AutoSize = true;
            this.rdoTimesheet.Location = new System.Drawing.Point(178, 45);
            this.rdoTimesheet.Name = "rdoTimesheet";
            this.rdoTimesheet.Size = new System.Drawing.Size(104, 17);
            this.rdoTimesheet.TabIndex = 6;
            this.rdoTimesheet.TabStop = true;
            this.rdoTimesheet.Text = "Add a timesheet:";
            this.rdoTimesheet.UseVisualStyleBackColor = true;
            this.rdoTimesheet.Click += new System.EventHandler(this.rdoTimesheet_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 22);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "Billing Code:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Action:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(226, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Assignee:";
            // 
            // grpBilling
            // 
            this.grpBilling.Controls.Add(this.cboAssignee);
            this.grpBilling.Controls.Add(this.timeItemLookup);
            this.grpBilling.Controls.Add(this.label1);
            this.grpBilling.Controls.Add(this.numUnits);
            this.grpBilling.Controls.Add(this.rdoTimesheet);
            this.grpBilling.Controls.Add(this.label3);
            this.grpBilling.Controls.Add(this.rdoClock);
            this.grpBilling.Controls.Add(this.label29);
            this.grpBilling.Controls.Add(this.label20);
            this.grpBilling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBilling.Location = new System.Drawing.Point(0, 0);
            this.grpBilling.Name = "grpBilling";
            this.grpBilling.Size = new System.Drawing.Size(403, 71);
            this.grpBilling.TabIndex = 0;
            this.grpBilling.TabStop = false;
            this.grpBilling.Text = "Billing";
            // 
            // cboAssignee
            // 
            this.cboAssignee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAssignee.FormattingEnabled = true;
            this.cboAssignee.Location = new System.Drawing.Point(285, 19);
            this.cboAssignee.Name = "cboAssignee";
            this.cboAssignee.Size = new System.Drawing.Size(112, 21);
            this.cboAssignee.TabIndex = 3;
            // 
            // timeItemLookup
            // 
            this.timeItemLookup.Location = new System.Drawing.Point(77, 19);
            this.timeItemLookup.Name = "timeItemLookup";
            this.timeItemLookup.Size = new System.Drawing.Size(109, 20);
            this.timeItemLookup.TabIndex = 1;
            this.timeItemLookup.TimeItem = null;
            // 
            // BillingOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBilling);
            this.Name = "BillingOptionsControl";
            this.Size = new System.Drawing.Size(403, 71);
            ((System.ComponentModel.ISupportInitialize)(this.numUnits)).EndInit();
            this.grpBilling.ResumeLayout(false);
            this.grpBilling.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown numUnits;
        private System.Windows.Forms.RadioButton rdoClock;
        private System.Windows.Forms.RadioButton rdoTimesheet;
        private System.Windows.Forms.Label label20;
        private TimeItemLookup timeItemLookup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpBilling;
        private System.Windows.Forms.ComboBox cboAssignee;
    }
}

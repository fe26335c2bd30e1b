namespace WorkflowManager.Controls
{
    partial class OwnerSelect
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

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support.
      /// </summary>
      private void InitializeComponent()
      {
        this.cboUserRole = new System.Windows.Forms.ComboBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.pnlFileRole = new System.Windows.Forms.Panel();
        this.rdoFileRole = new System.Windows.Forms.RadioButton();
        this.cboFileRole = new System.Windows.Forms.ComboBox();
        this.pnlUserRole = new System.Windows.Forms.Panel();
        this.rdoUserRole = new System.Windows.Forms.RadioButton();
        this.groupBox1.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.pnlFileRole.SuspendLayout();
        this.pnlUserRole.SuspendLayout();
        this.SuspendLayout();
        // 
        // cboUserRole
        // 
        this.cboUserRole.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.cboUserRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboUserRole.FormattingEnabled = true;
        this.cboUserRole.Location = new System.Drawing.Point(81, 3);
        this.cboUserRole.Name = "cboUserRole";
        this.cboUserRole.Size = new System.Drawing.Size(115, 21);
        this.cboUserRole.TabIndex = 1;
        this.cboUserRole.DropDown += new System.EventHandler(this.cboUserRole_DropDown);
        this.cboUserRole.SelectedIndexChanged += new System.EventHandler(this.cboUserRole_SelectedIndexChanged);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.tableLayoutPanel1);
        this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBox1.Location = new System.Drawing.Point(0, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(208, 73);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Task Owner";
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
        this.tableLayoutPanel1.Controls.Add(this.pnlFileRole, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.pnlUserRole, 0, 1);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.Size = new System.Drawing.Size(202, 54);
        this.tableLayoutPanel1.TabIndex = 6;
        // 
        // pnlFileRole
        // 
        this.pnlFileRole.Controls.Add(this.rdoFileRole);
        this.pnlFileRole.Controls.Add(this.cboFileRole);
        this.pnlFileRole.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlFileRole.Location = new System.Drawing.Point(3, 0);
        this.pnlFileRole.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.pnlFileRole.Name = "pnlFileRole";
        this.pnlFileRole.Size = new System.Drawing.Size(199, 27);
        this.pnlFileRole.TabIndex = 0;
        // 
        // rdoFileRole
        // 
        this.rdoFileRole.AutoCheck = false;
        this.rdoFileRole.Location = new System.Drawing.Point(3, 3);
        this.rdoFileRole.Name = "rdoFileRole";
        this.rdoFileRole.Size = new System.Drawing.Size(72, 21);
        this.rdoFileRole.TabIndex = 0;
        this.rdoFileRole.TabStop = true;
        this.rdoFileRole.Text = "Standard:";
        this.rdoFileRole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.rdoFileRole.UseVisualStyleBackColor = true;
        this.rdoFileRole.Click += new System.EventHandler(this.rdoFileRole_Click);
        // 
        // cboFileRole
        // 
        this.cboFileRole.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.cboFileRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboFileRole.FormattingEnabled = true;
        this.cboFileRole.Items.AddRange(new object[] {
            "Current User",
            "File Owner",
            "File Manager",
            "Role on File"});
        this.cboFileRole.Location = new System.Drawing.Point(81, 3);
        this.cboFileRole.Name = "cboFileRole";
        this.cboFileRole.Size = new System.Drawing.Size(115, 21);
        this.cboFileRole.TabIndex = 1;
        this.cboFileRole.SelectedIndexChanged += new System.EventHandler(this.cboFileRole_SelectedIndexChanged);
        // 
        // pnlUserRole
        // 
        this.pnlUserRole.Controls.Add(this.rdoUserRole);
        this.pnlUserRole.Controls.Add(this.cboUserRole);
        this.pnlUserRole.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlUserRole.Location = new System.Drawing.Point(3, 27);
        this.pnlUserRole.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.pnlUserRole.Name = "pnlUserRole";
        this.pnlUserRole.Size = new System.Drawing.Size(199, 27);
        this.pnlUserRole.TabIndex = 1;
        // 
        // rdoUserRole
        // 
        this.rdoUserRole.AutoCheck = false;
        this.rdoUserRole.Location = new System.Drawing.Point(3, 3);
        this.rdoUserRole.Name = "rdoUserRole";
        this.rdoUserRole.Size = new System.Drawing.Size(72, 21);
        this.rdoUserRole.TabIndex = 0;
        this.rdoUserRole.TabStop = true;
        this.rdoUserRole.Text = "File Role:";
        this.rdoUserRole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.rdoUserRole.UseVisualStyleBackColor = true;
        this.rdoUserRole.Click += new System.EventHandler(this.rdoUserRole_Click);
        // 
        // OwnerSelect
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.groupBox1);
        this.Name = "OwnerSelect";
        this.Size = new System.Drawing.Size(208, 73);
        this.groupBox1.ResumeLayout(false);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.pnlFileRole.ResumeLayout(false);
        this.pnlUserRole.ResumeLayout(false);
        this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.ComboBox cboUserRole;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.ComboBox cboFileRole;
      private System.Windows.Forms.RadioButton rdoUserRole;
      private System.Windows.Forms.RadioButton rdoFileRole;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel pnlFileRole;
      private System.Windows.Forms.Panel pnlUserRole;
    }
}

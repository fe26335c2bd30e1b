namespace WorkflowManager.Forms
{
    partial class WorkflowForm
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsZoomFit = new System.Windows.Forms.ToolStripButton();
            this.lblZoom = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCurrent = new System.Windows.Forms.ToolStripButton();
            this.tsCompleted = new System.Windows.Forms.ToolStripButton();
            this.tsPotential = new System.Windows.Forms.ToolStripButton();
            this.tsUnreachable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLegend = new System.Windows.Forms.ToolStripButton();
            this.tsCentre = new System.Windows.Forms.ToolStripButton();
            this.canvas = new WorkflowManager.Canvas();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsZoomIn,
            this.tsZoomOut,
            this.tsZoomFit,
            this.lblZoom,
            this.toolStripSeparator1,
            this.tsCurrent,
            this.tsCompleted,
            this.tsPotential,
            this.tsUnreachable,
            this.toolStripSeparator2,
            this.tsLegend,
            this.tsCentre});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tsZoomIn
            // 
            this.tsZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsZoomIn.Name = "tsZoomIn";
            this.tsZoomIn.Text = "Zoom In";
            this.tsZoomIn.Click += new System.EventHandler(this.tsZoomIn_Click);
            // 
            // tsZoomOut
            // 
            this.tsZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsZoomOut.Name = "tsZoomOut";
            this.tsZoomOut.Text = "Zoom Out";
            this.tsZoomOut.Click += new System.EventHandler(this.tsZoomOut_Click);
            // 
            // tsZoomFit
            // 
            this.tsZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsZoomFit.Name = "tsZoomFit";
            this.tsZoomFit.Text = "Fit";
            this.tsZoomFit.Click += new System.EventHandler(this.tsZoomFit_Click);
            // 
            // lblZoom
            // 
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Text = "100%";
            // 
            // tsCurrent
            // 
            this.tsCurrent.Checked = true;
            this.tsCurrent.CheckOnClick = true;
            this.tsCurrent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCurrent.Name = "tsCurrent";
            this.tsCurrent.Text = "Current";
            this.tsCurrent.CheckedChanged += new System.EventHandler(this.tsFilter_CheckedChanged);
            // 
            // tsCompleted
            // 
            this.tsCompleted.Checked = true;
            this.tsCompleted.CheckOnClick = true;
            this.tsCompleted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsCompleted.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCompleted.Name = "tsCompleted";
            this.tsCompleted.Text = "Completed";
            this.tsCompleted.CheckedChanged += new System.EventHandler(this.tsFilter_CheckedChanged);
            // 
            // tsPotential
            // 
            this.tsPotential.Checked = true;
            this.tsPotential.CheckOnClick = true;
            this.tsPotential.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsPotential.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsPotential.Name = "tsPotential";
            this.tsPotential.Text = "Potential";
            this.tsPotential.CheckedChanged += new System.EventHandler(this.tsFilter_CheckedChanged);
            // 
            // tsUnreachable
            // 
            this.tsUnreachable.Checked = true;
            this.tsUnreachable.CheckOnClick = true;
            this.tsUnreachable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsUnreachable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsUnreachable.Name = "tsUnreachable";
            this.tsUnreachable.Text = "Unreachable";
            this.tsUnreachable.CheckedChanged += new System.EventHandler(this.tsFilter_CheckedChanged);
            // 
            // tsLegend
            // 
            this.tsLegend.CheckOnClick = true;
            this.tsLegend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLegend.Name = "tsLegend";
            this.tsLegend.Text = "Legend";
            this.tsLegend.CheckedChanged += new System.EventHandler(this.tsLegend_CheckedChanged);
            // 
            // tsCentre
            // 
            this.tsCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCentre.Name = "tsCentre";
            this.tsCentre.Text = "Centre View";
            this.tsCentre.Click += new System.EventHandler(this.tsCentre_Click);
            // 
            // canvas
            // 
            this.canvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.canvas.Location = new System.Drawing.Point(0, 25);
            this.canvas.Name = "canvas";
            this.canvas.Size = new System.Drawing.Size(800, 475);
            this.canvas.TabIndex = 1;
            // 
            // WorkflowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.canvas);
            this.Controls.Add(this.toolStrip1);
            this.Name = "WorkflowForm";
            this.Text = "Workflow";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsZoomIn;
        private System.Windows.Forms.ToolStripButton tsZoomOut;
        private System.Windows.Forms.ToolStripButton tsZoomFit;
        private System.Windows.Forms.ToolStripLabel lblZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsCurrent;
        private System.Windows.Forms.ToolStripButton tsCompleted;
        private System.Windows.Forms.ToolStripButton tsPotential;
        private System.Windows.Forms.ToolStripButton tsUnreachable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsLegend;
        private System.Windows.Forms.ToolStripButton tsCentre;
        private WorkflowManager.Canvas canvas;
    }
}

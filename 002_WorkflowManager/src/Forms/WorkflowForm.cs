using System;
using System.Windows.Forms;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// The MDI child that shows one workflow (a file, a profile or a template) on a Canvas, with a
    /// toolbar for zoom, view filters, legend and centring.
    /// </summary>
    public partial class WorkflowForm : Form
    {
        public string ID;
        public Canvas.WorkflowType Type;

        public WorkflowForm(Canvas.WorkflowType type, string id)
        {
            InitializeComponent();
            ID = id;
            Type = type;
            Text = type.ToString() + " Workflow - " + id;

            canvas.wfType = type;
            canvas.wfID = id;
            canvas.ZoomChanged += new EventHandler(canvas_ZoomChanged);
            // A click on the canvas takes the focus back (a message box returns it to the main window), so
            // that ProcessCmdKey gets the keys again.
            canvas.MouseDown += (sender, e) => canvas.Focus();
            // The Unreachable filter starts from the user's HIDE_UNREACHABLE preference.
            tsUnreachable.Checked = !Canvas.HIDE_UNREACHABLE;
            ApplyViewFilters();
            canvas.RefreshData(true);
        }

        public void AddNewItem()
        {
            canvas.AddNewItem();
        }

        public void OpenItemProperties(int itemId)
        {
            canvas.OpenItemProperties(itemId);
        }

        /// <summary>
        /// Reloads the whole workflow from the database.
        /// </summary>
        public void ReloadData()
        {
            canvas.RefreshData(true);
        }

        /// <summary>
        /// Picks up changes made meanwhile in Dradevo (file workflows only).
        /// </summary>
        public void RefreshData()
        {
            canvas.RefreshData(false);
        }

        private void ApplyViewFilters()
        {
            canvas.SetViewFilters(tsCurrent.Checked, tsCompleted.Checked, tsPotential.Checked, tsUnreachable.Checked);
            canvas.bUpdated = true;
        }

        private void canvas_ZoomChanged(object sender, EventArgs e)
        {
            lblZoom.Text = Math.Round(canvas.dZoom * 100).ToString() + "%";
        }

        private void tsZoomIn_Click(object sender, EventArgs e)
        {
            canvas.ZoomIn();
        }

        private void tsZoomOut_Click(object sender, EventArgs e)
        {
            canvas.ZoomOut();
        }

        private void tsZoomFit_Click(object sender, EventArgs e)
        {
            canvas.SetZoom(0);
            canvas.CentreView();
        }

        private void tsCentre_Click(object sender, EventArgs e)
        {
            canvas.CentreView();
        }

        private void tsFilter_CheckedChanged(object sender, EventArgs e)
        {
            ApplyViewFilters();
        }

        private void tsLegend_CheckedChanged(object sender, EventArgs e)
        {
            canvas.bShowLegend = tsLegend.Checked;
            canvas.bUpdated = true;
        }

        /// <summary>
        /// Arrow keys move the view by Canvas.MOVE_AMOUNT, Esc cancels the pending action and
        /// Delete deletes the selected items, wherever the focus is on the form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left: canvas.MoveView(Canvas.MOVE_AMOUNT, 0); return true;
                case Keys.Right: canvas.MoveView(-Canvas.MOVE_AMOUNT, 0); return true;
                case Keys.Up: canvas.MoveView(0, Canvas.MOVE_AMOUNT); return true;
                case Keys.Down: canvas.MoveView(0, -Canvas.MOVE_AMOUNT); return true;
                case Keys.Escape: canvas.CancelAction(); return true;
                case Keys.Delete: canvas.DeleteSelected(); return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

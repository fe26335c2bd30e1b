using System;
using System.Data;
using System.Windows.Forms;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// The billing-code picker: a grid over the TimeItems rows, filtered by the code typed in the
    /// search box. On OK, TimeCode holds the ITEMID of the chosen row.
    /// </summary>
    public partial class TimeCodeLookup : Form
    {
        public string TimeCode { get; private set; }

        private DataView _view;

        /// <param name="text">The code typed so far; the list opens filtered on it.</param>
        /// <param name="multiSelect">Whether several rows can be selected; TimeCode is the first.</param>
        /// <param name="timeItemsOnly">Lists only the TIME and GEN scale codes, the ones a TimeItem accepts.</param>
        public TimeCodeLookup(string text, bool multiSelect, bool timeItemsOnly)
        {
            InitializeComponent();
            string select = "SELECT ITEMID, SCALE_CODE FROM TimeItems"
                + (timeItemsOnly ? " WHERE SCALE_CODE = 'TIME' OR SCALE_CODE = 'GEN'" : "")
                + " ORDER BY ITEMID";
            _view = new DataView(SQLClient.SQLSelect(select, SQLClient.Connection));
            Grid.DataSource = _view;
            Grid.MultiSelect = multiSelect;
            Grid.Columns["ITEMID"].HeaderText = "Code";
            Grid.Columns["SCALE_CODE"].HeaderText = "Scale";
            txtSearch.Text = text ?? "";
            txtSearch_TextChanged(txtSearch, EventArgs.Empty);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // The typed text is a prefix, its quotes doubled.
            _view.RowFilter = "ITEMID LIKE '" + txtSearch.Text.Replace("'", "''") + "*'";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = Grid.SelectedRows.Count > 0 ? Grid.SelectedRows[0] : Grid.CurrentRow;
            if (row == null)
                return;
            TimeCode = row.Cells["ITEMID"].Value as string;
            DialogResult = DialogResult.OK;
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                btnOK_Click(sender, e);
        }
    }
}

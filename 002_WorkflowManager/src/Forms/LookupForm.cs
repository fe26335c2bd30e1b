using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WorkflowManager.Controls;

namespace WorkflowManager.Forms {
	// this is a static* class that can be called from any page to do a lookup on anything
	// it uses the sqlclient to do data retrieval and returns the data in GenTables objects
	public partial class LookupForm : Form {
		private string LookupQuery;
		private DataTable Table;
		private DataView View;

		public LookupForm() {
			InitializeComponent();
		}

		// class static function to be called in order to open up a lookup window with custom arguments
		// * not technically a true static class since lookup object uses sqlclient object
		public static List<object[]> Lookup(  string[] ColumnValues, string LookupQuery, 
											string[] CaptionStrings, int[] ColumnWidths = null,
											bool MultiSelect = true,
											string Custom1Text = "", ButtonClickEventHandler Custom1Click = null,
											string Custom2Text = "", ButtonClickEventHandler Custom2Click = null) {
			// return list of values
			List<object[]> retList;
			
			// create lookup object
			LookupForm lookup = new LookupForm();

			// SQL to perform lookup
			lookup.LookupQuery = LookupQuery;
			// populate lookup object with search results
			lookup.Table = SQLClient.SQLSelect(LookupQuery, SQLClient.Connection, "");
            // The grid binds to a view so the search box can filter through RowFilter without
            // requerying.
            lookup.View = new DataView(lookup.Table);
			lookup.Grid.DataSource = lookup.View;
			lookup.Grid.MultiSelect = MultiSelect;

			// setup column captions. set "" value for CaptionStrings to hide the column
			if (CaptionStrings != null) {
				for (int i = 0; i < CaptionStrings.Length && i < lookup.Grid.Columns.Count; i++) {
					if (CaptionStrings[i] == "")
						lookup.Grid.Columns[i].Visible = false;
					else
						lookup.Grid.Columns[i].HeaderText = CaptionStrings[i];
				}
			}

			// if there is custom text for button and an onclick handler, then set them and show the button
			if (Custom1Text != "") {
				lookup.btnCustom1.Visible = true;
				lookup.btnCustom1.Text = Custom1Text;
				if (Custom1Click != null)
					lookup.btnCustom1.Click += new EventHandler(Custom1Click);
			}
			else 
				lookup.btnCustom1.Visible = false;

			// if there is custom text for button and an onclick handler, then set them and show the button
			if (Custom2Text != "") {
				lookup.btnCustom2.Visible = true;
				lookup.btnCustom2.Text = Custom2Text;
				if (Custom2Click != null) 
					lookup.btnCustom2.Click += new EventHandler(Custom2Click);
			} else 
				lookup.btnCustom2.Visible = false;

			// setup column widths, 0 value for ColumnWidths means fill the space,
			// null for ColumnWidths means fill all space
			if (ColumnWidths == null)
				lookup.Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			else {
				// 0 fills, -1 sizes to all cells, and other values are fixed widths. Unlike the
				// caption loop, this loop is not bounded by the column count, so the array must
				// not be longer than the column list.
				for (int i = 0; i < ColumnWidths.Length; i++) {
					if (ColumnWidths[i] == 0)
						lookup.Grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
					else if (ColumnWidths[i] == -1)
						lookup.Grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
					else {
						lookup.Grid.Columns[i].Width = ColumnWidths[i];
						lookup.Grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
					}
				}
			}

			// Cancel yields an empty list, never null.
			if (lookup.ShowDialog() == DialogResult.OK) {
				// create results list
				retList = new List<object[]>();

				// for each selected row, append an array formatted object[] to sublist
				for (int i = 0; i < lookup.Grid.SelectedRows.Count; i++) {
					// ColumnValues are column names, and each row becomes an array in that same
					// order.
					retList.Add(new Object[ColumnValues.Length]);

					// store selected row's appropriate columns
					for (int j = 0; j < ColumnValues.Length; j++)
						retList[i][j] = lookup.Grid.SelectedRows[i].Cells[ColumnValues[j]].Value;
				}
			} else 
				retList = new List<object[]>();
			lookup.Dispose();
			
			// return list
			return retList;
		}

		// requery the lookup data and reapply the current search
		public void RefreshLookup() {
			Table = SQLClient.SQLSelect(LookupQuery, SQLClient.Connection, "");
			View = new DataView(Table);
			Grid.DataSource = View;
			// The new view has no filter, so the current search is applied again.
			txtSearch_TextChanged(txtSearch, EventArgs.Empty);
		}

		// action when grid is double clicked
		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// RowIndex -1 is the header row. Setting DialogResult on the modal form closes it.
			if(e.RowIndex > -1)
				DialogResult = DialogResult.OK;
		}

		// action when text is changed in search box
		private void txtSearch_TextChanged(object sender, EventArgs e) {

			if (txtSearch.Text == "")
				View.RowFilter = "";
			else {
				// find the left most string column (for searching)
				int index = 99, display = 99;
				// The search column is the string column with the lowest DisplayIndex, hidden or
				// not. 99 means none was found, and with no string column the filter is cleared.
				for (int i = 0; i < Grid.Columns.Count; i++)
					if (Grid.Columns[i].ValueType == typeof(string) && Grid.Columns[i].DisplayIndex < display) {
						display = Grid.Columns[i].DisplayIndex;
						index = i;
					}

				if (index == 99) {
					View.RowFilter = "";
					return;
				}

				// escape appropriate characters for sql search by [character], in one pass so an
				// escape is not escaped again
				string search = Regex.Replace(txtSearch.Text.Replace("'", "''"), @"[\[\]*%]", "[$0]");
				View.RowFilter = Grid.Columns[index].DataPropertyName + " LIKE '" + search + "*'";
			}
		}

		// when the search textbox has a key pressed
		private void txtSearch_KeyDown(object sender, KeyEventArgs e) {
			// we want to find first visible column for use in autoselect rows/cells
			int index = 0;
			// Setting CurrentCell to a cell in a hidden column throws, so rows are moved using the
			// first visible column.
			foreach (DataGridViewColumn col in Grid.Columns) {
				if (col.Visible)
					break;
				index++;
			}

			if (e.KeyCode == Keys.Return) {

				// if hit enter, say we are done
				DialogResult = DialogResult.OK;

			} else if (e.KeyCode == Keys.Up && Grid.CurrentRow != null && Grid.CurrentRow.Index > 0) {
				
				// if up key and not on first row, go up one
				Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex - 1].Cells[index];
				
			} else if (e.KeyCode == Keys.Down && Grid.CurrentRow != null && Grid.CurrentRow.Index < Grid.Rows.Count - 1) {
				
				// if down key and not on last row, go down one
				Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex + 1].Cells[index];

			}
		}

		// the user can rearrang the columns from within the grid itself, since we search off the leftmost
		// string column, we want the user to know that rearranging columns changes the search col, so we
		// reset the search textbox on change
		private void Grid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e) {
			// Clearing the text raises TextChanged, which drops the filter.
			txtSearch.Text = "";
		}
	}
}

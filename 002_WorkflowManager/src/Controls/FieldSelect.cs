/*
 * Abstract picker that pairs a table combo with a field combo bound to that table's column
 * definitions. LoadData builds the table list once, on Load or on the first Table or Field
 * assignment, from a blank entry plus whatever InitializeDataTables adds. Choosing a table rebinds
 * the field list, filtered when ConstWhere or Filters are set, then raises FieldChanged followed
 * by TableChanged. Subclasses shape the choices by overriding InitializeDataTables or ConstWhere.
 * RenameDisplayColumns replaces column labels in StandardTables with captions read from the
 * database for one matter type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WorkflowManager.Definitions;
using System.Data;

namespace WorkflowManager.Controls
{
    public abstract partial class FieldSelect : System.Windows.Forms.UserControl
    {
        public FieldSelect()
        {
            InitializeComponent();
        }

        public string Table
        {
            get
            {
                return cboTable.Text;
            }
            // LoadData runs first so the table names exist before the text is matched. If the
            // selection changes, cboTable_SelectedIndexChanged rebinds the field list.
            set
            {
                LoadData();
                cboTable.Text = value;
            }
        }

        public string Field
        {
            get
            {
                // In the designer the combo has no bound data, so a blank value is returned.
                if (DesignMode)
                    return "";
                else
                    return (cboField.SelectedValue == null) ? "" : cboField.SelectedValue.ToString();
            }
            set
            {
                if (!DesignMode)
                {
                    // Null or empty clears the selection without loading data. Any exception while
                    // selecting a value leaves no field selected.
                    if (value == null || value == "")
                        cboField.SelectedIndex = -1;
                    else
                    {
                        LoadData();
                        try
                        {
                            cboField.SelectedValue = value;
                        }
                        catch
                        {
                            cboField.SelectedIndex = -1;
                        }
                    }
                }
            }
        }

        public string FieldType
        {
            get
            {
                // Field list items are the ColumnDefinition objects of the bound table.
                return (cboField.SelectedItem == null) ? "" : ((ColumnDefinition)cboField.SelectedItem).DataType.ToString();
            }
        }

        public string DefaultLabel
        {
            get
            {
                // Table index 0 is the blank entry that LoadData adds first, so a table must be
                // chosen. The field list has no blank entry, so any field counts.
                if (cboTable.SelectedIndex > 0 && cboField.SelectedIndex >= 0)
                {
                    TableDefinition tbl = SelectedDataTable;
                    return tbl.Where(col => (col.FieldName == (string)cboField.SelectedValue)).First().Label;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns null for both an unknown name and the blank entry, because "" is stored with a
        /// null definition.
        /// </summary>
        public TableDefinition SelectedDataTable
        {
            get
            {
                string tblName = cboTable.Text;
                if (DataTables.ContainsKey(tblName))
                    return DataTables[tblName];
                else
                    return null;
            }
        }

        /// <summary>
        /// The "" key is added first so the table combo starts with a blank choice. A non-zero
        /// count also tells LoadData the lists are already built.
        /// </summary>
        protected Dictionary<string, TableDefinition> DataTables = new Dictionary<string, TableDefinition>();
        private event ValueChangedEventHandler _tableChanged;

        public event ValueChangedEventHandler TableChanged
        {
            add { _tableChanged += value; }
            remove { _tableChanged -= value; }
        }

        private event ValueChangedEventHandler _fieldChanged;

        public event ValueChangedEventHandler FieldChanged
        {
            add { _fieldChanged += value; }
            remove { _fieldChanged -= value; }
        }

        /// <summary>
        /// A fixed filter expression in DataTable.Select syntax that subclasses can supply. It is
        /// empty in the base class.
        /// </summary>
        protected virtual string ConstWhere { get { return ""; } }
        /// <summary>
        /// DATA_TYPE values to allow. GetFilterString joins them with OR.
        /// </summary>
        public List<string> Filters = new List<string>();

        public void Clear()
        {
            Table = "";
            Field = "";
        }

        protected void LoadData()
        {
            // Runs once. Later calls return at once, so the table list is never rebuilt.
            if (DataTables.Count > 0)
                return;

            // The handler is detached while the table list is bound, so binding does not rebind
            // fields or raise change events part-way through loading.
            cboTable.SelectedIndexChanged -= new EventHandler(cboTable_SelectedIndexChanged);
            DataTables.Add("", null);
            InitializeDataTables();

            dataSource = new BindingSource();
            cboField.DisplayMember = "DisplayName";
            cboField.ValueMember = "FieldName";
            cboField.DataSource = dataSource;
            List<string> tblNames = new List<string>();
            tblNames.AddRange(DataTables.Keys);
            cboTable.DataSource = tblNames;
            cboTable.SelectedIndexChanged += new EventHandler(cboTable_SelectedIndexChanged);
        }

        /// <summary>
        /// Registers the unfiltered standard tables under their combo names. The "Probate" name
        /// maps to ProbateSummary.
        /// </summary>
        protected virtual void InitializeDataTables()
        {
            DataTables.Add("Files", StandardTables.Files);
            DataTables.Add("FileCalc", StandardTables.FileCalc);
            DataTables.Add("FamLaw", StandardTables.FamLaw);
            DataTables.Add("Probate", StandardTables.ProbateSummary);
            DataTables.Add("Court", StandardTables.Court);
            DataTables.Add("ConvDetails", StandardTables.ConvDetails);
        }

        public void RenameDisplayColumns(Canvas.WorkflowType wfType, string wfID)
        {
            string sMatterType;

            //Rename Fields
            if (wfType == Canvas.WorkflowType.Profile)
                sMatterType = wfID;
            else if (wfType == Canvas.WorkflowType.File)
                sMatterType = SQLClient.SQLScalar("SELECT PROF_TYPE FROM Files WHERE FILE_CODE = '" + (wfID ?? "").Replace("'", "''") + "'", SQLClient.Connection).ToString();
            else
                sMatterType = null;

            if (sMatterType != null && sMatterType != "")
            {
                string safeMatterType = sMatterType.Replace("'", "''");
                DataTable udfLabels = SQLClient.SQLSelect("SELECT * FROM MatterUDFTemplate INNER JOIN MatterProfiles ON MatterUDFTemplate.UDF_NAME = MatterProfiles.UDF_NAME WHERE PROF_TYPE = '" + safeMatterType + "'", SQLClient.Connection, "");
                DataTable calcLabels = SQLClient.SQLSelect("SELECT * FROM FileCalcLabel INNER JOIN MatterProfiles ON FileCalcLabel.TYPE = ISNULL(MatterProfiles.CALC_NAME, '<DEFAULT>') WHERE PROF_TYPE = '" + safeMatterType + "'", SQLClient.Connection, "");

                LoadData(); // Load the canvas fields

                if (udfLabels.Rows.Count > 0)
                {
                    foreach (ColumnDefinition col in StandardTables.Files)
                    {
                        string udf = col.FieldName;
                        // For a Files column such as "UDF_1", the label is read from column
                        // "UDF_LABEL_1" of the first template row.
                        if (udf.Length > 4 && udf.Substring(0, 4) == "UDF_")
                        {
                            if (udfLabels.Columns.Contains(udf.Insert(4, "LABEL_")))
                                col.SetLabel(udfLabels.Rows[0].Field<string>(udf.Insert(4, "LABEL_")));
                        }
                    }
                }

                if (calcLabels.Rows.Count > 0)
                {
                    // FileCalc labels are read from the first label row's column of the same name
                    // as each field.
                    foreach (ColumnDefinition col in StandardTables.FileCalc)
                    {
                        string calc = col.FieldName;
                        if (calcLabels.Columns.Contains(calc))
                            col.SetLabel(calcLabels.Rows[0].Field<string>(calc));
                    }
                }
            }

            cboField.DropDownWidth = 200;
        }

        protected virtual string GetFilterString()
        {
            // For example, ConstWhere "INPUT = true" with Filters "datetime" and "varchar" gives
            // "INPUT = true AND (DATA_TYPE = 'datetime' OR DATA_TYPE = 'varchar' )". Without
            // ConstWhere the OR list stands alone.
            string sqlWhere = ConstWhere;

            if (Filters.Count > 0)
            {
                string filter = "";

                foreach (var v in Filters)
                {
                    if (filter == "")
                        filter = "DATA_TYPE = '" + v + "' ";
                    else
                        filter += "OR DATA_TYPE = '" + v + "' ";
                }

                if (sqlWhere == "")
                    sqlWhere = filter;
                else
                    sqlWhere += " AND (" + filter + ")";
            }
            return sqlWhere;
        }

        protected BindingSource dataSource;
        private void cboTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The field handler is detached while the list is cleared and rebound, then called
            // once by hand below, so listeners get a single FieldChanged.
            cboField.SelectedIndexChanged -= new EventHandler(cboField_SelectedIndexChanged);
            cboField.SelectedIndex = -1;
            if (cboTable.Text == "")
                dataSource.DataSource = null;
            else
            {
                // The filter is applied to the table's columns as their INPUT and DATA_TYPE values.
                string filter = GetFilterString();
                TableDefinition table = SelectedDataTable;
                if (filter != "")
                {
                    // Copies each column into an in-memory DataTable so the filter text can be
                    // evaluated by DataTable.Select.
                    DataTable columns = new DataTable();
                    columns.Columns.Add("INPUT", typeof(bool));
                    columns.Columns.Add("DATA_TYPE", typeof(string));
                    columns.Columns.Add("COLUMN", typeof(ColumnDefinition));
                    foreach (ColumnDefinition col in table)
                        columns.Rows.Add(col.Input, col.DataType, col);
                    List<ColumnDefinition> kept = columns.Select(filter).Select(r => (ColumnDefinition)r["COLUMN"]).ToList();
                    // The kept columns become a new TableDefinition through a predicate, and the
                    // source table is left as it is.
                    table = new TableDefinition(table, col => kept.Contains(col));
                }

                dataSource = new BindingSource(table, null);
                cboField.DataSource = dataSource;
                cboField.DisplayMember = "DisplayName";
                cboField.ValueMember = "FieldName";
            }
            cboField.SelectedIndexChanged += new EventHandler(cboField_SelectedIndexChanged);

            // Call changed on field to ensure all linked methods are triggered
            cboField_SelectedIndexChanged(cboField, EventArgs.Empty);
            // Raised after FieldChanged, so table listeners see the field list already rebuilt.
            OnTableChanged(new ValueChangedEventArgs(cboTable.Text));
        }

        private void cboField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Force the FieldChanged event on the FieldSelect control
            OnFieldChanged(new ValueChangedEventArgs(Field));
        }

        protected virtual void OnTableChanged(ValueChangedEventArgs e)
        {
            if (_tableChanged != null)
                _tableChanged(this, e);
        }

        protected virtual void OnFieldChanged(ValueChangedEventArgs e)
        {

            if (_fieldChanged != null)
                _fieldChanged(this, e);
        }
        
        /// <summary>
        /// Moves focus to the field combo and returns whether it took focus.
        /// </summary>
        public bool Focus(bool FocusField)
        {
            return cboField.Focus();
        }

        private void FieldSelect_Resize(object sender, EventArgs e)
        {
            // The field combo fills the width right of its left edge. For example, a width of 300
            // with Left 112 gives 188.
            cboField.Size = new System.Drawing.Size(Width - cboField.Left, Height);
        }

        private void FieldSelect_Load(object sender, EventArgs e)
        {
            LoadData();
        }
    }
}

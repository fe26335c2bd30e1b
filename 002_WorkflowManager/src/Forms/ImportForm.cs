using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WorkflowManager.ImportExport;
using WorkflowManager.ImportExport.Models;
using WorkflowManager.Items;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// Reads an export file, lets the user map each role, billing code and file status found in it
    /// to a local one or leave it out, and creates a new template from it.
    /// </summary>
    public partial class ImportForm : Form
    {
        private const string ROLE = "Role";
        private const string BILLING_CODE = "Billing Code";
        private const string FILE_STATUS = "File Status";

        private Export export;

        /// <summary>
        /// The file to import, filled by the open dialog.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// IDSEQ of the template created by the import.
        /// </summary>
        public int ImportedTemplateID { get; private set; }

        public ImportForm()
        {
            InitializeComponent();

            CreateTemplateForm.FillProfiles(cboProfType);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (dlgOpen.ShowDialog() != DialogResult.OK)
                return;
            FileName = dlgOpen.FileName;

            string error = LoadFile();
            if (error != null)
                MessageBox.Show(error, "Import Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportTemplate();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads FileName and lists what it needs mapped. Returns null when the file can be
        /// imported, otherwise the message to show.
        /// </summary>
        public string LoadFile()
        {
            WorkflowSerializer serializer = new WorkflowSerializer();
            ExportInfo info;
            try
            {
                info = serializer.GetExportInfo(FileName);
            }
            catch (InvalidExportFileException)
            {
                return "\"" + FileName + "\" is not a template export file.";
            }
            if (!info.Valid)
                return info.ErrorMessage;

            export = serializer.Deserialize(FileName);
            txtFile.Text = FileName;
            txtName.Text = info.Name;
            txtDescription.Text = info.Description;

            // Each role and billing code is offered the local ones; one of the same name is chosen
            // when it exists, otherwise it is left out until the user picks one.
            dgvMap.Rows.Clear();
            List<string> roles = SQLClient.GetAllRoles();
            foreach (string role in export.GetAllRoles())
                AddMapRow(ROLE, role, roles);

            List<string> codes = SQLClient.SQLSelect("SELECT ITEMID FROM TimeItems WHERE SCALE_CODE = 'TIME' OR SCALE_CODE = 'GEN' ORDER BY ITEMID", SQLClient.Connection)
                                          .AsEnumerable().Select(r => r.Field<string>("ITEMID")).ToList();
            foreach (string code in export.GetAllBillingCodes())
                AddMapRow(BILLING_CODE, code, codes);

            // A status is free text, kept as it is unless changed or left out.
            foreach (string status in export.GetAllStatuses())
                AddMapRow(FILE_STATUS, status, null);

            btnImport.Enabled = true;
            return null;
        }

        private void AddMapRow(string kind, string original, List<string> locals)
        {
            DataGridViewRow row = dgvMap.Rows[dgvMap.Rows.Add(kind, original, true, original)];
            if (locals != null)
            {
                DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                cell.Items.AddRange(locals.ToArray());
                row.Cells[colNew.Index] = cell;
                bool found = locals.Contains(original);
                cell.Value = found ? original : null;
                row.Cells[colInclude.Index].Value = found;
            }
        }

        /// <summary>
        /// Creates the template from the loaded file with the chosen mappings and sets
        /// ImportedTemplateID.
        /// </summary>
        public void ImportTemplate()
        {
            Dictionary<string, RoleAction> roleActions = new Dictionary<string, RoleAction>();
            Dictionary<string, TimeAction> timeActions = new Dictionary<string, TimeAction>();
            Dictionary<string, StatusAction> statusActions = new Dictionary<string, StatusAction>();

            foreach (DataGridViewRow row in dgvMap.Rows)
            {
                string kind = (string)row.Cells[colKind.Index].Value;
                string original = (string)row.Cells[colOriginal.Index].Value;
                bool include = (bool)row.Cells[colInclude.Index].Value;
                string newValue = row.Cells[colNew.Index].Value as string;

                if (kind == ROLE)
                    roleActions[original] = new RoleAction(original, include, newValue);
                else if (kind == BILLING_CODE)
                    // The converter reads only the new code, so a code left out has none.
                    timeActions[original] = new TimeAction(original, null, false, include, include ? newValue : null);
                else
                    statusActions[original] = new StatusAction(original, include, newValue);
            }

            Template template = new Template(txtName.Text, txtDescription.Text, cboProfType.SelectedValue.ToString());
            template.SaveTemplate();

            Canvas canvas = new Canvas();
            canvas.wfType = Canvas.WorkflowType.Template;
            canvas.wfID = template.IDSeq.ToString();
            new ImportConverter(canvas, export, roleActions, timeActions, statusActions).Convert();
            canvas.SaveLayout();
            canvas.Dispose();

            ImportedTemplateID = template.IDSeq;
        }
    }
}

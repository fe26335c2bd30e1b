/*
 * Lets a user pick a template, either passed in or chosen from a lookup on load, and writes it to
 * an XML file. The Export button fills FileName from a save dialog; ExportTemplate then loads the
 * template's items and links into a Canvas, maps each one onto the import-export model through the
 * Convert helpers, and hands the result to WorkflowSerializer. TemplateID and FileName are the
 * shared state: ExportTemplate reads both, so both must be set before it is called. Success sets
 * DialogResult to OK, while a failure message keeps the form open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WorkflowManager.ImportExport;
using WorkflowManager.ImportExport.Models;
using WorkflowManager.Items;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// Writes a template, its items and its links to an export file. This is the reverse of
    /// ImportConverter: every value that the import reads from the file is filled from the item.
    /// </summary>
    public partial class ExportForm : Form
    {
        /// <summary>
        /// The template to export; 0 until one is chosen.
        /// </summary>
        public int TemplateID { get; set; }

        /// <summary>
        /// The file to write, filled by the save dialog.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The parameter shares the property's name, hence the this. qualifier; 0 means no template
        /// is chosen yet.
        /// </summary>
        public ExportForm(int TemplateID)
        {
            InitializeComponent();
            this.TemplateID = TemplateID;
        }

        private void ExportForm_Load(object sender, EventArgs e)
        {
            // With no template given, one is chosen first; choosing none closes the form.
            if (TemplateID == 0)
                ChooseTemplate();
            // Checked again because ChooseTemplate leaves TemplateID at 0 when nothing is picked.
            if (TemplateID == 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            ShowTemplate();
        }

        private void ChooseTemplate()
        {
            // Only the first returned row is used; its first value, IDSEQ, is unboxed to int, so
            // that column must hold an int. No rows leaves TemplateID unchanged.
            List<object[]> rows = LookupForm.Lookup(new[] { "IDSEQ" }, "SELECT IDSEQ, NAME, DESCRIPTION, PROF_TYPE FROM WorkflowTemplates", new[] { "", "Name", "Description", "Profile" }, new[] { 0, 100, 0, -1 }, false);
            if (rows.Count > 0)
                TemplateID = (int)rows[0][0];
        }

        private void ShowTemplate()
        {
            Template template = new Template(TemplateID);
            // The name shown here also becomes the suggested file name on export.
            txtTemplate.Text = template.Name;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // A template named "Sale", for example, suggests "Sale.xml".
            dlgSave.FileName = txtTemplate.Text + ".xml";
            // Cancelling the dialog leaves FileName and the form as they were.
            if (dlgSave.ShowDialog() != DialogResult.OK)
                return;
            FileName = dlgSave.FileName;

            string error = ExportTemplate();
            // On failure the form stays open, so another path can be tried.
            if (error != null)
                MessageBox.Show(error, "Export Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Loads the template and writes it to FileName. Returns null when written, otherwise the
        /// message to show.
        /// </summary>
        public string ExportTemplate()
        {
            Template template = new Template(TemplateID);
            // The canvas serves as a container: LoadTemplateItems fills it, and Items and Links
            // are read back from it below.
            Canvas canvas = new Canvas();
            canvas.wfType = Canvas.WorkflowType.Template;
            canvas.wfID = TemplateID.ToString();
            SQLClient.LoadTemplateItems(TemplateID, canvas);

            Export export = new Export();
            export.ExportInfo = new ExportInfo
            {
                Name = template.Name,
                Description = template.Description,
                Date = DateTime.Now.ToString("yyyy-MM-dd"),
                MinVersion = Application.ProductVersion
            };
            // ToArray runs the conversions now; Select alone is lazy and would read the items only
            // after canvas.Dispose below.
            export.Item = canvas.Items.Select(i => ConvertItem(i)).ToArray();
            export.Link = canvas.Links.Select(l => ConvertLink(l)).ToArray();
            canvas.Dispose();

            // Serialize reports success as a bool; false becomes the message returned to the
            // caller.
            if (new WorkflowSerializer().Serialize(export, FileName))
                return null;
            return "The template \"" + template.Name + "\" could not be exported to " + FileName + ".";
        }

        private static ImportExport.Models.Item ConvertItem(Items.Item from)
        {
            // Location is written as "X;Y", e.g. a point at (120, 45) gives "120;45". The fields
            // set in this initializer are shared by every item type.
            ImportExport.Models.Item to = new ImportExport.Models.Item
            {
                ID = from.IDSeq,
                Type = from.Type,
                Location = from.Location.X + ";" + from.Location.Y,
                Subject = from.Subject,
                Owner = new ImportExport.Models.TaskOwner(from.Owner),
                WaitAll = from.WaitType,
                Entry = from.EntryItem,
                StartDate = ConvertDate(from.StartDate),
                DueDate = ConvertDate(from.DueDate),
                Priority = from.Priority,
                Private = from.Private,
                Description = from.Description,
                Outlook = new OutlookOptions(from.ShowInOutlook, ConvertDate(from.ReminderDate), from.ReminderTime),
                Silent = from.Silent,
                BillingOptions = new ImportExport.Models.BillingOptions
                {
                    BillingCode = from.BillingOptions.TimeItem.BillingCode,
                    BillingType = from.BillingOptions.BillingType,
                    TimesheetUnits = from.BillingOptions.TimesheetUnits,
                    FeeEarner = from.BillingOptions.FeeEarner
                },
                FileStatus = from.FileStatus,
                DocTemplate = from.TemplateName,
                DocReviewer = new ImportExport.Models.DocReviewer { Type = from.DocReviewer.Type, Role = from.DocReviewer.Role }
            };

            // Comparison and Automatic items export only their first comparison, Input items all
            // their inputs, and Question items the caption, message and both answers; other types
            // add nothing here.
            switch (from.Type)
            {
                case ItemType.Comparison:
                case ItemType.Automatic:
                    if (from.Comparisons != null && from.Comparisons.Count > 0)
                        to.Comparison = ConvertComparison(from.Comparisons[0]);
                    break;

                case ItemType.Input:
                    if (from.Inputs != null)
                        to.Input = from.Inputs.Select(i => ConvertInput(i)).ToArray();
                    break;

                case ItemType.Question:
                    to.Question = new Question { Caption = from.Question.Caption, Message = from.Question.Message, True = from.Question.True, False = from.Question.False };
                    break;
            }

            return to;
        }

        private static ImportExport.Models.ItemDate ConvertDate(Items.ItemDate from)
        {
            // Copies the five date fields one to one.
            return new ImportExport.Models.ItemDate { Type = from.Type, Offset = from.Offset, OffsetType = from.OffsetType, Table = from.Table, Field = from.Field };
        }

        private static ImportExport.Models.Input ConvertInput(Items.Input from)
        {
            return new ImportExport.Models.Input
            {
                Table = from.TableName,
                Field = from.FieldName,
                Type = from.FieldType,
                Label = from.Label,
                Description = from.Description,
                Required = from.Required,
                DefaultString = from.DefaultString,
                DefaultDate = ConvertDate(from.DefaultDate)
            };
        }

        private static ImportExport.Models.Comparison ConvertComparison(Items.Comparison from)
        {
            // The source's ...Neg properties map to the model's ...Negative names; the other
            // fields keep their names.
            return new ImportExport.Models.Comparison
            {
                Operation = from.Operation,
                FieldType = from.FieldType,

                LeftTable1 = from.LeftTable1,
                LeftField1 = from.LeftField1,
                LeftNegative1 = from.LeftField1Neg,

                LeftTable2 = from.LeftTable2,
                LeftField2 = from.LeftField2,
                LeftNegative2 = from.LeftField2Neg,

                LeftConstant = from.LeftConstant,

                RightTable1 = from.RightTable1,
                RightField1 = from.RightField1,
                RightNegative1 = from.RightField1Neg,

                RightTable2 = from.RightTable2,
                RightField2 = from.RightField2,
                RightNegative2 = from.RightField2Neg,

                RightConstant = from.RightConstant,
            };
        }

        private static ImportExport.Models.Link ConvertLink(Items.Link from)
        {
            // Parent and Child are written as item IDSeq values, the same numbers ConvertItem
            // writes as each item's ID, so links refer to items in the same file.
            return new ImportExport.Models.Link
            {
                Type = from.Type,
                Parent = from.Parent.IDSeq,
                Child = from.Child.IDSeq,
                Loop = from.Loop,
                Control = from.GetControlString()
            };
        }
    }
}

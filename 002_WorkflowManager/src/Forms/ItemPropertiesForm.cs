/*
 * Builds a dialog that edits one workflow item and writes the result back only when OK is clicked.
 * The constructor fills the controls from the item and removes every tab that does not fit its
 * type. Inputs and comparisons are edited as copies held in lists, with one current entry bound to
 * the detail controls. Changing the selection writes the current entry back before the list is
 * rebuilt, and the `_listing` flag keeps the rebuild from re-entering that handler. OK first
 * writes back the current entries, then copies the controls into the item, deletes the removed
 * stored rows, saves the item, and then saves the task details if there are any.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WorkflowManager.Controls;
using WorkflowManager.Items;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// Edits one item. The controls are filled from the item when the form opens; the item is changed
    /// and stored (Item.SaveItem, and the file task with SaveDetails) only on OK, so a new item gets its
    /// IDSeq here. Cancel leaves the item and the database as they were.
    /// </summary>
    public partial class ItemPropertiesForm : Form
    {
        /// <summary>
        /// The item being edited; only btnOK_Click writes to it.
        /// </summary>
        private Item _item;

        // Inputs and comparisons are edited as copies and handed to the item on OK.
        private InputCollection _inputs = new InputCollection();
        /// <summary>
        /// Removed inputs with IDSeq &gt; 0; their rows are deleted only on OK.
        /// </summary>
        private List<Input> _removedInputs = new List<Input>();
        /// <summary>
        /// The input copy shown in the detail controls, or null when nothing is selected;
        /// StoreInput writes into it.
        /// </summary>
        private Input _currentInput;
        private List<Comparison> _comparisons = new List<Comparison>();
        private List<Comparison> _removedComparisons = new List<Comparison>();
        /// <summary>
        /// The comparison copy shown in the detail controls, or null when none is selected.
        /// </summary>
        private Comparison _currentComparison;
        /// <summary>
        /// True while a list box is being refilled, so the selection events raised by Clear and
        /// SelectedIndex neither store the controls into the wrong entry nor rebuild the list
        /// again.
        /// </summary>
        private bool _listing;

        /// <summary>
        /// Task status choices; the task's status is selected by matching this text, and on OK the
        /// combo's text is stored.
        /// </summary>
        private static readonly string[] TaskStatuses = { "Not Started", "In Progress", "Completed", "Waiting on Someone", "Waiting for Something", "Deferred" };
        // In the order of Comparison.OperationType.
        private static readonly string[] Operators = { "<", "<=", "=", ">=", ">" };

        public ItemPropertiesForm(Item item)
        {
            InitializeComponent();
            _item = item;
            // The title is built from the type name, e.g. "Question Item Properties".
            Text = item.Type.ToString() + " Item Properties";

            cboPriority.Items.AddRange(new object[] { "Low", "Normal", "High" });
            cboTaskStatus.Items.AddRange(TaskStatuses);
            cboOperator.Items.AddRange(Operators);

            txtSubject.Text = item.Subject;
            // Priority is selected by its text, and cboPriority.Text is read back on OK.
            cboPriority.SelectedItem = item.Priority;
            txtFileStatus.Text = item.FileStatus;
            txtDescription.Text = item.Description;
            chkPrivate.Checked = item.Private;
            chkSilent.Checked = item.Silent;
            chkShowInOutlook.Checked = item.ShowInOutlook;
            ownerSelect.Owner = item.Owner;
            addWhenControl.AllowEntryType = item.CanBeEntry();
            addWhenControl.WaitType = item.WaitType;
            billingOptionsControl.BillingOptions = item.BillingOptions;

            // DateSelect changes its date in place, so it is given copies.
            dsStart.ItemDate = CopyDate(item.StartDate);
            dsDue.ItemDate = CopyDate(item.DueDate);
            dsReminder.ItemDate = CopyDate(item.ReminderDate);
            txtReminderTime.Text = item.ReminderTime;

            // The field labels are shared by every field list, so naming them once for the
            // canvas's profile names them in the date, input and comparison lists alike.
            fsInputField.RenameDisplayColumns(item.ItemCanvas.wfType, item.ItemCanvas.wfID);

            // The task tab stays only when the item has task details; otherwise it is removed and
            // OK skips SaveDetails.
            if (item.DradevoData.HasValue)
            {
                DradevoDetails dtl = item.DradevoData.Value;
                cboTaskStatus.SelectedItem = dtl.TaskStatus;
                // Clamped to 0..100, so a stored 130 shows as 100 and -5 shows as 0.
                numPercent.Value = Math.Max(0, Math.Min(100, dtl.PercentComplete));
                // A null date leaves the picker unchecked, which GetPickerDate reads back as null.
                SetPickerDate(dtpTaskStart, dtl.StartDate);
                SetPickerDate(dtpTaskDue, dtl.DueDate);
                SetPickerDate(dtpTaskReminder, dtl.ReminderDate);
            }
            else
                tabs.TabPages.Remove(tabTask);

            // Each type-specific tab is kept only for its own type; Comparison and Automatic items
            // share the comparisons tab.
            if (item.Type != ItemType.Input)
                tabs.TabPages.Remove(tabInputs);
            if (item.Type != ItemType.Document)
                tabs.TabPages.Remove(tabDocument);
            if (item.Type != ItemType.Question)
                tabs.TabPages.Remove(tabQuestion);
            if (item.Type != ItemType.Comparison && item.Type != ItemType.Automatic)
                tabs.TabPages.Remove(tabComparisons);

            switch (item.Type)
            {
                case ItemType.Input:
                    // Clones are edited, so Cancel leaves the item's own inputs untouched; null
                    // Inputs gives an empty list.
                    if (item.Inputs != null)
                        foreach (Input inp in item.Inputs)
                            _inputs.Add(inp.Clone());
                    // With no inputs, -1 selects nothing and disables the detail controls.
                    ListInputs(_inputs.Count > 0 ? 0 : -1);
                    break;
                case ItemType.Document:
                    DataTable templates = SQLClient.SQLSelect("SELECT IDSEQ, NAME FROM dcTemplates ORDER BY NAME", SQLClient.Connection);
                    // A "(none)" row with IDSEQ 0 is put first, so an item with TemplateID 0
                    // selects it and OK can read 0 back.
                    DataRow none = templates.NewRow();
                    none["IDSEQ"] = 0;
                    none["NAME"] = "(none)";
                    templates.Rows.InsertAt(none, 0);
                    cboTemplate.DisplayMember = "NAME";
                    cboTemplate.ValueMember = "IDSEQ";
                    cboTemplate.DataSource = templates;
                    cboTemplate.SelectedValue = item.TemplateID;

                    // The three fixed entries sit at indexes 0-2, matching the cast ReviewerType
                    // values; role names follow from index 3.
                    cboReviewer.Items.AddRange(new object[] { "None", "File Owner", "File Manager" });
                    cboReviewer.Items.AddRange(SQLClient.GetAllRoles().ToArray());
                    // A specific role is matched by its name; any other type selects the index of
                    // its numeric value, so value 1 selects "File Owner".
                    if (item.DocReviewer.Type == DocReviewer.ReviewerType.SpecificRole)
                        cboReviewer.SelectedItem = item.DocReviewer.Role;
                    else
                        cboReviewer.SelectedIndex = (int)item.DocReviewer.Type;
                    break;
                case ItemType.Question:
                    txtCaption.Text = item.Question.Caption;
                    txtMessage.Text = item.Question.Message;
                    txtTrue.Text = item.Question.True;
                    txtFalse.Text = item.Question.False;
                    break;
                case ItemType.Comparison:
                case ItemType.Automatic:
                    // CopyComparison keeps IDSeq, so a stored comparison removed here can still be
                    // queued for deletion.
                    if (item.Comparisons != null)
                        foreach (Comparison comp in item.Comparisons)
                            _comparisons.Add(CopyComparison(comp));
                    ListComparisons(_comparisons.Count > 0 ? 0 : -1);
                    break;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The detail controls are written back only on a selection change, so without these
            // two calls the last edits would be lost.
            StoreInput();
            StoreComparison();

            _item.Subject = txtSubject.Text;
            _item.Priority = cboPriority.Text;
            _item.FileStatus = txtFileStatus.Text;
            _item.Description = txtDescription.Text;
            _item.Private = chkPrivate.Checked;
            _item.Silent = chkSilent.Checked;
            _item.ShowInOutlook = chkShowInOutlook.Checked;
            _item.Owner = ownerSelect.Owner;
            _item.WaitType = addWhenControl.WaitType;
            _item.BillingOptions = billingOptionsControl.BillingOptions;
            _item.StartDate = dsStart.ItemDate;
            _item.DueDate = dsDue.ItemDate;
            _item.ReminderDate = dsReminder.ItemDate;
            _item.ReminderTime = txtReminderTime.Text;

            switch (_item.Type)
            {
                case ItemType.Input:
                    // Stored rows are deleted only here, so Cancel keeps them; the edited list
                    // then replaces the item's list.
                    foreach (Input inp in _removedInputs)
                        inp.DeleteInput();
                    _item.Inputs = _inputs;
                    break;
                case ItemType.Document:
                    // A null SelectedValue counts as 0, and choosing template 0 clears
                    // TemplateName instead of storing "(none)".
                    _item.TemplateID = Convert.ToInt32(cboTemplate.SelectedValue ?? 0);
                    _item.TemplateName = _item.TemplateID == 0 ? "" : cboTemplate.Text;
                    // Index 3 or above is a role name; otherwise the index is cast to
                    // ReviewerType, and -1 (nothing selected) becomes 0, the "None" entry.
                    if (cboReviewer.SelectedIndex > 2)
                        _item.DocReviewer = new DocReviewer { Role = cboReviewer.Text };
                    else
                        _item.DocReviewer = new DocReviewer { Type = (DocReviewer.ReviewerType)Math.Max(cboReviewer.SelectedIndex, 0) };
                    break;
                case ItemType.Question:
                    _item.Question.Caption = txtCaption.Text;
                    _item.Question.Message = txtMessage.Text;
                    _item.Question.True = txtTrue.Text;
                    _item.Question.False = txtFalse.Text;
                    break;
                case ItemType.Comparison:
                case ItemType.Automatic:
                    foreach (Comparison comp in _removedComparisons)
                        comp.DeleteComparison();
                    _item.Comparisons = _comparisons;
                    break;
            }

            // The item is saved before the task details.
            _item.SaveItem(0);

            // The task mirrors the item's text and flags; LoadDradevoItem reads the subject back from it.
            if (_item.DradevoData.HasValue)
            {
                DradevoDetails dtl = _item.DradevoData.Value;
                dtl.Subject = _item.Subject;
                dtl.Priority = _item.Priority;
                dtl.FileStatus = _item.FileStatus;
                dtl.Private = _item.Private;
                dtl.ShowInOutlook = _item.ShowInOutlook;
                dtl.TaskStatus = cboTaskStatus.Text;
                dtl.PercentComplete = (int)numPercent.Value;
                dtl.StartDate = GetPickerDate(dtpTaskStart);
                dtl.DueDate = GetPickerDate(dtpTaskDue);
                dtl.ReminderDate = GetPickerDate(dtpTaskReminder);
                // Because DradevoData is a Nullable, dtl is a copy of the struct, so the edits
                // reach the item only through this assignment.
                _item.DradevoData = dtl;
                dtl.SaveDetails();
            }

            // Setting DialogResult closes the modal form and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void chkShowInOutlook_CheckedChanged(object sender, EventArgs e)
        {
            // The warning shows only when the box is checked, the item has task details with an
            // owner, and that owner has no Outlook access.
            lnkOutlookWarning.Visible = chkShowInOutlook.Checked && _item.DradevoData.HasValue && _item.DradevoData.Value.Owner != null
                && !OutlookClient.HasOutlookAccess(_item.DradevoData.Value.Owner);
        }

        #region Inputs

        /// <summary>
        /// Rebuilds the list text from _inputs, selects `select` (-1 for none, otherwise an index
        /// into _inputs), and then binds that input to the controls.
        /// </summary>
        private void ListInputs(int select)
        {
            _listing = true;
            lstInputs.Items.Clear();
            // The label is used when set; with no label and no field the entry shows "(new
            // input)", otherwise Table.Field, e.g. "Files.Opened".
            foreach (Input inp in _inputs)
                lstInputs.Items.Add(!string.IsNullOrEmpty(inp.Label) ? inp.Label : string.IsNullOrEmpty(inp.FieldName) ? "(new input)" : inp.TableName + "." + inp.FieldName);
            lstInputs.SelectedIndex = select;
            _listing = false;
            // The current input changes only after _listing is cleared, while ShowInput runs with
            // the new one.
            _currentInput = select >= 0 ? _inputs[select] : null;
            ShowInput();
        }

        private void ShowInput()
        {
            // With no current input the controls are disabled and keep their last values.
            bool on = _currentInput != null;
            fsInputField.Enabled = txtInputLabel.Enabled = chkInputRequired.Enabled = dsInputDefault.Enabled = btnRemoveInput.Enabled = on;
            if (!on)
                return;
            fsInputField.Table = _currentInput.TableName;
            fsInputField.Field = _currentInput.FieldName;
            txtInputLabel.Text = _currentInput.Label;
            chkInputRequired.Checked = _currentInput.Required;
            // A copy is shown so that editing the default date changes the input only through
            // StoreInput.
            dsInputDefault.ItemDate = CopyDate(_currentInput.DefaultDate);
        }

        private void StoreInput()
        {
            // Nothing is selected, so there is nothing to write back.
            if (_currentInput == null)
                return;
            _currentInput.TableName = fsInputField.Table;
            _currentInput.FieldName = fsInputField.Field;
            // FieldType is taken from the selector, so it follows the chosen field.
            _currentInput.FieldType = fsInputField.FieldType;
            _currentInput.Label = txtInputLabel.Text;
            _currentInput.Required = chkInputRequired.Checked;
            // The edited date is wrapped in a new InputDate rather than kept as the control's
            // object.
            _currentInput.DefaultDate = new InputDate(dsInputDefault.ItemDate);
        }

        private void lstInputs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_listing)
                return;
            // When this fires, _currentInput is still the previously selected input, so its edits
            // are stored before the list moves to the new index.
            StoreInput();
            ListInputs(lstInputs.SelectedIndex);
        }

        private void btnAddInput_Click(object sender, EventArgs e)
        {
            StoreInput();
            // The new input takes a temporary IDSeq from the collection and is selected as the
            // last entry.
            _inputs.Add(new Input(_inputs.GetTempIDSeq(), _item) { Label = "" });
            ListInputs(_inputs.Count - 1);
        }

        private void btnRemoveInput_Click(object sender, EventArgs e)
        {
            if (_currentInput == null)
                return;
            // Only stored inputs have a row to delete.
            if (_currentInput.IDSeq > 0)
                _removedInputs.Add(_currentInput);
            // After removal, selection moves to the first remaining input, or to none.
            _inputs.Remove(_currentInput);
            _currentInput = null;
            ListInputs(_inputs.Count > 0 ? 0 : -1);
        }

        private void fsInputField_FieldChanged(object sender, ValueChangedEventArgs e)
        {
            // The selector's default label fills only an empty label box, so a label the user
            // typed is kept.
            if (txtInputLabel.Text == "")
                txtInputLabel.Text = fsInputField.DefaultLabel ?? "";
        }

        #endregion

        #region Comparisons

        /// <summary>
        /// Rebuilds the comparison list as "left operator right" and binds the selected entry, the
        /// same way ListInputs does.
        /// </summary>
        private void ListComparisons(int select)
        {
            _listing = true;
            lstComparisons.Items.Clear();
            foreach (Comparison comp in _comparisons)
            {
                string left = Term(comp.LeftTable1, comp.LeftField1, comp.LeftConstant);
                string right = Term(comp.RightTable1, comp.RightField1, comp.RightConstant);
                // Only the first field or the constant of each side is shown; left "A.X",
                // operation value 4 and right constant "5" give "A.X > 5", and two empty terms
                // give "(new comparison)".
                lstComparisons.Items.Add(string.IsNullOrEmpty(left + right) ? "(new comparison)" : left + " " + Operators[(int)comp.Operation] + " " + right);
            }
            lstComparisons.SelectedIndex = select;
            _listing = false;
            _currentComparison = select >= 0 ? _comparisons[select] : null;
            ShowComparison();
        }

        private static string Term(string table, string field, string constant)
        {
            // A field takes precedence over the constant; with no field, the constant alone is
            // shown, or null when it is null too.
            return string.IsNullOrEmpty(field) ? constant : table + "." + field;
        }

        private void ShowComparison()
        {
            bool on = _currentComparison != null;
            // With no current comparison both sides and the operator are disabled.
            grpLeft.Enabled = grpRight.Enabled = cboOperator.Enabled = btnRemoveComparison.Enabled = on;
            if (!on)
                return;
            Comparison c = _currentComparison;
            cboOperator.SelectedIndex = (int)c.Operation;
            chkLeftNeg1.Checked = c.LeftField1Neg;
            fsLeft1.Table = c.LeftTable1;
            fsLeft1.Field = c.LeftField1;
            chkLeftNeg2.Checked = c.LeftField2Neg;
            fsLeft2.Table = c.LeftTable2;
            fsLeft2.Field = c.LeftField2;
            txtLeftConst.Text = c.LeftConstant;
            chkRightNeg1.Checked = c.RightField1Neg;
            fsRight1.Table = c.RightTable1;
            fsRight1.Field = c.RightField1;
            chkRightNeg2.Checked = c.RightField2Neg;
            fsRight2.Table = c.RightTable2;
            fsRight2.Field = c.RightField2;
            txtRightConst.Text = c.RightConstant;
        }

        private void StoreComparison()
        {
            if (_currentComparison == null)
                return;
            Comparison c = _currentComparison;
            // With no operator selected (-1), the index becomes 0, the "<" operation.
            c.Operation = (Comparison.OperationType)Math.Max(cboOperator.SelectedIndex, 0);
            // The comparison's FieldType comes from the left first field only.
            c.FieldType = fsLeft1.FieldType;
            c.LeftField1Neg = chkLeftNeg1.Checked;
            c.LeftTable1 = fsLeft1.Table;
            c.LeftField1 = fsLeft1.Field;
            c.LeftField2Neg = chkLeftNeg2.Checked;
            c.LeftTable2 = fsLeft2.Table;
            c.LeftField2 = fsLeft2.Field;
            c.LeftConstant = txtLeftConst.Text;
            c.RightField1Neg = chkRightNeg1.Checked;
            c.RightTable1 = fsRight1.Table;
            c.RightField1 = fsRight1.Field;
            c.RightField2Neg = chkRightNeg2.Checked;
            c.RightTable2 = fsRight2.Table;
            c.RightField2 = fsRight2.Field;
            c.RightConstant = txtRightConst.Text;
        }

        private void lstComparisons_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_listing)
                return;
            StoreComparison();
            ListComparisons(lstComparisons.SelectedIndex);
        }

        private void btnAddComparison_Click(object sender, EventArgs e)
        {
            StoreComparison();
            // A new comparison starts as Equal, shown as "=", and is selected at the end of the
            // list.
            _comparisons.Add(new Comparison(0, _item) { Operation = Comparison.OperationType.Equal });
            ListComparisons(_comparisons.Count - 1);
        }

        private void btnRemoveComparison_Click(object sender, EventArgs e)
        {
            if (_currentComparison == null)
                return;
            // Only comparisons with IDSeq > 0 are queued for deletion; unsaved ones are simply
            // dropped.
            if (_currentComparison.IDSeq > 0)
                _removedComparisons.Add(_currentComparison);
            _comparisons.Remove(_currentComparison);
            _currentComparison = null;
            ListComparisons(_comparisons.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Copies each field, including IDSeq, into a new Comparison for the same item, so edits
        /// touch only the copy until OK.
        /// </summary>
        private static Comparison CopyComparison(Comparison c)
        {
            return new Comparison(0, c.item)
            {
                IDSeq = c.IDSeq,
                Operation = c.Operation,
                FieldType = c.FieldType,
                LeftField1Neg = c.LeftField1Neg,
                LeftTable1 = c.LeftTable1,
                LeftField1 = c.LeftField1,
                LeftField2Neg = c.LeftField2Neg,
                LeftTable2 = c.LeftTable2,
                LeftField2 = c.LeftField2,
                LeftConstant = c.LeftConstant,
                RightField1Neg = c.RightField1Neg,
                RightTable1 = c.RightTable1,
                RightField1 = c.RightField1,
                RightField2Neg = c.RightField2Neg,
                RightTable2 = c.RightTable2,
                RightField2 = c.RightField2,
                RightConstant = c.RightConstant
            };
        }

        #endregion

        private static ItemDate CopyDate(ItemDate date)
        {
            // Builds a new ItemDate from the five parts, so a DateSelect that changes it in place
            // leaves the source untouched.
            return new ItemDate(date.Type, date.Offset, date.OffsetType, date.Table, date.Field);
        }

        private static void SetPickerDate(DateTimePicker picker, DateTime? date)
        {
            // A null date leaves the picker's previous Value in place and only clears its check
            // box.
            if (date.HasValue)
                picker.Value = date.Value;
            picker.Checked = date.HasValue;
        }

        private static DateTime? GetPickerDate(DateTimePicker picker)
        {
            // An unchecked picker reads back as null whatever date it shows.
            return picker.Checked ? picker.Value : (DateTime?)null;
        }
    }
}

/*
 * Shows the canvas colors, item font, property-display mode and keyboard scroll step, read from
 * static Canvas fields, and lets the user edit them. Color and font edits stay on the form's
 * panels and label until Save copies them into Canvas and calls SQLClient.SaveUserPreferences. The
 * two radio groups instead write Canvas as soon as they are clicked. For that reason the
 * constructor snapshots those two values, and OnFormClosed puts them back unless the form closes
 * with OK. Restore and Import write through SQLClient, reload the preferences and close with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkflowManager.Forms
{
    public class OptionsForm : Form
    {
        // The radio buttons apply their setting at once; these are put back unless the form closes
        // with OK.
        private readonly byte _showPropertiesType = Canvas.SHOW_PROPERTIES_TYPE;
        private readonly int _moveAmount = Canvas.MOVE_AMOUNT;

        /// <summary>
        /// Highlight colors are shown at alpha 255 here. Save adds Canvas.HIGHLIGHT_ALPHA back, so
        /// the panels never carry the stored transparency.
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();

            this.Text = "User Preferences for \"" + SQLClient.UserCode + "\"";

            clrStandard.BackColor = Canvas.ITEM_FILL_STANDARD.Color;
            clrCurrent.BackColor = Canvas.ITEM_FILL_ADDED.Color;
            clrCompleted.BackColor = Canvas.ITEM_FILL_COMPLETED.Color;
            clrUnreachable.BackColor = Canvas.ITEM_FILL_UNREACHABLE.Color;

            clrHover.BackColor = Color.FromArgb(255, Canvas.ITEM_HIGHLIGHT_HOVER.Color);
            clrSelected.BackColor = Color.FromArgb(255, Canvas.ITEM_HIGHLIGHT_SELECTED.Color);

            dlgFont.Font = Canvas.ITEM_FONT;
            lblFont.Font = Canvas.ITEM_FONT;
            lblFont.ForeColor = Canvas.ITEM_FONT_BRUSH.Color;

            clrFont.BackColor = Canvas.ITEM_FONT_BRUSH.Color;

            // A value outside 0–3 checks no button here, so the designer default rdoPropCurrent
            // stays checked. For example, a stored 7 shows "For Highlighted Item", and an
            // untouched Save then writes 1.
            if (Canvas.SHOW_PROPERTIES_TYPE == 0)
            {
                rdoPropNever.Checked = true;
            }
            else if (Canvas.SHOW_PROPERTIES_TYPE == 1)
            {
                rdoPropCurrent.Checked = true;
            }
            else if (Canvas.SHOW_PROPERTIES_TYPE == 2)
            {
                rdoPropSelected.Checked = true;
            }
            else if (Canvas.SHOW_PROPERTIES_TYPE == 3)
            {
                rdoPropAlwaysAll.Checked = true;
            }

            // Only 20, 50 and 120 match a button. A stored 35 leaves the designer default Normal
            // checked, and Save then writes 50.
            if (Canvas.MOVE_AMOUNT == 20)
            {
                rdoKeyScrollSlow.Checked = true;
            }
            else if (Canvas.MOVE_AMOUNT == 50)
            {
                rdoKeyScrollReg.Checked = true;
            }
            else if (Canvas.MOVE_AMOUNT == 120)
            {
                rdoKeyScrollFast.Checked = true;
            }
        }

        /// <summary>
        /// Shared by every color panel; sender must be a Panel. The dialog opens on the panel's
        /// current color, and cancelling leaves the panel unchanged. Canvas is not touched until
        /// Save.
        /// </summary>
        private void colorBox_Click(object sender, EventArgs e)
        {
            dlgColor.Color = ((Panel)sender).BackColor;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                ((Panel)sender).BackColor = dlgColor.Color;
            }
        }

        /// <summary>
        /// dlgFont was seeded with Canvas.ITEM_FONT in the constructor. The label holds the chosen
        /// font until Save copies it.
        /// </summary>
        private void lblFont_Click(object sender, EventArgs e)
        {
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                lblFont.Font = dlgFont.Font;
            }
        }

        /// <summary>
        /// Handles all four property buttons by parsing their Tag, "0" to "3", as a byte. Canvas
        /// changes at once and is reverted in OnFormClosed unless the result is OK.
        /// </summary>
        private void rdoPropNever_Click(object sender, EventArgs e)
        {
            Canvas.SHOW_PROPERTIES_TYPE = byte.Parse(((RadioButton)sender).Tag.ToString());
        }

        /// <summary>
        /// Handles all three scroll buttons. The step comes from the Tag, "20", "50" or "120".
        /// </summary>
        private void rdoKeyScrollSlow_Click(object sender, EventArgs e)
        {
            Canvas.MOVE_AMOUNT = int.Parse(((RadioButton)sender).Tag.ToString());
        }

        #region Framework

        private IContainer components;
        private ColorDialog dlgColor;
        private Label label1;
        private Panel clrStandard;
        private Panel clrHover;
        private Label label2;
        private Button btnSave;
        private Button btnCancel;
        private Panel clrUnreachable;
        private Label label4;
        private Panel clrCompleted;
        private Label label5;
        private Panel clrCurrent;
        private Label label6;
        private GroupBox grpDrawing;
        private FontDialog dlgFont;
        private Label lblFont;
        private GroupBox grpProperties;
        private RadioButton rdoPropSelected;
        private RadioButton rdoPropCurrent;
        private RadioButton rdoPropNever;
        private GroupBox grpKeyScroll;
        private RadioButton rdoKeyScrollFast;
        private RadioButton rdoKeyScrollReg;
        private RadioButton rdoKeyScrollSlow;
        private Button btnRestore;
        private Button btnImport;
        private Panel clrFont;
        private RadioButton rdoPropAlwaysAll;
        private Label label3;
        private Panel clrSelected;

        /// <summary>
        /// Brush colors are changed in place on the existing Canvas brushes. Every Canvas field is
        /// set before SaveUserPreferences, which takes no arguments and so must read them from
        /// Canvas. An OK result keeps the radio values when OnFormClosed runs.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Canvas.ITEM_FILL_STANDARD.Color = clrStandard.BackColor;
            Canvas.ITEM_FILL_ADDED.Color = clrCurrent.BackColor;
            Canvas.ITEM_FILL_COMPLETED.Color = clrCompleted.BackColor;
            Canvas.ITEM_FILL_UNREACHABLE.Color = clrUnreachable.BackColor;
            Canvas.ITEM_HIGHLIGHT_HOVER.Color = Color.FromArgb(Canvas.HIGHLIGHT_ALPHA, clrHover.BackColor);
            Canvas.ITEM_HIGHLIGHT_SELECTED.Color = Color.FromArgb(Canvas.HIGHLIGHT_ALPHA, clrSelected.BackColor);
            Canvas.ITEM_FONT = lblFont.Font;
            Canvas.ITEM_FONT_BRUSH.Color = lblFont.ForeColor;

            // These literals must equal the Tags "0" to "3" that the click handler parses, or
            // clicking and saving would disagree.
            if (rdoPropNever.Checked)
            {
                Canvas.SHOW_PROPERTIES_TYPE = 0;
            }
            else if (rdoPropCurrent.Checked)
            {
                Canvas.SHOW_PROPERTIES_TYPE = 1;
            }
            else if (rdoPropSelected.Checked)
            {
                Canvas.SHOW_PROPERTIES_TYPE = 2;
            }
            else if (rdoPropAlwaysAll.Checked)
            {
                Canvas.SHOW_PROPERTIES_TYPE = 3;
            }

            if (rdoKeyScrollSlow.Checked)
            {
                Canvas.MOVE_AMOUNT = int.Parse(rdoKeyScrollSlow.Tag.ToString());
            }
            else if (rdoKeyScrollReg.Checked)
            {
                Canvas.MOVE_AMOUNT = int.Parse(rdoKeyScrollReg.Tag.ToString());
            }
            else if (rdoKeyScrollFast.Checked)
            {
                Canvas.MOVE_AMOUNT = int.Parse(rdoKeyScrollFast.Tag.ToString());
            }

            SQLClient.SaveUserPreferences();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The reload after the restore puts the restored values into Canvas. The OK result stops
        /// OnFormClosed from overwriting them with the constructor's snapshot.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to restore your preferences to their original settings?", "Confirm Restore", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SQLClient.RestoreUserPreferences();
                SQLClient.LoadUserPreferences();
                DialogResult = DialogResult.OK;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Lists users who have stored preferences, leaving out the '_DEFAULT' rows. The first
            // column of the first returned row is the user code to import.
            List<object[]> lookupResults = LookupForm.Lookup(
                new string[] { "USER_CODE" },
                "SELECT DISTINCT P.USER_CODE, U.USER_NAME FROM WorkflowPreferences P INNER JOIN Users U ON U.USER_CODE = P.USER_CODE WHERE P.USER_CODE <> '_DEFAULT'",
                new string[] { "User Code", "User Name" },
                new int[] { 120, 0 },
                false, "", null, "", null
            );
            // With no rows returned, nothing is imported, but the form still closes with OK, so
            // earlier radio clicks are kept.
            if (lookupResults.Count > 0)
            {
                SQLClient.ImportUserPreferences(lookupResults[0][0].ToString());
                // Reloaded as after Restore, so the imported values are in use at once.
                SQLClient.LoadUserPreferences();
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reuses the panel color picker, then copies the panel color to the label. Save reads the
        /// font color from lblFont.ForeColor, not from this panel.
        /// </summary>
        private void clrFont_Click(object sender, EventArgs e)
        {
            colorBox_Click(sender, e);
            lblFont.ForeColor = clrFont.BackColor;
        }

        private void OptionsForm_Activated(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Any close other than OK, including Esc through CancelButton or the title-bar close,
        /// restores the two snapshotted values. Colors and font need no undo because they never
        /// reached Canvas.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                Canvas.SHOW_PROPERTIES_TYPE = _showPropertiesType;
                Canvas.MOVE_AMOUNT = _moveAmount;
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio buttons' Tag strings set here are the values the click handlers and Save
        /// parse. AcceptButton makes Enter trigger Save.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.clrStandard = new System.Windows.Forms.Panel();
            this.clrHover = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.clrUnreachable = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.clrCompleted = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.clrCurrent = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.grpDrawing = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.clrSelected = new System.Windows.Forms.Panel();
            this.clrFont = new System.Windows.Forms.Panel();
            this.lblFont = new System.Windows.Forms.Label();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.grpProperties = new System.Windows.Forms.GroupBox();
            this.rdoPropAlwaysAll = new System.Windows.Forms.RadioButton();
            this.rdoPropSelected = new System.Windows.Forms.RadioButton();
            this.rdoPropCurrent = new System.Windows.Forms.RadioButton();
            this.rdoPropNever = new System.Windows.Forms.RadioButton();
            this.grpKeyScroll = new System.Windows.Forms.GroupBox();
            this.rdoKeyScrollFast = new System.Windows.Forms.RadioButton();
            this.rdoKeyScrollReg = new System.Windows.Forms.RadioButton();
            this.rdoKeyScrollSlow = new System.Windows.Forms.RadioButton();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.grpDrawing.SuspendLayout();
            this.grpProperties.SuspendLayout();
            this.grpKeyScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // dlgColor
            // 
            this.dlgColor.AnyColor = true;
            this.dlgColor.FullOpen = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(9, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Standard Item";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clrStandard
            // 
            this.clrStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrStandard.BackColor = System.Drawing.Color.White;
            this.clrStandard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrStandard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrStandard.Location = new System.Drawing.Point(111, 14);
            this.clrStandard.Name = "clrStandard";
            this.clrStandard.Size = new System.Drawing.Size(27, 19);
            this.clrStandard.TabIndex = 1;
            this.clrStandard.TabStop = true;
            this.clrStandard.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // clrHover
            // 
            this.clrHover.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrHover.BackColor = System.Drawing.Color.White;
            this.clrHover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrHover.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrHover.Location = new System.Drawing.Point(111, 124);
            this.clrHover.Name = "clrHover";
            this.clrHover.Size = new System.Drawing.Size(27, 19);
            this.clrHover.TabIndex = 9;
            this.clrHover.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(12, 126);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Hover Highlight";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(271, 238);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(352, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // clrUnreachable
            // 
            this.clrUnreachable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrUnreachable.BackColor = System.Drawing.Color.White;
            this.clrUnreachable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrUnreachable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrUnreachable.Location = new System.Drawing.Point(111, 89);
            this.clrUnreachable.Name = "clrUnreachable";
            this.clrUnreachable.Size = new System.Drawing.Size(27, 19);
            this.clrUnreachable.TabIndex = 7;
            this.clrUnreachable.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(9, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 17);
            this.label4.TabIndex = 6;
            this.label4.Text = "Unreachable Item";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clrCompleted
            // 
            this.clrCompleted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrCompleted.BackColor = System.Drawing.Color.White;
            this.clrCompleted.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrCompleted.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrCompleted.Location = new System.Drawing.Point(111, 64);
            this.clrCompleted.Name = "clrCompleted";
            this.clrCompleted.Size = new System.Drawing.Size(27, 19);
            this.clrCompleted.TabIndex = 5;
            this.clrCompleted.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(9, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "Completed Item";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clrCurrent
            // 
            this.clrCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrCurrent.BackColor = System.Drawing.Color.White;
            this.clrCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrCurrent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrCurrent.Location = new System.Drawing.Point(111, 39);
            this.clrCurrent.Name = "clrCurrent";
            this.clrCurrent.Size = new System.Drawing.Size(27, 19);
            this.clrCurrent.TabIndex = 3;
            this.clrCurrent.TabStop = true;
            this.clrCurrent.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(9, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 17);
            this.label6.TabIndex = 2;
            this.label6.Text = "Current Item";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpDrawing
            // 
            this.grpDrawing.Controls.Add(this.label3);
            this.grpDrawing.Controls.Add(this.clrSelected);
            this.grpDrawing.Controls.Add(this.clrFont);
            this.grpDrawing.Controls.Add(this.label1);
            this.grpDrawing.Controls.Add(this.clrUnreachable);
            this.grpDrawing.Controls.Add(this.clrStandard);
            this.grpDrawing.Controls.Add(this.lblFont);
            this.grpDrawing.Controls.Add(this.label4);
            this.grpDrawing.Controls.Add(this.label2);
            this.grpDrawing.Controls.Add(this.clrCompleted);
            this.grpDrawing.Controls.Add(this.label5);
            this.grpDrawing.Controls.Add(this.clrHover);
            this.grpDrawing.Controls.Add(this.clrCurrent);
            this.grpDrawing.Controls.Add(this.label6);
            this.grpDrawing.Location = new System.Drawing.Point(12, 12);
            this.grpDrawing.Name = "grpDrawing";
            this.grpDrawing.Size = new System.Drawing.Size(150, 216);
            this.grpDrawing.TabIndex = 0;
            this.grpDrawing.TabStop = false;
            this.grpDrawing.Text = "Drawing Options";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(6, 151);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 17);
            this.label3.TabIndex = 10;
            this.label3.Text = "Selected Highlight";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clrSelected
            // 
            this.clrSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clrSelected.BackColor = System.Drawing.Color.White;
            this.clrSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrSelected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrSelected.Location = new System.Drawing.Point(111, 149);
            this.clrSelected.Name = "clrSelected";
            this.clrSelected.Size = new System.Drawing.Size(27, 19);
            this.clrSelected.TabIndex = 11;
            this.clrSelected.Click += new System.EventHandler(this.colorBox_Click);
            // 
            // clrFont
            // 
            this.clrFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clrFont.BackColor = System.Drawing.Color.White;
            this.clrFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clrFont.Location = new System.Drawing.Point(111, 183);
            this.clrFont.Name = "clrFont";
            this.clrFont.Size = new System.Drawing.Size(27, 19);
            this.clrFont.TabIndex = 13;
            this.clrFont.Click += new System.EventHandler(this.clrFont_Click);
            // 
            // lblFont
            // 
            this.lblFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFont.Location = new System.Drawing.Point(6, 178);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(97, 30);
            this.lblFont.TabIndex = 12;
            this.lblFont.Text = "Font";
            this.lblFont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFont.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // grpProperties
            // 
            this.grpProperties.Controls.Add(this.rdoPropAlwaysAll);
            this.grpProperties.Controls.Add(this.rdoPropSelected);
            this.grpProperties.Controls.Add(this.rdoPropCurrent);
            this.grpProperties.Controls.Add(this.rdoPropNever);
            this.grpProperties.Location = new System.Drawing.Point(168, 12);
            this.grpProperties.Name = "grpProperties";
            this.grpProperties.Size = new System.Drawing.Size(150, 119);
            this.grpProperties.TabIndex = 1;
            this.grpProperties.TabStop = false;
            this.grpProperties.Text = "Show Item Properties";
            // 
            // rdoPropAlwaysAll
            // 
            this.rdoPropAlwaysAll.AutoSize = true;
            this.rdoPropAlwaysAll.Location = new System.Drawing.Point(6, 88);
            this.rdoPropAlwaysAll.Name = "rdoPropAlwaysAll";
            this.rdoPropAlwaysAll.Size = new System.Drawing.Size(54, 17);
            this.rdoPropAlwaysAll.TabIndex = 3;
            this.rdoPropAlwaysAll.Tag = "3";
            this.rdoPropAlwaysAll.Text = "For All";
            this.rdoPropAlwaysAll.UseVisualStyleBackColor = true;
            this.rdoPropAlwaysAll.Click += new System.EventHandler(this.rdoPropNever_Click);
            // 
            // rdoPropSelected
            // 
            this.rdoPropSelected.AutoSize = true;
            this.rdoPropSelected.Location = new System.Drawing.Point(6, 65);
            this.rdoPropSelected.Name = "rdoPropSelected";
            this.rdoPropSelected.Size = new System.Drawing.Size(113, 17);
            this.rdoPropSelected.TabIndex = 2;
            this.rdoPropSelected.Tag = "2";
            this.rdoPropSelected.Text = "For Selected Items";
            this.rdoPropSelected.UseVisualStyleBackColor = true;
            this.rdoPropSelected.Click += new System.EventHandler(this.rdoPropNever_Click);
            // 
            // rdoPropCurrent
            // 
            this.rdoPropCurrent.AutoSize = true;
            this.rdoPropCurrent.Checked = true;
            this.rdoPropCurrent.Location = new System.Drawing.Point(6, 42);
            this.rdoPropCurrent.Name = "rdoPropCurrent";
            this.rdoPropCurrent.Size = new System.Drawing.Size(119, 17);
            this.rdoPropCurrent.TabIndex = 1;
            this.rdoPropCurrent.TabStop = true;
            this.rdoPropCurrent.Tag = "1";
            this.rdoPropCurrent.Text = "For Highlighted Item";
            this.rdoPropCurrent.UseVisualStyleBackColor = true;
            this.rdoPropCurrent.Click += new System.EventHandler(this.rdoPropNever_Click);
            // 
            // rdoPropNever
            // 
            this.rdoPropNever.AutoSize = true;
            this.rdoPropNever.Location = new System.Drawing.Point(6, 19);
            this.rdoPropNever.Name = "rdoPropNever";
            this.rdoPropNever.Size = new System.Drawing.Size(54, 17);
            this.rdoPropNever.TabIndex = 0;
            this.rdoPropNever.Tag = "0";
            this.rdoPropNever.Text = "Never";
            this.rdoPropNever.UseVisualStyleBackColor = true;
            this.rdoPropNever.Click += new System.EventHandler(this.rdoPropNever_Click);
            // 
            // grpKeyScroll
            // 
            this.grpKeyScroll.Controls.Add(this.rdoKeyScrollFast);
            this.grpKeyScroll.Controls.Add(this.rdoKeyScrollReg);
            this.grpKeyScroll.Controls.Add(this.rdoKeyScrollSlow);
            this.grpKeyScroll.Location = new System.Drawing.Point(168, 137);
            this.grpKeyScroll.Name = "grpKeyScroll";
            this.grpKeyScroll.Size = new System.Drawing.Size(150, 91);
            this.grpKeyScroll.TabIndex = 2;
            this.grpKeyScroll.TabStop = false;
            this.grpKeyScroll.Text = "Keyboard Scrolling";
            // 
            // rdoKeyScrollFast
            // 
            this.rdoKeyScrollFast.AutoSize = true;
            this.rdoKeyScrollFast.Location = new System.Drawing.Point(6, 65);
            this.rdoKeyScrollFast.Name = "rdoKeyScrollFast";
            this.rdoKeyScrollFast.Size = new System.Drawing.Size(45, 17);
            this.rdoKeyScrollFast.TabIndex = 2;
            this.rdoKeyScrollFast.Tag = "120";
            this.rdoKeyScrollFast.Text = "Fast";
            this.rdoKeyScrollFast.UseVisualStyleBackColor = true;
            this.rdoKeyScrollFast.Click += new System.EventHandler(this.rdoKeyScrollSlow_Click);
            // 
            // rdoKeyScrollReg
            // 
            this.rdoKeyScrollReg.AutoSize = true;
            this.rdoKeyScrollReg.Checked = true;
            this.rdoKeyScrollReg.Location = new System.Drawing.Point(6, 42);
            this.rdoKeyScrollReg.Name = "rdoKeyScrollReg";
            this.rdoKeyScrollReg.Size = new System.Drawing.Size(58, 17);
            this.rdoKeyScrollReg.TabIndex = 1;
            this.rdoKeyScrollReg.TabStop = true;
            this.rdoKeyScrollReg.Tag = "50";
            this.rdoKeyScrollReg.Text = "Normal";
            this.rdoKeyScrollReg.UseVisualStyleBackColor = true;
            this.rdoKeyScrollReg.Click += new System.EventHandler(this.rdoKeyScrollSlow_Click);
            // 
            // rdoKeyScrollSlow
            // 
            this.rdoKeyScrollSlow.AutoSize = true;
            this.rdoKeyScrollSlow.Location = new System.Drawing.Point(6, 19);
            this.rdoKeyScrollSlow.Name = "rdoKeyScrollSlow";
            this.rdoKeyScrollSlow.Size = new System.Drawing.Size(48, 17);
            this.rdoKeyScrollSlow.TabIndex = 0;
            this.rdoKeyScrollSlow.Tag = "20";
            this.rdoKeyScrollSlow.Text = "Slow";
            this.rdoKeyScrollSlow.UseVisualStyleBackColor = true;
            this.rdoKeyScrollSlow.Click += new System.EventHandler(this.rdoKeyScrollSlow_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.Location = new System.Drawing.Point(328, 12);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(99, 23);
            this.btnRestore.TabIndex = 3;
            this.btnRestore.Text = "Restore Defaults";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(328, 41);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(99, 23);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "Import from User";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(439, 273);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.grpKeyScroll);
            this.Controls.Add(this.grpProperties);
            this.Controls.Add(this.grpDrawing);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Preferences for Sys Admin";
            this.grpDrawing.ResumeLayout(false);
            this.grpProperties.ResumeLayout(false);
            this.grpProperties.PerformLayout();
            this.grpKeyScroll.ResumeLayout(false);
            this.grpKeyScroll.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Hosts the workflow windows as MDI children and takes open requests from two places: the menus
 * and text messages sent by another process through WM_COPYDATA. Each request, wherever it comes
 * from, is split on '|' and routed through ProcessStrings to the Open*Workflow helpers. Those
 * helpers reuse an already open child with the same ID and workflow type, or create a new
 * maximized one. The constructor registers this window's handle with MessageComm, and
 * frmMain_FormClosing reports the close through the same channel. A start message passed to the
 * constructor is held until the form is first shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WorkflowManager.Items;

namespace WorkflowManager
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Holds a '|'-separated request from the constructor until frmMain_Shown can run it; it is
        /// cleared once processed.
        /// </summary>
        String StartMessage = "";

        protected override void WndProc(ref Message m)
        {
            //process a WM_COPYDATA message
            if (m.Msg == MessageComm.WM_COPYDATA)
            {
                // The reply to the sender is set to zero whether or not the request is recognised.
                m.Result = (IntPtr)0;

                MessageComm.COPYDATASTRUCT cds = new MessageComm.COPYDATASTRUCT();
                // The sender's data is read from the struct that LParam points to, and its lpData
                // string is the whole request.
                cds = (MessageComm.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(MessageComm.COPYDATASTRUCT));

                // For example, "WORKFLOW|OPEN_FILE_TASK|ABC|12" gives four parts, which open file
                // ABC's workflow and then the properties of item 12.
                string[] Strings = cds.lpData.Split('|');
                ProcessStrings(Strings);
            }
            else
            {
                // Every other message goes to the normal form handling.
                base.WndProc(ref m);
            }
        }

        public frmMain(string StartMessage = "")
        {
            InitializeComponent();
            // Reading Handle here creates the window handle early, so it can be registered and
            // sent before the form is shown.
            MessageComm.SetWorkflowHandle(this.Handle);
            MessageComm.SendToDradeVo(new String[] { "WORKFLOW", "WFHANDLE", Handle.ToString() }, false);

            //Check to make sure we have all the required SQL settings
            if (SQLClient.Server == "" || SQLClient.Database == "" || SQLClient.Login == "")
            {
                MessageBox.Show("Server settings could not be retrieved from Dradevo.  Cannot proceed.");
                // Application.Exit does not stop the constructor, so it returns here, before the
                // preferences load, and the window is closed as soon as it is shown.
                Application.Exit();
                Shown += (sender, e) => Close();
                return;
            }
            // Preferences load only after the server, database and login settings have been found.
            SQLClient.LoadUserPreferences();
            this.StartMessage = StartMessage;
        }

        /// <summary>
        /// Returns 1 when a known WORKFLOW command ran and 0 otherwise. Part 0 must be "WORKFLOW",
        /// part 1 names the command and part 2 is the ID; OPEN_FILE_TASK also needs an integer item
        /// number in part 3.
        /// </summary>
        public int ProcessStrings(string[] Strings)
        {
            if (Strings[0] == "WORKFLOW")
            {
                // The main window comes forward for any WORKFLOW message, even one whose command
                // is not recognised.
                BringToFront();
                if (Strings[1] == "OPEN_FILE") { OpenFileWorkflow(Strings[2]); return 1; }
                else if (Strings[1] == "OPEN_PROFILE") { OpenProfileWorkflow(Strings[2]); return 1; }
                else if (Strings[1] == "OPEN_TEMPLATE") { OpenTemplateWorkflow(Strings[2]); return 1; }
                else if (Strings[1] == "ADD_FILE_TASK")
                {
                    // OpenFileWorkflow returns either the existing window for this file or a new
                    // one, so the new item goes into the window the user will see.
                    Forms.WorkflowForm Form = OpenFileWorkflow(Strings[2]);
                    Form.AddNewItem();        
                    return 1;
                }
                else if (Strings[1] == "OPEN_FILE_TASK")
                {
                    Forms.WorkflowForm Form = OpenFileWorkflow(Strings[2]);
                    Form.OpenItemProperties(Int32.Parse(Strings[3]));
                    return 1;
                }
            }
            return 0;
        }

        private void openFileWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the FILE_CODE value is requested back from the lookup, so element 0 of each
            // returned row is the file code.
            string[] RetCodes = { "FILE_CODE" };
            string SQLQuery = "SELECT FILE_CODE, FILE_NAME, MATTER FROM Files WHERE FILE_STATUS = 1";
            string[] Headers = { "File Code", "File Name", "Matter" };
            int[] ColWidths = { -1, 0, -1};
            List<object[]> Files = Forms.LookupForm.Lookup(RetCodes, SQLQuery, Headers, ColWidths);
            foreach (object[] File in Files)
            {
                // Each chosen file gets its own window, or brings its existing window forward.
                OpenFileWorkflow(File[0].ToString());
            }
        }

        /// <summary>
        /// A window counts as a match only when both ID and workflow type agree, so a file and a
        /// profile with the same code get separate windows.
        /// </summary>
        private Forms.WorkflowForm OpenFileWorkflow(string FileCode)
        {
            Boolean ShouldOpen = true;
            foreach (Form f in MdiChildren)
            {
                if (f.GetType() == typeof(Forms.WorkflowForm))
                {
                    if (((Forms.WorkflowForm)f).ID == FileCode && ((Forms.WorkflowForm)f).Type == Canvas.WorkflowType.File)
                    {
                        f.Show();
                        f.BringToFront();
                        ShouldOpen = false;
                        return (Forms.WorkflowForm)f;
                    }
                }
            }

            // New windows are maximized inside this MDI container and brought to the front.
            if (ShouldOpen)
            {
                Forms.WorkflowForm WorkflowForm = new Forms.WorkflowForm(Canvas.WorkflowType.File, FileCode);
                WorkflowForm.MdiParent = this;
                WorkflowForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                WorkflowForm.Show();
                WorkflowForm.BringToFront();
                return WorkflowForm;
            }

            return null;
        }

        private void openProfileWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] RetCodes = { "PROF_TYPE" };
            string SQLQuery = "SELECT PROF_TYPE, DESCRIPTION FROM MatterProfiles WHERE ACTIVE = 1";
            string[] Headers = { "Profile", "Description" };
            int[] ColWidths = { -1, 0};
            List<object[]> Profiles = Forms.LookupForm.Lookup(RetCodes, SQLQuery, Headers, ColWidths);
            foreach (object[] Profile in Profiles)
            {
                OpenProfileWorkflow(Profile[0].ToString());
            }
        }

        /// <summary>
        /// Unlike the file version, a match here is only brought forward and nothing is returned.
        /// The loop keeps going, so every matching child is raised.
        /// </summary>
        private void OpenProfileWorkflow(string ProfType)
        {
            Boolean ShouldOpen = true;
            foreach (Form f in MdiChildren)
            {
                if (f.GetType() == typeof(Forms.WorkflowForm))
                {
                    if (((Forms.WorkflowForm)f).ID == ProfType && ((Forms.WorkflowForm)f).Type == Canvas.WorkflowType.Profile)
                    {
                        f.BringToFront();
                        ShouldOpen = false;
                    }
                }
            }
            if (ShouldOpen)
            {
                Forms.WorkflowForm WorkflowForm = new Forms.WorkflowForm(Canvas.WorkflowType.Profile, ProfType);
                WorkflowForm.MdiParent = this;
                WorkflowForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                WorkflowForm.Show(); 
                WorkflowForm.BringToFront();
            }
        }

        private void openTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] RetCodes = { "IDSEQ" };
            string SQLQuery = "SELECT IDSEQ, NAME, DESCRIPTION, PROF_TYPE FROM WorkflowTemplates";
            string[] Headers = { "", "Name", "Description", "Profile"};
            int[] ColWidths = { 0, 100, 0, -1};
            // This lookup also shows "Add Template" and "Delete" buttons, which are wired to
            // AddTemplate_Click and DeleteTemplate_Click below.
            List<object[]> Profiles = Forms.LookupForm.Lookup(RetCodes, SQLQuery, Headers, ColWidths, true, "Add Template", AddTemplate_Click, "Delete", DeleteTemplate_Click);
            foreach (object[] Template in Profiles)
            {
                OpenTemplateWorkflow(Template[0].ToString());
            }
        }

        /// <summary>
        /// An open template window is reloaded before it is raised, so it shows any changes saved
        /// since it was opened.
        /// </summary>
        private void OpenTemplateWorkflow(string TemplateID)
        {
            Boolean ShouldOpen = true;
            foreach (Form f in MdiChildren)
            {
                if (f.GetType() == typeof(Forms.WorkflowForm))
                {
                    if (((Forms.WorkflowForm)f).ID == TemplateID &&((Forms.WorkflowForm)f).Type == Canvas.WorkflowType.Template)
                    {
                        ((Forms.WorkflowForm)f).ReloadData();
                        f.BringToFront();
                        ShouldOpen = false;
                    }
                }
            }
            if (ShouldOpen)
            {
                Forms.WorkflowForm WorkflowForm = new Forms.WorkflowForm(Canvas.WorkflowType.Template, TemplateID);
                WorkflowForm.MdiParent = this;
                WorkflowForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                WorkflowForm.Show();
                WorkflowForm.BringToFront();
            }
        }

        #region Window Options
        private void windowToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The menu is rebuilt each time it opens, so it always lists the children that are
            // open now; the fixed items are re-added first.
            windowToolStripMenuItem.DropDownItems.Clear();

            windowToolStripMenuItem.DropDownItems.Add(tsWindowCascade);
            windowToolStripMenuItem.DropDownItems.Add(tsTileHor);
            windowToolStripMenuItem.DropDownItems.Add(tsTileVer);
            windowToolStripMenuItem.DropDownItems.Add(tsMinimize);
            windowToolStripMenuItem.DropDownItems.Add(tsCloseAll);

            if (MdiChildren.Length > 0)
            {
                windowToolStripMenuItem.DropDownItems.Add(tsDivider);

                foreach (Form f in MdiChildren)
                {
                    // Each child's entry keeps the form in Tag, which evWindowItemClicked uses to
                    // find the window.
                    windowToolStripMenuItem.DropDownItems.Add(f.Text, null, evWindowItemClicked).Tag = f;
                }
            }
        }

        /// <summary>
        /// The tagged form is cast to WorkflowForm before it is raised.
        /// </summary>
        private void evWindowItemClicked(object sender, EventArgs e)
        {
            ((Forms.WorkflowForm)((ToolStripMenuItem)sender).Tag).BringToFront();
        }

        private void tsWindowCascade_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void tsTileHor_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void tsTileVer_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void tsMinimize_Click(object sender, EventArgs e)
        {
            foreach (Form f in MdiChildren)
            {
                f.WindowState = FormWindowState.Minimized;
            }
        }

        private void tsCloseAll_Click(object sender, EventArgs e)
        {
            // Each child gets a Close request.
            foreach (Form f in MdiChildren)
            {
                f.Close();
            }
        }
        #endregion

        private void AddTemplate_Click(object sender, EventArgs e)
        {
            // The sender's parent is taken as the lookup form, so the button must sit directly on
            // that form.
            Button Button = (Button)sender;
            Forms.LookupForm LookupForm = (Forms.LookupForm)Button.Parent;

            Forms.CreateTemplateForm CreateTemplateForm = new Forms.CreateTemplateForm();
            if (CreateTemplateForm.ShowDialog() == DialogResult.OK)
            {
                //Save the template
                Template template = new Template(CreateTemplateForm.txtName.Text, CreateTemplateForm.txtDescription.Text, CreateTemplateForm.cboProfType.SelectedValue.ToString());
                template.SaveTemplate();
                // The lookup is refreshed after the save so the new template appears in the list.
                LookupForm.RefreshLookup();
            }
            // The dialog is disposed whether it ended in OK or not.
            CreateTemplateForm.Dispose();
        }

        private void DeleteTemplate_Click(object sender, EventArgs e)
        {
            Button Button = (Button)sender;
            Forms.LookupForm LookupForm = (Forms.LookupForm)Button.Parent;

            // && binds tighter than ||, so exactly one of the two prompts appears: the
            // single-template wording for one selected row, or the count wording for several. With
            // no rows selected, nothing happens.
            if (LookupForm.Grid.SelectedRows.Count == 1 && MessageBox.Show("Are you sure you want to delete this template?", "Delete Template?", MessageBoxButtons.YesNo) == DialogResult.Yes || LookupForm.Grid.SelectedRows.Count > 1 && MessageBox.Show("Are you sure you want to delete " + LookupForm.Grid.SelectedRows.Count + " templates?", "Delete Templates?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (DataGridViewRow Row in LookupForm.Grid.SelectedRows)
                {
                    // The IDSEQ cell is unboxed straight to int, so that column's value must be an
                    // int.
                    SQLClient.DeleteTemplate((int)Row.Cells["IDSEQ"].Value);
                }
                   
                LookupForm.RefreshLookup();
            }
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.OptionsForm Options = new Forms.OptionsForm();
            Options.ShowDialog();
            Options.Dispose();
            Options = null;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // A start message is handled once: the handler removes itself, runs the request and
            // clears the text. With no start message, it does nothing.
            if (StartMessage != "")
            {
                Shown -= new System.EventHandler(this.frmMain_Shown);
                ProcessStrings(StartMessage.Split('|'));
                StartMessage = "";
            }
        }

        /// <summary>
        /// Each time the main window is activated, every open child reloads its data.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            foreach (object f in MdiChildren)
            {
                Forms.WorkflowForm form = (Forms.WorkflowForm)f;
                form.RefreshData();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void howToUseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.AboutForm AboutForm = new Forms.AboutForm();
            AboutForm.ShowDialog();
            AboutForm.Dispose();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.AboutForm AboutForm = new Forms.AboutForm();
            AboutForm.ShowDialog();
            AboutForm.Dispose();
        }

        private void importTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.ImportForm ImportForm = new Forms.ImportForm();
            if (ImportForm.ShowDialog() == DialogResult.OK)
            {
                // The imported template opens in its own window, or refreshes the open one, by the
                // ID that the import dialog reports.
                OpenTemplateWorkflow(ImportForm.ImportedTemplateID.ToString());
            }
            ImportForm.Dispose();
        }

        private void exportTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.ExportForm ExportForm = new Forms.ExportForm(0);
            ExportForm.ShowDialog();
            ExportForm.Dispose();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Tells the other process that this window is closing, using the same message format
            // as the handle registration in the constructor.
            MessageComm.SendToDradeVo(new String[] { "WORKFLOW", "WFCLOSED" }, false);
        }

        private void addFileItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] RetCodes = { "FILE_CODE" };
            string SQLQuery = "SELECT FILE_CODE, FILE_NAME, MATTER FROM Files WHERE FILE_STATUS = 1";
            string[] Headers = { "File Code", "File Name", "Matter" };
            int[] ColWidths = { -1, 0, -1 };
            List<object[]> Files = Forms.LookupForm.Lookup(RetCodes, SQLQuery, Headers, ColWidths);
            foreach (object[] File in Files)
            {
                // This works like the ADD_FILE_TASK message, but from the hidden Debug menu: each
                // chosen file's window opens and gets a new item.
                Forms.WorkflowForm Form = OpenFileWorkflow((string)File[0]);
                Form.AddNewItem();
            }
        }

        private void mnuException_Click(object sender, EventArgs e)
        {
            // Raises an exception on purpose, from the Debug menu item that is hidden in the
            // designer settings.
            throw new Exception();
        }
    }
}

/*
 * Tests for how the main window starts, how it loads preferences, how it handles host commands and
 * how its menus behave, each run against the shared SQL Server fixture. Every test builds a
 * frmMain, or a HostedMain subclass that feeds WM_COPYDATA into WndProc, and seeds rows with the
 * item helpers or db.Sql. It then drives private handlers through UiDriver.Call. Modal dialogs are
 * answered beforehand with UiDriver.Answer, or dismissed by a Windows Forms timer, so no test
 * blocks on a dialog. Static state such as SQLClient.UserCode and Canvas.MOVE_AMOUNT is set or
 * restored around each test, because it outlives any one window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WorkflowManager;
using WorkflowManager.Forms;
using Xunit;
using static Tests.UiDriver;

namespace Tests
{
    /// <summary>The start from the host, the host's commands and the main window's menus (frmMain with its WorkflowForms).</summary>
    [Collection("sql")]
    public class WorkflowManagerStartTests
    {
        readonly SqlServerFixture db;

        /// <summary>
        /// xUnit builds a new instance for every test, so Connect resets the SQLClient statics
        /// before each one, even when an earlier test changed them.
        /// </summary>
        public WorkflowManagerStartTests(SqlServerFixture db)
        {
            this.db = db;
            Wm.Connect(db);
        }



        /// <summary>
        /// Adds one item to the given template and returns its new key; SCOPE_IDENTITY comes back
        /// as a numeric value, hence Convert.ToInt32.
        /// </summary>
        int TemplateItem(int template, string subject)
        {
            return Convert.ToInt32(db.Sql("INSERT INTO WorkflowTemplateItems (TEMP_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS) VALUES (@p0, @p1, 0, 200, 100, 0); SELECT SCOPE_IDENTITY()", template, subject));
        }

        /// <summary>
        /// Same as TemplateItem but for a file's workflow, keyed by file code.
        /// </summary>
        int FileItem(string file, string subject)
        {
            return Convert.ToInt32(db.Sql("INSERT INTO WorkflowFileItems (FILE_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS) VALUES (@p0, @p1, 0, 200, 100, 0); SELECT SCOPE_IDENTITY()", file, subject));
        }

        /// <summary>frmMain as the host reaches it: a WM_COPYDATA message through its WndProc.</summary>
        class HostedMain : frmMain
        {
            public HostedMain(string startMessage = "") : base(startMessage) { }

            /// <summary>
            /// Runs the host's message path in-process: the handler runs on the test thread and has
            /// finished before CopyData returns.
            /// </summary>
            public void CopyData(string text)
            {
                // cbData is the character count plus one for the terminating null.
                MessageComm.COPYDATASTRUCT cds = new MessageComm.COPYDATASTRUCT { cbData = text.Length + 1, lpData = text };
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MessageComm.COPYDATASTRUCT)));
                try
                {
                    // The block is fresh, so there is no old structure for StructureToPtr to free
                    // (false).
                    Marshal.StructureToPtr(cds, p, false);
                    // Reading Handle creates the window handle if the form has none yet.
                    Message m = Message.Create(Handle, MessageComm.WM_COPYDATA, IntPtr.Zero, p);
                    WndProc(ref m);
                }
                finally
                {
                    // DestroyStructure frees the unmanaged copy of lpData that StructureToPtr
                    // made; FreeHGlobal then frees the block itself.
                    Marshal.DestroyStructure(p, typeof(MessageComm.COPYDATASTRUCT));
                    Marshal.FreeHGlobal(p);
                }
            }
        }

        /// <summary>
        /// Single throws on zero or on several matches, so each lookup also checks that an open
        /// came up with exactly one window.
        /// </summary>
        static WorkflowForm Window(frmMain main, Canvas.WorkflowType type, string id)
        {
            return main.MdiChildren.Cast<WorkflowForm>().Single(f => f.Type == type && f.ID == id);
        }

        /// <summary>Chooses the lookup row whose first column holds value and presses OK.</summary>
        static void Pick(object value)
        {
            // The answer is registered before the menu click that opens the lookup.
            UiDriver.Answer(f =>
            {
                DataGridView grid = ((LookupForm)f).Grid;
                // Clearing first drops any row the grid selected by itself; the loop then leaves
                // only matching rows selected, or none if nothing matches.
                grid.ClearSelection();
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = row.Cells[0].Value.ToString() == value.ToString();
                f.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void Start_opens_the_main_window_and_loads_the_users_preferences_copied_from_DEFAULT()
        {
            // MOVE_AMOUNT is static and the start overwrites it, so the old value is kept for the
            // finally block.
            int moveAmount = Canvas.MOVE_AMOUNT;
            SQLClient.UserCode = "T5START";
            // The user's own row stays; the rows the user lacks are copied from '_DEFAULT'.
            db.Sql("INSERT INTO WorkflowPreferences (USER_CODE, CATEGORY, PROPERTY, INT_VALUE) VALUES ('T5START', 'MISC', 'KEY_SCROLL_RATE', 120)");
            try
            {
                using (frmMain main = new frmMain())
                {
                    main.Show();
                    Assert.True(main.Visible && main.IsMdiContainer);
                    // Equal counts mean every '_DEFAULT' property now has a T5START row, while the
                    // pre-inserted row is not duplicated.
                    Assert.Equal(db.Count("FROM WorkflowPreferences WHERE USER_CODE = '_DEFAULT'"), db.Count("FROM WorkflowPreferences WHERE USER_CODE = 'T5START'"));
                    // 120 comes from the user's own row, which shows that the copy from '_DEFAULT'
                    // does not replace it.
                    Assert.Equal(120, Canvas.MOVE_AMOUNT);
                }
            }
            finally
            {
                // Restored even if an assertion fails, so later tests see the usual move amount
                // and user.
                Canvas.MOVE_AMOUNT = moveAmount;
                SQLClient.UserCode = "ADMIN";
            }
        }

        [Fact]
        public void Start_with_too_few_arguments_or_an_old_host_shows_its_message_and_ends()
        {
            // Program.Main is non-public, so reflection is used to call it.
            MethodInfo programMain = typeof(frmMain).Assembly.GetType("WorkflowManager.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // The first start has eight arguments; the other two have nine but older host
            // versions.
            string[][] starts = {
                new[] { "dradevo", "2.1.4.8", "0", "127.0.0.2", "OTHER", "sa", "ADMIN", "" },
                new[] { "dradevo", "2.1.4.7", "0", "127.0.0.2", "OTHER", "sa", "ADMIN", "", "" },
                new[] { "dradevo", "2.1.3.10", "0", "127.0.0.2", "OTHER", "sa", "ADMIN", "", "" } };
            foreach (string[] args in starts)
            {
                bool shown = false;
                UiDriver.Answer(f => { shown = true; f.DialogResult = DialogResult.OK; });
                // Should the start go on to Application.Run, its window is closed rather than left waiting.
                Timer guard = new Timer { Interval = 5000 };
                // The timer disposes itself on its first tick so it fires once; ToList copies
                // OpenForms because closing a form changes that collection.
                guard.Tick += (s, e) => { guard.Dispose(); foreach (frmMain f in Application.OpenForms.OfType<frmMain>().ToList()) f.Close(); };
                guard.Start();

                programMain.Invoke(null, new object[] { args });

                guard.Dispose();
                Assert.True(shown);
                // The server stays as Connect set it, so none of these starts applied its server
                // argument to SQLClient.
                Assert.Equal(db.DataSource, SQLClient.Server);
            }
        }

        [Fact]
        public void File_menu_opens_file_profile_and_template_workflows_maximised_and_brings_open_ones_forward()
        {
            // The template's key comes from the insert, so the lookup pick and the window ID
            // follow it.
            int template = Convert.ToInt32(db.Sql("INSERT INTO WorkflowTemplates (NAME) VALUES ('T5 open'); SELECT SCOPE_IDENTITY()"));
            TemplateItem(template, "First");
            using (frmMain main = new frmMain())
            {
                main.Show();
                Pick("F0001");
                UiDriver.Call(main, "openFileWorkflowToolStripMenuItem_Click", null, EventArgs.Empty);
                WorkflowForm file = Window(main, Canvas.WorkflowType.File, "F0001");
                Assert.Equal(FormWindowState.Maximized, file.WindowState);
                Pick("CONV");
                UiDriver.Call(main, "openProfileWorkflowToolStripMenuItem_Click", null, EventArgs.Empty);
                WorkflowForm profile = Window(main, Canvas.WorkflowType.Profile, "CONV");
                Assert.Equal(FormWindowState.Maximized, profile.WindowState);
                Pick(template);
                UiDriver.Call(main, "openTemplateToolStripMenuItem_Click", null, EventArgs.Empty);
                WorkflowForm templ = Window(main, Canvas.WorkflowType.Template, template.ToString());
                Assert.Equal(FormWindowState.Maximized, templ.WindowState);
                Assert.Equal(db.Count("FROM WorkflowFileItems WHERE FILE_CODE = 'F0001'"), CanvasOf(file).Items.Count);
                Assert.Equal(db.Count("FROM WorkflowProfileItems WHERE PROF_TYPE = 'CONV'"), CanvasOf(profile).Items.Count);
                Assert.Equal(new[] { "First" }, CanvasOf(templ).Items.Select(i => i.Subject));

                // Opened again: the same windows; the template is reloaded.
                TemplateItem(template, "Second");
                Pick("F0001");
                UiDriver.Call(main, "openFileWorkflowToolStripMenuItem_Click", null, EventArgs.Empty);
                // Opening F0001 again brings the existing window forward instead of adding a new
                // one.
                Assert.Same(file, main.ActiveMdiChild);
                Pick(template);
                UiDriver.Call(main, "openTemplateToolStripMenuItem_Click", null, EventArgs.Empty);
                // Still three children, so reopening the template made no second window, yet its
                // canvas now holds the added item.
                Assert.Equal(3, main.MdiChildren.Length);
                Assert.Equal(2, CanvasOf(templ).Items.Count);
            }
        }

        [Fact]
        public void Start_message_and_host_commands_by_WM_COPYDATA_open_workflows_and_act_on_file_items()
        {
            db.Sql("INSERT INTO Files (FILE_CODE, FILE_NAME, FILE_STATUS, PROF_TYPE) VALUES ('T5HOST', 'Host file', 1, 'CONV')");
            int item = FileItem("T5HOST", "Host item");
            using (HostedMain main = new HostedMain("WORKFLOW|OPEN_FILE|T5HOST"))
            {
                main.Show();
                // Gives the start message time to open its file window before it is looked up.
                UiDriver.Wait(300);
                WorkflowForm file = Window(main, Canvas.WorkflowType.File, "T5HOST");

                main.CopyData("WORKFLOW|OPEN_PROFILE|CONV");
                // Uses template 1, which the fixture's data has to provide.
                main.CopyData("WORKFLOW|OPEN_TEMPLATE|1");
                // A repeated OPEN_FILE for an open file adds no window, so the count stays at
                // three.
                main.CopyData("WORKFLOW|OPEN_FILE|T5HOST");
                Assert.Equal(3, main.MdiChildren.Length);
                Assert.Equal(db.Count("FROM WorkflowTemplateItems WHERE TEMP_CODE = 1"), CanvasOf(Window(main, Canvas.WorkflowType.Template, "1")).Items.Count);

                // ADD_FILE_TASK asks for the new item's type; cancelled, nothing is added.
                string[] types = null;
                UiDriver.Answer(f =>
                {
                    // The types are sorted so the check does not depend on the grid's row order.
                    types = ((LookupForm)f).Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).OrderBy(t => t).ToArray();
                    f.DialogResult = DialogResult.Cancel;
                });
                main.CopyData("WORKFLOW|ADD_FILE_TASK|T5HOST");
                Assert.Equal(new[] { "Automatic", "Basic", "Comparison", "Document", "Input", "Question" }, types);
                // With the type lookup cancelled, the file still holds only its seeded item.
                Assert.Single(CanvasOf(file).Items);

                // OPEN_FILE_TASK selects the item and opens its properties (the dialog is the item-properties tests' part).
                // Every dialog it opens is cancelled, so none can wait.
                Form properties = null;
                // Ticking every 100 ms, the timer cancels every modal form it finds and records
                // the first one it sees.
                Timer cancel = new Timer { Interval = 100 };
                cancel.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        properties = properties ?? f;
                        f.DialogResult = DialogResult.Cancel;
                    }
                };
                cancel.Start();
                // The item's key follows the file code as a fourth field.
                main.CopyData("WORKFLOW|OPEN_FILE_TASK|T5HOST|" + item);
                // Stopped once CopyData returns, so later dialogs are left alone.
                cancel.Dispose();
                Assert.IsType<ItemPropertiesForm>(properties);
                Assert.Equal(item, CanvasOf(file).SelectedItems.Single().IDSeq);
            }
        }

        [Fact]
        public void Window_menu_lists_the_open_windows_and_arranges_minimises_and_closes_them()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                main.ProcessStrings(new[] { "WORKFLOW", "OPEN_FILE", "F0001" });
                main.ProcessStrings(new[] { "WORKFLOW", "OPEN_PROFILE", "CONV" });
                ToolStripMenuItem menu = UiDriver.Get<ToolStripMenuItem>(main, "windowToolStripMenuItem");
                // The window list is built when the menu opens, so the handler is called before
                // reading DropDownItems.
                UiDriver.Call(main, "windowToolStripMenuItem_DropDownOpening", menu, EventArgs.Empty);
                // Only entries tagged with a WorkflowForm are window entries; the menu's command
                // items are left out.
                ToolStripItem[] listed = menu.DropDownItems.Cast<ToolStripItem>().Where(i => i.Tag is WorkflowForm).ToArray();
                Assert.Equal(main.MdiChildren.Select(f => f.Text).OrderBy(t => t), listed.Select(i => i.Text).OrderBy(t => t));
                Assert.Contains("File Workflow - F0001", listed.Select(i => i.Text));

                // Cascade steps each window right and down; Tile Horizontal puts them one above the other,
                // Tile Vertical side by side.
                Form one = main.MdiChildren[0], two = main.MdiChildren[1];
                // Each arrangement is checked by comparing the two windows' positions, not exact
                // coordinates.
                UiDriver.Call(main, "tsWindowCascade_Click", null, EventArgs.Empty);
                Assert.True(one.Left != two.Left && one.Top != two.Top);
                UiDriver.Call(main, "tsTileHor_Click", null, EventArgs.Empty);
                Assert.True(one.Left == two.Left && one.Top != two.Top);
                UiDriver.Call(main, "tsTileVer_Click", null, EventArgs.Empty);
                Assert.True(one.Left != two.Left && one.Top == two.Top);

                UiDriver.Call(main, "tsMinimize_Click", null, EventArgs.Empty);
                Assert.All(main.MdiChildren, f => Assert.Equal(FormWindowState.Minimized, f.WindowState));
                UiDriver.Call(main, "tsCloseAll_Click", null, EventArgs.Empty);
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void Returning_to_the_main_window_refreshes_open_file_workflows_from_the_database()
        {
            FileItem("T5REFRESH", "First");
            using (frmMain main = new frmMain())
            {
                main.Show();
                main.ProcessStrings(new[] { "WORKFLOW", "OPEN_FILE", "T5REFRESH" });
                Canvas canvas = CanvasOf(Window(main, Canvas.WorkflowType.File, "T5REFRESH"));
                Assert.Single(canvas.Items);

                FileItem("T5REFRESH", "Added in the host");
                // OnActivated is protected, so it is called through UiDriver; it stands for the
                // user returning from the host.
                UiDriver.Call(main, "OnActivated", EventArgs.Empty);
                // Subjects are sorted because the canvas order is not part of the check.
                Assert.Equal(new[] { "Added in the host", "First" }, canvas.Items.Select(i => i.Subject).OrderBy(s => s));
            }
        }

        [Fact]
        public void About_shows_the_name_and_version_and_Exit_closes_the_main_window()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                string text = null;
                // The dialog's text is read as its controls' Text values in collection order,
                // joined by spaces.
                UiDriver.Answer(f => { text = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)); f.DialogResult = DialogResult.OK; });
                UiDriver.Call(main, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Workflow Manager Version 1.2.4.0 OK", text);

                // Closing tells the host WORKFLOW|WFCLOSED (FormClosing); under Mono SendMessage only prints it.
                bool closing = false;
                // The handler is attached just before Exit so it only records the close that Exit
                // starts.
                main.FormClosing += (s, e) => closing = true;
                UiDriver.Call(main, "exitToolStripMenuItem_Click", null, EventArgs.Empty);
                // A short wait lets the close finish before the form's state is checked.
                UiDriver.Wait(100);
                Assert.True(closing);
                Assert.False(main.Visible);
            }
        }
    }
}

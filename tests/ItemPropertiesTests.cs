/*
 * Drives the workflow item properties dialog and the canvas menus against a SQL Server test
 * database, then checks what the dialog showed and what reached the database tables. Each test
 * seeds rows with raw SQL or builds items in memory, opens a canvas, and queues handlers with
 * Answer that fill in or read the dialogs the next call opens. The handlers run while that call is
 * still on the stack, so values they capture can be asserted as soon as it returns. Reloading a
 * canvas or an item from its id separates what was stored from what is only held in memory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorkflowManager;
using WorkflowManager.Controls;
using WorkflowManager.Definitions;
using WorkflowManager.Forms;
using WorkflowManager.Items;
using Xunit;
using static Tests.UiDriver;

namespace Tests
{
    /// <summary>
    /// Tests in the xUnit "sql" collection share one SqlServerFixture and never run in parallel
    /// with each other, so the rows each test seeds are not raced by another test.
    /// </summary>
    [Collection("sql")]
    public class ItemPropertiesTests
    {
        readonly SqlServerFixture db;

        /// <summary>
        /// xUnit builds a new instance for every test, so Wm.Connect runs again before each one.
        /// </summary>
        public ItemPropertiesTests(SqlServerFixture db)
        {
            this.db = db;
            Wm.Connect(db);
        }

        /// <summary>
        /// Searches nested containers too, so controls inside tab pages are found. Single throws on
        /// zero or several matches, so a mistyped or duplicated control name fails the test instead
        /// of acting on the wrong control.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The mouse is moved to (x, y) before the private click handler is invoked through
        /// reflection, so the menu entry acts on whatever item lies under that point. The tests
        /// target different items by changing only the coordinates.
        /// </summary>
        static void ItemMenu(Canvas canvas, int x, int y, string entry)
        {
            Mouse(canvas, "MouseMove", MouseButtons.None, x, y);
            UiDriver.Call(canvas, "cmItem_ItemClicked", UiDriver.Get<ContextMenuStrip>(canvas, "cmItem"), new ToolStripItemClickedEventArgs(UiDriver.Get<ToolStripItem>(canvas, entry)));
        }

        /// <summary>
        /// Switches the dialog's "tabs" control to the named page, as a click on that tab would.
        /// </summary>
        static void Tab(Form form, string page)
        {
            Find<TabControl>(form, "tabs").SelectedTab = Find<TabPage>(form, page);
        }

        /// <summary>
        /// Clicks the dialog's OK button through PerformClick, the same path a user's click takes.
        /// </summary>
        static void Ok(Form form)
        {
            Find<Button>(form, "btnOK").PerformClick();
        }

        /// <summary>A file with one item (ITEM_TYPE 2, owner role CLERK, billing ATT, start date from a field) on an open task.</summary>
        int FileWithTask(string file)
        {
            // Seeds a file, a CLERK role row, an open task and one item whose FP_IDSEQ is that
            // task's id, and returns the item's IDSEQ. SCOPE_IDENTITY returns a decimal, so the
            // task id goes back into the item insert as-is and the item id is converted to int.
            // The first test reads the stored codes back as START_TYPE 5 = Field,
            // START_OFFSET_TYPE 1 = Weeks, TEMPLATE_ID 2 = "Contract cover letter", and OWNER_TYPE
            // 3 with ROLE CLERK = the CLERK role.
            db.Sql("INSERT INTO Files (FILE_CODE, FILE_NAME, FILE_STATUS, PROF_TYPE, FILE_OWNER, FILE_MANAGER) VALUES (@p0, 'Item tests', 1, 'CONV', 'ADMIN', 'JSMITH')", file);
            // Gives the CLERK role a user on this file. Items owned by that role resolve to this
            // user when their task is created, which the Add to file test checks.
            db.Sql("INSERT INTO FileRoles (FILE_CODE, ROLE, USER_CODE) VALUES (@p0, 'CLERK', 'JSMITH')", file);
            object task = db.Sql("INSERT INTO Tasks (FILE_CODE, User_Code, Subject, StartDate, Done, PercentComplete, Priority, STATUS, Doc_ID, SHOW_IN_OUTLOOK, PRIVATE) VALUES (@p0, 'JSMITH', 'Send contract', '2024-01-10T09:00:00', 0, 0, 'High', 'Not Started', 0, 0, 0); SELECT SCOPE_IDENTITY()", file);
            return Convert.ToInt32(db.Sql("INSERT INTO WorkflowFileItems (FILE_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS, ENTRY_ITEM, SILENT_ITEM, START_TYPE, START_OFFSET, START_OFFSET_TYPE, START_TABLE, START_FIELD, DUE_TYPE, REMINDER_TYPE, PERCENT_COMPLETE, SHOW_IN_OUTLOOK, PRIORITY, OWNER_TYPE, ROLE, TIME_CODE, TEMPLATE_ID, PRIVATE, BILLING_TYPE, FEE_EARNER_TYPE, TIMESHEET_UNITS, DOC_REVIEWER_TYPE, FP_IDSEQ) " +
                "VALUES (@p0, 'Send contract', 2, 200, 100, 0, 0, 0, 5, 2, 1, 'Files', 'OPEN_DATE', 0, 0, 0, 0, 'High', 3, 'CLERK', 'ATT', 2, 0, 1, 1, 2, 0, @p1); SELECT SCOPE_IDENTITY()", file, task));
        }

        /// <summary>
        /// First checks that the dialog shows the stored item and task values, then that OK writes
        /// the edits to the item row and to its linked task, and finally that Cancel after edits
        /// leaves both the memory and the database unchanged.
        /// </summary>
        [Fact]
        public void Open_file_task_shows_the_stored_values_OK_stores_the_edits_with_the_task_and_Cancel_stores_nothing()
        {
            int id = FileWithTask("IPOPEN");
            Canvas canvas = Open(Canvas.WorkflowType.File, "IPOPEN");

            // Assigned inside the handler while the dialog is open and read only after
            // OpenItemProperties returns.
            string shown = null;
            Answer(f =>
            {
                DateSelect start = Find<DateSelect>(f, "dsStart");
                // The values are read before any edits, so they reflect only what was loaded from
                // the seeded rows.
                shown = string.Join("|", Find<TextBox>(f, "txtSubject").Text, Find<ComboBox>(f, "cboPriority").Text,
                    Find<OwnerSelect>(f, "ownerSelect").Owner, Find<BillingOptionsControl>(f, "billingOptionsControl").BillingOptions,
                    start.ItemDate.Type, start.ItemDate.Table, start.ItemDate.Field, start.ItemDate.Offset, start.ItemDate.OffsetType,
                    Find<ComboBox>(f, "cboTemplate").Text, Find<ComboBox>(f, "cboTaskStatus").Text, Find<DateTimePicker>(f, "dtpTaskStart").Value.ToString("yyyy-MM-dd HH:mm"));
                Find<TextBox>(f, "txtSubject").Text = "Send signed contract";
                Find<ComboBox>(f, "cboPriority").SelectedItem = "Low";
                Find<ComboBox>(f, "cboTaskStatus").SelectedItem = "In Progress";
                Find<NumericUpDown>(f, "numPercent").Value = 40;
                Find<DateSelect>(f, "dsDue").ItemDate = new ItemDate(DateType.Parent_Due, 3);
                Ok(f);
            });
            canvas.OpenItemProperties(id);

            Assert.Equal("Send contract|High|\"CLERK\" Role|ATT|Field|Files|OPEN_DATE|2|Weeks|Contract cover letter|Not Started|2024-01-10 09:00", shown);
            // A fresh canvas loads the item from the database, so the assertions see stored values
            // and not the first canvas's objects. The start date stays Field on OPEN_DATE, which
            // shows that untouched parts survive the save. The subject also reaches the Tasks row.
            Item reloaded = Open(Canvas.WorkflowType.File, "IPOPEN").GetItemByID(id);
            Assert.Equal("Send signed contract|Low|Field|OPEN_DATE|Parent_Due|3|In Progress|40|Send signed contract",
                string.Join("|", reloaded.Subject, reloaded.Priority, reloaded.StartDate.Type, reloaded.StartDate.Field, reloaded.DueDate.Type, reloaded.DueDate.Offset,
                    reloaded.DradevoData.Value.TaskStatus, reloaded.DradevoData.Value.PercentComplete, db.Sql("SELECT Subject FROM Tasks WHERE TaskID = @p0", reloaded.DradevoData.Value.TaskID)));

            // The handler edits the subject and due date and then cancels. Neither edit may reach
            // the in-memory item or the stored row.
            Answer(f =>
            {
                Find<TextBox>(f, "txtSubject").Text = "Not stored";
                Find<DateSelect>(f, "dsDue").ItemDate = new ItemDate(DateType.Added, 9);
                f.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(DialogResult.Cancel, canvas.GetItemByID(id).ShowProperties());
            Assert.Equal("Send signed contract", canvas.GetItemByID(id).Subject);
            Assert.Equal(DateType.Parent_Due, canvas.GetItemByID(id).DueDate.Type);
            Assert.Equal("Send signed contract", db.Sql("SELECT SUBJECT FROM WorkflowFileItems WHERE IDSEQ = @p0", id));
        }

        /// <summary>
        /// Runs once for each of four item types. Each round fills a new item's own section and
        /// presses OK, then compares that section as reloaded from its new id. It then makes a
        /// change, cancels, and checks that both the same object and a fresh reload still hold the
        /// saved section.
        /// </summary>
        [Fact]
        public void Each_item_type_saves_its_own_part_on_OK_a_new_item_gets_its_id_and_Cancel_keeps_the_stored_part()
        {
            Canvas canvas = Open(Canvas.WorkflowType.Profile, "IPTYPES");
            // Each entry holds the item type, the edits that fill its section, an edit that would
            // alter that section, and a function that renders the section as one string to compare
            // with expected.
            var types = new (ItemType type, Action<Form> fill, Action<Form> change, Func<Item, string> part)[]
            {
                (ItemType.Input,
                    f =>
                    {
                        Tab(f, "tabInputs");
                        Find<Button>(f, "btnAddInput").PerformClick();
                        Find<FieldSelect>(f, "fsInputField").Table = "Files";
                        Find<FieldSelect>(f, "fsInputField").Field = "LIMIT_DATE";
                        Find<TextBox>(f, "txtInputLabel").Text = "Limit";
                        Find<CheckBox>(f, "chkInputRequired").Checked = true;
                        Find<DateSelect>(f, "dsInputDefault").ItemDate = new ItemDate(DateType.Added, 3, OffsetType.Weeks);
                    },
                    f => { Tab(f, "tabInputs"); Find<Button>(f, "btnRemoveInput").PerformClick(); },
                    i => string.Join(",", i.Inputs.Select(n => n.TableName + "." + n.FieldName + ":" + n.FieldType + ":" + n.Label + ":" + n.Required + ":" + n.DefaultDate.Type + n.DefaultDate.Offset + n.DefaultDate.OffsetType))),
                (ItemType.Document,
                    f =>
                    {
                        // SelectedValue 1 is a template id. The rendered section shows both the id
                        // and the name looked up for it, "1:Letter to client", and choosing a role
                        // reviewer renders as SpecificRole with that role.
                        Find<ComboBox>(f, "cboTemplate").SelectedValue = 1;
                        Find<ComboBox>(f, "cboReviewer").SelectedItem = "SOLICITOR";
                    },
                    f => Find<ComboBox>(f, "cboReviewer").SelectedItem = "File Manager",
                    i => i.TemplateID + ":" + i.TemplateName + ":" + i.DocReviewer.Type + ":" + i.DocReviewer.Role),
                (ItemType.Question,
                    f =>
                    {
                        // The False caption is left alone and reads back as "False" in the
                        // expected string.
                        Find<TextBox>(f, "txtCaption").Text = "Finance";
                        Find<TextBox>(f, "txtMessage").Text = "Is finance approved?";
                        Find<TextBox>(f, "txtTrue").Text = "Approved";
                    },
                    f => Find<TextBox>(f, "txtTrue").Text = "Yes",
                    i => i.Question.Caption + ":" + i.Question.Message + ":" + i.Question.True + ":" + i.Question.False),
                (ItemType.Comparison,
                    f =>
                    {
                        Tab(f, "tabComparisons");
                        Find<Button>(f, "btnAddComparison").PerformClick();
                        Find<ReadOnlyFieldSelect>(f, "fsLeft1").Table = "Files";
                        Find<ReadOnlyFieldSelect>(f, "fsLeft1").Field = "LIMIT_DATE";
                        Find<CheckBox>(f, "chkLeftNeg1").Checked = true;
                        // The ">=" entry is stored as GreaterThanEqual, and the checked negate box
                        // renders as the leading "-".
                        Find<ComboBox>(f, "cboOperator").SelectedItem = ">=";
                        Find<TextBox>(f, "txtRightConst").Text = "5";
                    },
                    f => { Tab(f, "tabComparisons"); Find<Button>(f, "btnRemoveComparison").PerformClick(); },
                    i => string.Join(",", i.Comparisons.Select(c => (c.LeftField1Neg ? "-" : "") + c.LeftTable1 + "." + c.LeftField1 + ":" + c.FieldType + " " + c.Operation + " " + c.RightConstant))),
            };
            var expected = new[]
            {
                "Files.LIMIT_DATE:datetime:Limit:True:Added3Weeks",
                "1:Letter to client:SpecificRole:SOLICITOR",
                "Finance:Is finance approved?:Approved:False",
                "-Files.LIMIT_DATE:datetime GreaterThanEqual 5",
            };

            // The handlers capture the loop variable n, which C# shares across all iterations of a
            // for loop. This is correct only because ShowProperties runs the handler before n is
            // incremented.
            for (int n = 0; n < types.Length; n++)
            {
                Item item = new Item(types[n].type, canvas) { Subject = "New " + types[n].type };
                canvas.Items.Add(item);
                Answer(f => { types[n].fill(f); Ok(f); });
                Assert.Equal(DialogResult.OK, item.ShowProperties());
                // A positive IDSeq after OK shows that the dialog itself inserted the new item.
                Assert.True(item.IDSeq > 0);
                Assert.Equal(expected[n], types[n].part(new Item(item.IDSeq, canvas)));

                // The change would alter the section, but Cancel must leave both the live item and
                // a fresh reload equal to what OK saved.
                Answer(f => { types[n].change(f); f.DialogResult = DialogResult.Cancel; });
                Assert.Equal(DialogResult.Cancel, item.ShowProperties());
                Assert.Equal(expected[n], types[n].part(item));
                Assert.Equal(expected[n], types[n].part(new Item(item.IDSeq, canvas)));
            }
        }
    
        /// <summary>
        /// Dragging a Question from the palette onto a file canvas raises a Yes/No question and
        /// then the properties dialog. Answering Yes must save the item and create a linked task.
        /// </summary>
        [Fact]
        public void A_palette_item_dropped_on_a_file_with_Yes_is_saved_by_the_dialog_and_gets_its_task()
        {
            FileWithTask("IPDROP");
            Canvas canvas = Open(Canvas.WorkflowType.File, "IPDROP");
            string question = null;
            // The first handler answers the question box and keeps its text, and the second fills
            // the properties dialog that opens after it.
            Answer(box => { question = Texts(box); box.DialogResult = DialogResult.Yes; },
                f => { Find<TextBox>(f, "txtSubject").Text = "Ask for deposit"; Ok(f); });
            // The Question palette item sits at (45, 300); dropped at (450, 300).
            Mouse(canvas, "MouseMove", MouseButtons.None, 45, 300);
            // Press, then two moves, then release carry the palette item across to the drop point
            // on the canvas.
            Mouse(canvas, "MouseDown", MouseButtons.Left, 45, 300);
            Mouse(canvas, "MouseMove", MouseButtons.None, 300, 300);
            Mouse(canvas, "MouseMove", MouseButtons.None, 450, 300);
            Mouse(canvas, "MouseUp", MouseButtons.Left, 450, 300);

            Assert.Contains("Add this new item to Dradevo immediately?", question);
            Item item = canvas.Items.Single(i => i.Subject == "Ask for deposit");
            Assert.Equal(ItemType.Question, item.Type);
            Assert.Equal(Canvas.FilterType.Current, item.FilterState);
            // ITEM_TYPE 3 is the stored code for the Question type asserted above. The join
            // succeeds only if the item row points at a task with the subject typed in the dialog.
            Assert.Equal("Ask for deposit", db.Sql("SELECT t.Subject FROM WorkflowFileItems i INNER JOIN Tasks t ON t.TaskID = i.FP_IDSEQ WHERE i.IDSEQ = @p0 AND i.ITEM_TYPE = 3", item.IDSeq));
        }

        /// <summary>
        /// AddNewItem asks for a type through a lookup, then asks the Yes/No question, then shows
        /// the properties dialog. Answering No leaves the item without linked task data.
        /// </summary>
        [Fact]
        public void Add_file_item_asks_the_type_then_saves_the_filled_dialog_below_the_other_items()
        {
            FileWithTask("IPADD");
            WorkflowForm form = new WorkflowForm(Canvas.WorkflowType.File, "IPADD");
            Canvas canvas = CanvasOf(form);
            Answer(lookup =>
                {
                    DataGridView grid = ((LookupForm)lookup).Grid;
                    // Clearing the selection first ensures the Input row is the only chosen row.
                    grid.ClearSelection();
                    grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "Input").Selected = true;
                    lookup.DialogResult = DialogResult.OK;
                },
                box => box.DialogResult = DialogResult.No,
                f => { Find<TextBox>(f, "txtSubject").Text = "Buyer details"; Ok(f); });
            form.AddNewItem();

            Item item = canvas.Items.Single(i => i.Subject == "Buyer details");
            Assert.Equal(ItemType.Input, item.Type);
            Assert.Null(item.DradevoData);
            // The seeded item sits at y 100, and the new item is placed 60 below it plus half the
            // item height.
            Assert.Equal(100 + 60 + Canvas.ITEM_SIZE.Height / 2, Convert.ToInt32(db.Sql("SELECT LOCATION_Y FROM WorkflowFileItems WHERE IDSEQ = @p0 AND SUBJECT = 'Buyer details'", item.IDSeq)));
        }

        /// <summary>
        /// Executing an item depends on its state. An item on the file runs with no message, an
        /// item whose task is done gives "already been completed", and an item not on the file
        /// gives "not currently on the file" and gets no task.
        /// </summary>
        [Fact]
        public void Add_to_file_creates_the_task_and_Execute_runs_a_current_item_and_says_why_not_otherwise()
        {
            int done = FileWithTask("IPEXEC");
            // Marks the seeded item's task as done, so that item at (200, 100) becomes the
            // completed case.
            db.Sql("UPDATE Tasks SET Done = 1 WHERE TaskID = (SELECT FP_IDSEQ FROM WorkflowFileItems WHERE IDSEQ = @p0)", done);
            // Type 0 item at (400, 100) owned by the CLERK role, with no task yet.
            int id = Convert.ToInt32(db.Sql("INSERT INTO WorkflowFileItems (FILE_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS, OWNER_TYPE, ROLE, PRIORITY) VALUES ('IPEXEC', 'Exchange', 0, 400, 100, 0, 3, 'CLERK', 'Normal'); SELECT SCOPE_IDENTITY()"));
            // An item at (600, 100) that is never added to the file.
            int later = Convert.ToInt32(db.Sql("INSERT INTO WorkflowFileItems (FILE_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS) VALUES ('IPEXEC', 'Settle', 0, 600, 100, 0); SELECT SCOPE_IDENTITY()"));
            Canvas canvas = Open(Canvas.WorkflowType.File, "IPEXEC");
            string said = "";
            // The "/" prefix on the second handler separates the two message texts, which are
            // split apart below.
            Answer(box => { said += Texts(box); box.DialogResult = DialogResult.OK; },
                box => { said += "/" + Texts(box); box.DialogResult = DialogResult.OK; });
            ItemMenu(canvas, 400, 100, "mnuAddToFile");
            Assert.Equal(Canvas.FilterType.Current, canvas.GetItemByID(id).FilterState);
            Assert.Equal("JSMITH:Exchange", db.Sql("SELECT t.User_Code + ':' + t.Subject FROM WorkflowFileItems i INNER JOIN Tasks t ON t.TaskID = i.FP_IDSEQ WHERE i.IDSEQ = @p0", id));

            // Executing the current item shows no message box. Because no handler is used up here,
            // the two queued handlers still answer the next two calls in order.
            ItemMenu(canvas, 400, 100, "mnuExecute");
            Assert.Equal("", said);
            ItemMenu(canvas, 200, 100, "mnuExecute");
            ItemMenu(canvas, 600, 100, "mnuExecute");
            Assert.Contains("already been completed", said.Split('/')[0]);
            Assert.Contains("not currently on the file", said.Split('/')[1]);
            // A refused execute leaves the item with no task.
            Assert.Null(db.Sql("SELECT FP_IDSEQ FROM WorkflowFileItems WHERE IDSEQ = @p0", later));
        }
    
        /// <summary>
        /// Runs several control checks inside one cancelled dialog and joins the results into one
        /// string, so a single assertion compares them all.
        /// </summary>
        [Fact]
        public void The_dialogs_controls_keep_what_they_are_given_and_change_only_by_the_users_choice()
        {
            Canvas canvas = Open(Canvas.WorkflowType.Profile, "CONV");
            Item item = new Item(ItemType.Input, canvas) { Subject = "Buyer" };
            canvas.Items.Add(item);
            // A new Input item has no inputs yet, so its preview lists none.
            Assert.DoesNotContain(item.GetPropertyPreviewBody(), line => line.Item1 == "Input");

            string seen = null;
            Answer(f =>
            {
                // Entry no longer allowed: "When" with Any, not a hidden Entry.
                AddWhenControl when = Find<AddWhenControl>(f, "addWhenControl");
                // Entry is chosen while allowed. Turning the option off must move the choice to
                // Any rather than keep an Entry that can no longer be shown.
                when.AllowEntryType = true;
                when.WaitType = WaitType.Entry;
                when.AllowEntryType = false;

                // A date given from outside is kept as it is, and a new list keeps its type.
                Tab(f, "tabDates");
                DateSelect due = Find<DateSelect>(f, "dsDue");
                // Counts ValueChanged events. The expected 0 means neither assignment nor the list
                // type change raises it.
                int changes = 0;
                due.ValueChanged += (sender, e) => changes++;
                ItemDate field = new ItemDate(DateType.Field, 2, OffsetType.Weeks, "Files", "LIMIT_DATE");
                due.ItemDate = field;
                // True only if the control hands back the very object it was given, with its Table
                // unchanged.
                bool same = ReferenceEquals(field, due.ItemDate) && field.Table == "Files";
                due.ItemDate = new ItemDate(DateType.Parent_Due, 3);
                // Changing the list type must keep the Parent_Due date set just before.
                due.ListType = DateSelect.ListTypes.ItemDates;

                // Opening the role list chooses no role.
                OwnerSelect owner = Find<OwnerSelect>(f, "ownerSelect");
                owner.Owner = new TaskOwner(TaskOwner.OwnerType.FileOwner);
                // Opening the role drop-down through OnDropDown must leave the owner as File
                // Owner.
                UiDriver.Call(UiDriver.Get<ComboBox>(owner, "cboUserRole"), "OnDropDown", EventArgs.Empty);

                // The input field list holds input fields only, and the first one gives its label.
                Tab(f, "tabInputs");
                Find<Button>(f, "btnAddInput").PerformClick();
                FieldSelect input = Find<FieldSelect>(f, "fsInputField");
                // Choosing the FileCalc table fills the label from its first input field. The
                // expected string shows that label as "Deposit".
                input.Table = "FileCalc";
                string label = Find<TextBox>(f, "txtInputLabel").Text;
                input.Table = "Files";
                // Every entry in the field list for Files must be a ColumnDefinition marked as an
                // input.
                bool inputsOnly = UiDriver.Get<ComboBox>(input, "cboField").Items.Cast<ColumnDefinition>().All(c => c.Input);

                seen = string.Join("|", when.WaitType, same, changes, due.ItemDate.Type, owner.Owner, label, inputsOnly);
                // Cancel stores nothing, so this item never reaches the database.
                f.DialogResult = DialogResult.Cancel;
            });
            item.ShowProperties();
            Assert.Equal("Any|True|0|Parent_Due|File Owner|Deposit|True", seen);
        }

        /// <summary>
        /// Each read of a billing code and each failed save must return its connection to the pool,
        /// or the pool runs dry before the loop ends.
        /// </summary>
        [Fact]
        public void Billing_code_reads_and_failed_saves_give_their_connections_back()
        {
            int id = FileWithTask("IPPOOL");
            Item item = Open(Canvas.WorkflowType.File, "IPPOOL").GetItemByID(id);
            // A location beyond the SMALLINT columns makes the save fail. Each read and each failed save must give its
            // connection back, or the pool of 100 runs dry.
            item.Location = new System.Drawing.Point(40000, 100);
            // n runs from 0 to 100, which is 101 rounds against a pool of 100 connections. Even
            // one connection kept per round would exhaust the pool before the last round.
            for (int n = 0; n <= 100; n++)
            {
                Assert.Equal(TimeScaleType.Time, new TimeItem("ATT").TimeScaleType);
                // Both X columns are SMALLINT, so 40000 is beyond their 32767 limit and every save
                // throws.
                Assert.ThrowsAny<Exception>(() => item.SaveItemLocation());
            }
        }

        /// <summary>
        /// Typing "L" and pressing the lookup's button opens a picker that lists only matching
        /// codes. Choosing one sets the code and turns billing from none to TimeSheet.
        /// </summary>
        [Fact]
        public void The_billing_code_picker_lists_the_codes_starting_with_the_typed_text_and_sets_the_chosen_one()
        {
            BillingOptionsControl billing = new BillingOptionsControl { BillingOptions = BillingOptions.NO_BILLING };
            TimeItemLookup code = UiDriver.Get<TimeItemLookup>(billing, "timeItemLookup");
            code.Text = "L";
            string[] listed = null;
            Answer(picker =>
            {
                DataGridView grid = (DataGridView)picker.Controls.Find("Grid", true).Single();
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ITEMID"].Value.ToString()).ToArray();
                // Selects the first listed row, which the assertion below shows is the only one,
                // LETTER.
                grid.Rows[0].Selected = true;
                Ok(picker);
            });
            code.ClickButton();

            Assert.Equal(new[] { "LETTER" }, listed);
            Assert.Equal("LETTER", billing.BillingOptions.TimeItem.BillingCode);
            Assert.Equal(BillingType.TimeSheet, billing.BillingOptions.BillingType);
        }
    }
}

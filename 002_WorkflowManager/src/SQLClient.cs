/*
 * Loads workflow items, links, inputs and comparisons from SQL Server tables into a Canvas and its
 * objects, and reads or writes per-user display preferences held in static Canvas fields.
 * Connection settings live in static fields that must be filled before any call, because each read
 * of Connection builds a new SqlConnection from them, or shows a message and returns null when
 * they are incomplete. Loading runs in two passes: ID lists are read and turned into Item or Link
 * objects, and items are placed on the canvas before links, since link ends are found by looking
 * items up on the canvas. A row that can't be found is marked by setting the object's IDSeq to 0,
 * which RefreshFileItems later uses to drop items. Preferences are copied from a default set when
 * loaded, so saving only has to update existing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using WorkflowManager.Items;
using System.Windows.Forms;

namespace WorkflowManager
{
    /// <summary>
    /// All state is static, so the settings below are shared by every caller in the process, and
    /// changing Server or Database affects every later call.
    /// </summary>
    public static class SQLClient
    {
        /// <summary>
        /// Server, Database and Login must all be non-blank for ConnString to produce anything;
        /// Password may stay empty.
        /// </summary>
        public static string Server = "";
        public static string Database = "";
        public static string Login = "";
        /// <summary>
        /// UserCode is not part of the connection string; it keys the WorkflowPreferences rows and
        /// is sent to the AddWorkflowItem procedure.
        /// </summary>
        public static string UserCode = "";
        public static string Password = "";

        /// <summary>
        /// Example: Server "srv", Database "wf", Login "u" and an empty Password give "Data
        /// Source=srv;Initial Catalog=wf;User Id=u" with no Password segment. If any of the first
        /// three is empty or only spaces the result is "", which Connection treats as not
        /// configured. The values are inserted as given, without trimming.
        /// </summary>
        public static string ConnString
        { get {
            if (Server.Trim() != "" && Database.Trim() != "" && Login.Trim() != "")
                return "Data Source=" + Server + ";Initial Catalog=" + Database + ";User Id=" + Login + (Password != "" ? ";Password=" + Password : "");
            else
                return "";
            }
        }

        /// <summary>
        /// Each get returns a fresh SqlConnection, so a command built with Connection holds its own
        /// connection, and code must keep using command.Connection rather than reading this
        /// property again, which would give a different, closed connection. With incomplete
        /// settings it shows a message box and returns null, which is why most loaders check
        /// command.Connection for null before opening it.
        /// </summary>
        public static SqlConnection Connection
        { 
            get 
            { 
                if (ConnString != "")
                    return new SqlConnection(ConnString);
                else
                {
                    MessageBox.Show("Database connection not set. ");
                    return null;
                }
            } 
        }

        /// <summary>
        /// Runs a query on the caller's connection and returns the rows as a DataTable. The
        /// connection must be closed on entry, because Open is called here and SqlConnection.Open
        /// throws on an already open connection; it is closed again after Fill.
        /// </summary>
        public static DataTable SQLSelect(string Select, SqlConnection Connection, string PrimaryKey="")
        {
            DataTable Dt = new DataTable();

            SqlDataAdapter select = new SqlDataAdapter(Select, Connection);

            Connection.Open();
            select.Fill(Dt);
            Connection.Close();

            // When a key column name is given, the table's PrimaryKey is set to that single
            // column, which lets Rows.Find look rows up by it.
            if (PrimaryKey != "")
                Dt.PrimaryKey = new DataColumn[] { Dt.Columns[PrimaryKey] };

            return Dt;
        }

        /// <summary>
        /// Returns the first column of the first row, null when the query returns no rows, or
        /// DBNull.Value when that cell is SQL NULL. As with SQLSelect, the passed connection must
        /// be closed on entry.
        /// </summary>
        public static object SQLScalar(string Select, SqlConnection Connection)
        {
            SqlCommand Command = new SqlCommand(Select, Connection);

            Connection.Open();
            object obj = Command.ExecuteScalar();
            Connection.Close();

            return obj;
        }

        /// <summary>
        /// Fills the canvas with the items and links of one file. With bNewOnly false the canvas
        /// item list is replaced; with bNewOnly true only IDs not already on the canvas are
        /// appended, which is how RefreshFileItems picks up rows added since the last load. Links
        /// are reloaded and replace canvas.Links in both modes.
        /// </summary>
        public static void LoadFileItems(string FileCode, Canvas canvas, bool bNewOnly=false)
        {
            ItemCollection items = new ItemCollection();

            // Connection is read once here. If the settings are incomplete the command gets a null
            // connection, the item pass is skipped, and unless bNewOnly is set the canvas ends
            // with no items.
            SqlCommand command = new SqlCommand(@"SELECT IDSEQ FROM WorkflowFileItems WHERE FILE_CODE = @FileCode", Connection);
            try
            {
                // FILE_CODE is sent as a varchar(12) parameter, so a longer code is cut to 12
                // characters before it is compared.
                command.Parameters.Add("FileCode", SqlDbType.VarChar, 12).Value = FileCode;

                if(command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // bItemExists starts true and is cleared when any canvas item already has
                        // this IDSeq, so only unseen IDs become new items. Example: the canvas
                        // holds 5 and 7 and the reader returns 5, 7 and 9; only 9 is added.
                        if (bNewOnly)
                        {
                            bool bItemExists = true;
                            foreach (Item itm in canvas.Items)
                            {
                                // The scan over canvas.Items stops at the first item with a
                                // matching IDSeq.
                                if (reader.GetInt32(0) == itm.IDSeq)
                                {
                                    bItemExists = false;
                                    break;
                                }
                            }
                            if (bItemExists)
                                items.Add(new Item(reader.GetInt32(0), canvas));
                        }
                        else
                        {
                            // The query returns only IDSEQ, so everything else about the item
                            // comes from the Item constructor given this ID and the canvas.
                            items.Add(new Item(reader.GetInt32(0), canvas));
                        }
                    }
                    command.Connection.Close();
                }

            }
            catch (SqlException except)
            {
                // SQL errors are shown to the user and swallowed; loading carries on with
                // whichever items were read before the failure.
                System.Windows.Forms.MessageBox.Show(except.Message);
            }
            finally
            {
                // Close is called again here after the normal path has already closed the
                // connection; closing a closed SqlConnection does nothing, and this also covers
                // the path where the reader threw.
                if (command.Connection != null)
                    command.Connection.Close();
            }

            command.Dispose();
            // Items must be on the canvas before the link pass, because LoadLink resolves link
            // ends through canvas.GetItemByID.
            if (bNewOnly)
                canvas.Items.AddRange(items);
            else
                canvas.Items = items;
            {

                List<Link> links = new List<Link>();
                // Links are selected by their start item belonging to this file; the end item is
                // not part of the filter.
                SqlCommand command2 = new SqlCommand(@"SELECT IDSEQ FROM WorkflowFileLinks WHERE START_IDSEQ IN (SELECT IDSEQ FROM WorkflowFileItems WHERE FILE_CODE = @FileCode)", Connection);
                try
                {
                    command2.Parameters.Add("FileCode", SqlDbType.VarChar, 12).Value = FileCode;

                    if (command2.Connection != null)
                    {
                        command2.Connection.Open();
                        SqlDataReader reader2 = command2.ExecuteReader();
                        while (reader2.Read())
                        {
                            links.Add(new Link(reader2.GetInt32(0), canvas));
                        }

                        command2.Connection.Close();
                    }

                }
                catch (SqlException except)
                {
                    MessageBox.Show(except.Message);
                }

                command2.Dispose();
                // canvas.Links is replaced even in bNewOnly mode, so a refresh rebuilds every link
                // of the file rather than appending, and an SQL error in this pass leaves the
                // canvas with only the links read before it.
                canvas.Links = links;
            }
        }

        /// <summary>
        /// Same two-pass load as LoadFileItems for a profile workflow keyed by PROF_TYPE: item IDs
        /// replace canvas.Items, then links whose start item has that profile type replace
        /// canvas.Links. There is no append mode here.
        /// </summary>
        public static void LoadProfileItems(string ProfType, Canvas canvas)
        {
            ItemCollection items = new ItemCollection();

            SqlCommand command = new SqlCommand(@"SELECT IDSEQ FROM WorkflowProfileItems WHERE PROF_TYPE = @ProfType", Connection);
            try
            {
                command.Parameters.Add("ProfType", SqlDbType.VarChar, 12).Value = ProfType;

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        items.Add(new Item(reader.GetInt32(0), canvas));
                    }

                    command.Connection.Close();
                    command.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            // Items are assigned before links are read so that link ends can be resolved against
            // them; after an SQL error the canvas receives the items read so far.
            canvas.Items = items;


            List<Link> links = new List<Link>();
            SqlCommand command2 = new SqlCommand(@"SELECT IDSEQ FROM WorkflowProfileLinks WHERE START_IDSEQ IN (SELECT IDSEQ FROM WorkflowProfileItems WHERE PROF_TYPE = @ProfType)", Connection);
            try
            {
                command2.Parameters.Add("ProfType", SqlDbType.VarChar, 12).Value = ProfType;

                if (command2.Connection != null)
                {
                    command2.Connection.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    while (reader2.Read())
                    {
                        links.Add(new Link(reader2.GetInt32(0), canvas));
                    }

                    command2.Connection.Close();
                    command2.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            canvas.Links = links;
        }

        /// <summary>
        /// Template version of the same two-pass load, keyed by the integer TEMP_CODE, so both
        /// queries use an SqlDbType.Int parameter instead of varchar(12).
        /// </summary>
        public static void LoadTemplateItems(int TempCode, Canvas canvas)
        {
            ItemCollection items = new ItemCollection();

            SqlCommand command = new SqlCommand(@"SELECT IDSEQ FROM WorkflowTemplateItems WHERE TEMP_CODE = @TempCode", Connection);
            try
            {
                command.Parameters.Add("TempCode", SqlDbType.Int).Value = TempCode;

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        items.Add(new Item(reader.GetInt32(0), canvas));
                    }

                    command.Connection.Close();
                    command.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            // As in the other loaders, the items go onto the canvas before the link query so that
            // link ends can be found.
            canvas.Items = items;


            List<Link> links = new List<Link>();
            SqlCommand command2 = new SqlCommand(@"SELECT IDSEQ FROM WorkflowTemplateLinks WHERE START_IDSEQ IN (SELECT IDSEQ FROM WorkflowTemplateItems WHERE TEMP_CODE = @TempCode)", Connection);
            try
            {
                command2.Parameters.Add("TempCode", SqlDbType.Int).Value = TempCode;

                if (command2.Connection != null)
                {
                    command2.Connection.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    while (reader2.Read())
                    {
                        links.Add(new Link(reader2.GetInt32(0), canvas));
                    }

                    command2.Connection.Close();
                    command2.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            canvas.Links = links;
        }

        /// <summary>
        /// Loads every property of one item from its row. With TempItemID above 0 the row comes
        /// from WorkflowTemplateItems by that ID whatever the canvas type, which is how an item is
        /// filled from a template; otherwise the table follows canvas.wfType and the row is found
        /// by item.IDSeq. After the row is read, inputs or comparisons are loaded to match the item
        /// type.
        /// </summary>
        public static void LoadItem(Item item, Canvas canvas, int TempItemID=0)
        {
            // Column list shared by all three item tables. TIME_SCALE is looked up from TimeItems
            // through the item's TIME_CODE, and each query variant appends TEMPLATE_NAME from
            // dcTemplates after this list.
            string baseSelect = @"[IDSEQ], [SUBJECT], [LOCATION_X], [LOCATION_Y], [WAIT_FOR_PARENTS], [START_TYPE], [DUE_TYPE], [REMINDER_TYPE], [PERCENT_COMPLETE], [PRIORITY], [OWNER_TYPE], [ROLE], [START_OFFSET], [START_OFFSET_TYPE], [START_TABLE], [START_FIELD], [DUE_OFFSET], [DUE_OFFSET_TYPE], [DUE_TABLE], [DUE_FIELD], [REMINDER_OFFSET], [REMINDER_OFFSET_TYPE], [REMINDER_TABLE], [REMINDER_FIELD], [REMINDER_TIME], [TIME_CODE], (SELECT SCALE_CODE FROM TimeItems WHERE ITEMID = TIME_CODE) [TIME_SCALE], [FILE_STATUS], [DESCRIPTION], [SHOW_IN_OUTLOOK], [ITEM_TYPE], [QUESTION_CAPTION], [QUESTION_MESSAGE], [QUESTION_TRUE], [QUESTION_FALSE], [TEMPLATE_ID], [ENTRY_ITEM], [SILENT_ITEM], [PRIVATE], [BILLING_TYPE], [FEE_EARNER_TYPE], [TIMESHEET_UNITS], [DOC_REVIEWER_TYPE], [DOC_REVIEWER_ROLE] ";
            string selectString = "";
            // The template query adds two NULL columns after TEMPLATE_NAME where the file query
            // has FP_IDSEQ and UNREACHABLE; those two are only read for file items loaded with
            // TempItemID 0.
            if(TempItemID > 0)
                selectString = @"SELECT " + baseSelect +  @", (SELECT NAME FROM dcTemplates WHERE IDSEQ = WorkflowTemplateItems.TEMPLATE_ID) [TEMPLATE_NAME], NULL, NULL FROM [WorkflowTemplateItems] WHERE IDSEQ = " + TempItemID;
            else
            {
                switch (canvas.wfType)
                {
                    case Canvas.WorkflowType.File:
                        // Only the file table has FP_IDSEQ and UNREACHABLE, which the file-only
                        // block further down reads by name.
                        selectString = @"SELECT " + baseSelect + @", (SELECT NAME FROM dcTemplates WHERE IDSEQ = WorkflowFileItems.TEMPLATE_ID) [TEMPLATE_NAME], [FP_IDSEQ], [UNREACHABLE] FROM [WorkflowFileItems] WHERE IDSEQ = " + item.IDSeq;
                        break;
                    case Canvas.WorkflowType.Profile:
                        selectString = @"SELECT " + baseSelect + @", (SELECT NAME FROM dcTemplates WHERE IDSEQ = WorkflowProfileItems.TEMPLATE_ID) [TEMPLATE_NAME] FROM [WorkflowProfileItems] WHERE IDSEQ = " + item.IDSeq;
                        break;
                    case Canvas.WorkflowType.Template:
                        selectString = @"SELECT " + baseSelect + @", (SELECT NAME FROM dcTemplates WHERE IDSEQ = WorkflowTemplateItems.TEMPLATE_ID) [TEMPLATE_NAME] FROM [WorkflowTemplateItems] WHERE IDSEQ = " + item.IDSeq;
                        break;
                }
            }

            SqlCommand itemSelect = new SqlCommand(selectString, Connection);

            if (itemSelect.Connection != null)
            {
                itemSelect.Connection.Open();
                SqlDataReader reader = itemSelect.ExecuteReader();
                // No row means the item no longer exists: IDSeq is set to 0 and the item's other
                // properties are left as they were.
                if (reader.Read())
                {
                    // The two-argument reader getters take a fallback as their second argument;
                    // the single-argument forms used further down take none.
                    item.Subject = reader.GetString("SUBJECT", "");
                    item.Location = new Point(reader.GetInt16("LOCATION_X", 0), reader.GetInt16("LOCATION_Y", 0));
                    item.PercentComplete = reader.GetInt32("PERCENT_COMPLETE", 0);
                    item.Priority = reader.GetString("PRIORITY", "Normal");

                    // A non-empty ROLE wins: the owner becomes that role and OWNER_TYPE is
                    // ignored. With no role, a NULL OWNER_TYPE falls back to FileOwner and any
                    // other value is cast to OwnerType.
                    TaskOwner owner;
                    if (reader.GetString("ROLE", "") == "")
                    {
                        if (reader.IsDBNull("OWNER_TYPE"))
                            owner = new TaskOwner(TaskOwner.OwnerType.FileOwner);
                        else
                            owner = new TaskOwner((TaskOwner.OwnerType)reader.GetInt32("OWNER_TYPE"));
                    }
                    else
                        owner = new TaskOwner(reader.GetString("ROLE"));
                    item.Owner = owner;

                    // Integer columns are cast straight to the enums, and a C# enum cast accepts
                    // any integer, including one that matches no declared member.
                    DateType startType = (DateType)reader.GetInt32("START_TYPE", 0);
                    DateType dueType = (DateType)reader.GetInt32("DUE_TYPE", 0);
                    DateType reminderType = (DateType)reader.GetInt32("REMINDER_TYPE", 0);
                    OffsetType startOffsetType = (OffsetType)reader.GetInt32("START_OFFSET_TYPE", 0);
                    OffsetType dueOffsetType = (OffsetType)reader.GetInt32("DUE_OFFSET_TYPE", 0);
                    OffsetType reminderOffsetType = (OffsetType)reader.GetInt32("REMINDER_OFFSET_TYPE", 0);

                    // Each of the start, due and reminder dates is rebuilt from five columns in
                    // the same order: date type, offset, offset type, table and field; a missing
                    // table or field is passed as null.
                    item.StartDate = new ItemDate(startType, reader.GetInt32("START_OFFSET", 0), startOffsetType, reader.GetString("START_TABLE", null), reader.GetString("START_FIELD", null));
                    item.DueDate = new ItemDate(dueType, reader.GetInt32("DUE_OFFSET", 0), dueOffsetType, reader.GetString("DUE_TABLE", null), reader.GetString("DUE_FIELD", null));
                    item.ReminderDate = new ItemDate(reminderType, reader.GetInt32("REMINDER_OFFSET", 0), reminderOffsetType, reader.GetString("REMINDER_TABLE", null), reader.GetString("REMINDER_FIELD", null));

                    item.ReminderTime = reader.GetString("REMINDER_TIME", "");

                    BillingType billType = (BillingType)reader.GetInt32("BILLING_TYPE", 0);
                    // The scale is chosen in order: no TIME_CODE gives None, a TIME_SCALE of
                    // exactly "TIME" gives Time, and anything else gives Other, including a
                    // TIME_CODE with no TimeItems row, whose NULL TIME_SCALE falls back to "".
                    TimeScaleType scale;
                    if (reader.GetString("TIME_CODE", "") == "")
                        scale = TimeScaleType.None;
                    else if (reader.GetString("TIME_SCALE", "") == "TIME")
                        scale = TimeScaleType.Time;
                    else
                        scale = TimeScaleType.Other;
                    // An Other scale forces TimeSheet billing whatever BILLING_TYPE holds, so the
                    // stored billing type is kept only for the None and Time scales.
                    if (scale == TimeScaleType.Other)
                        billType = BillingType.TimeSheet;
                    // TIMESHEET_UNITS is clamped to at least 1: a stored 0 or -2 becomes 1, 4
                    // stays 4, and NULL uses the fallback 1.
                    item.BillingOptions = new BillingOptions(new TimeItem(reader.GetString("TIME_CODE", "")),
                        billType,
                        Math.Max(reader.GetInt32("TIMESHEET_UNITS", 1), 1),
                        (FeeEarnerType)reader.GetInt32("FEE_EARNER_TYPE", 0));
                    
                    item.FileStatus = reader.GetString("FILE_STATUS", "");
                    item.Description = reader.GetString("DESCRIPTION", "");
                    // SHOW_IN_OUTLOOK, ITEM_TYPE, SILENT_ITEM, PRIVATE and ENTRY_ITEM are read
                    // without a fallback, unlike most columns around them.
                    item.ShowInOutlook = reader.GetBoolean("SHOW_IN_OUTLOOK");

                    item.Type = (ItemType)reader.GetInt32("ITEM_TYPE");

                    // Question text is written onto the existing item.Question object; any of the
                    // four parts may end up null.
                    item.Question.Caption = reader.GetString("QUESTION_CAPTION", null);
                    item.Question.Message = reader.GetString("QUESTION_MESSAGE", null);
                    item.Question.True = reader.GetString("QUESTION_TRUE", null);
                    item.Question.False = reader.GetString("QUESTION_FALSE", null);

                    item.TemplateID = reader.GetInt32("TEMPLATE_ID", 0);

                    item.DocReviewer = new DocReviewer 
                    {
                        Type = (DocReviewer.ReviewerType)reader.GetInt32("DOC_REVIEWER_TYPE", 0),
                        Role = reader.GetString("DOC_REVIEWER_ROLE", "")
                    };

                    // A set ENTRY_ITEM makes the item an entry point and overrides
                    // WAIT_FOR_PARENTS; otherwise the stored byte is cast to WaitType, and NULL
                    // becomes 0.
                    if (reader.GetBoolean("ENTRY_ITEM"))
                        item.WaitType = WaitType.Entry;
                    else
                        item.WaitType = reader.IsDBNull("WAIT_FOR_PARENTS") ? 0 : (WaitType)reader.GetByte("WAIT_FOR_PARENTS");
                    item.Silent = reader.GetBoolean("SILENT_ITEM");
                    item.Private = reader.GetBoolean("PRIVATE");

                    item.TemplateName = reader.GetString("TEMPLATE_NAME", "");

                    // This checks item.ItemCanvas rather than the canvas argument. For a file item
                    // read from its own row, a non-null FP_IDSEQ fills DradevoData from that Tasks
                    // row, and LoadDradevoItem builds its own connection, so it can run while this
                    // reader is still open. Template loads skip the block because their FP_IDSEQ
                    // and UNREACHABLE are the NULL placeholders.
                    if (item.ItemCanvas.wfType == Canvas.WorkflowType.File && TempItemID == 0)
                    {
                        if (!reader.IsDBNull("FP_IDSEQ"))
                            LoadDradevoItem(item, reader.GetInt32("FP_IDSEQ"));

                        item.SQLUnreachable = reader.GetBoolean("UNREACHABLE");
                    }
                    // TempItemID is stored on the item: the three-argument LoadLink matches
                    // template link ends to canvas items through it, and it is 0 for items loaded
                    // from their own row.
                    item.TempItemID = TempItemID;

                }
                else
                    item.IDSeq = 0;
                // Closing the connection also ends the reader opened on it.
                itemSelect.Connection.Close();
            }

            // Only Input items load inputs. Only Comparison and Automatic items load comparisons.
            if (TempItemID > 0)
            {
                // With a template ID, inputs and comparisons come from the template tables keyed
                // by TempItemID; otherwise from the table for canvas.wfType keyed by item.IDSeq.
                // item.Type is the value just read, or its earlier value when no row was found.
                if (item.Type == ItemType.Input)
                    LoadTemplateInputs(item, canvas, TempItemID);
                else if (item.Type == ItemType.Comparison || item.Type == ItemType.Automatic)
                    LoadTemplateComparisons(item, canvas, TempItemID);
            }
            else
            {
                if (item.Type == ItemType.Input)
                    LoadItemInputs(item, canvas);
                else if (item.Type == ItemType.Comparison || item.Type == ItemType.Automatic)
                    LoadItemComparisons(item, canvas);
            }
        }

        /// <summary>
        /// Re-reads every item on the canvas, drops those whose row has gone, then appends any new
        /// file items and rebuilds the file's links.
        /// </summary>
        public static void RefreshFileItems(string FileCode, Canvas canvas)
        {
            // Clear any items that have not been saved
            ItemCollection toRemove = new ItemCollection();
            List<Link> linksToRemove = new List<Link>();
            foreach (Item item in canvas.Items)
            {
                // After item.LoadItem, an IDSeq of 0 marks an item with no row; that item and
                // every link that has it as parent or child are collected for removal.
                item.LoadItem();
                if (item.IDSeq == 0)
                {
                    foreach (Link link in canvas.Links)
                    {
                        if (link.Parent == item || link.Child == item)
                            linksToRemove.Add(link);
                    }
                    toRemove.Add(item);
                }
            }
            // Removal happens after the loop because the loop walks canvas.Items and canvas.Links,
            // and removing from a collection while foreach walks it would break the enumeration.
            foreach (Item item in toRemove)
                canvas.Items.Remove(item);
            foreach (Link link in linksToRemove)
                canvas.Links.Remove(link);
            toRemove.Clear();
            toRemove = null;
            linksToRemove.Clear();
            linksToRemove = null;

            // New items
            LoadFileItems(FileCode, canvas, true);
            // New links should populate following the item load, since
            // LoadLink checks for parent & child being loaded
        }

        /// <summary>
        /// Looks up which task a file item is tied to and reloads its DradevoData. The query reads
        /// WorkflowFileItems directly, so it only applies to file items.
        /// </summary>
        public static void RefreshDradevoItem(Item item)
        {
            // The value is read with IsDBNull, so a file item with no FP_IDSEQ leaves DradevoData
            // unchanged.
            SqlCommand selCommand = new SqlCommand(@"SELECT FP_IDSEQ FROM WorkflowFileItems WHERE IDSEQ = " + item.IDSeq, Connection);
            try
            {
                if (selCommand.Connection != null)
                {
                    selCommand.Connection.Open();
                    SqlDataReader reader = selCommand.ExecuteReader();
                    // Each returned row with a value calls LoadDradevoItem, which opens a separate
                    // connection while this reader is still open.
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            LoadDradevoItem(item, reader.GetInt32(0));
                        }
                    }
                    selCommand.Connection.Close();
                    selCommand.Dispose();
                }
            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
        }

        /// <summary>
        /// Returns the User_Code of a task, or null when the task has no row or a NULL user code,
        /// because "as string" turns DBNull into null. Connection settings must be complete before
        /// this is called, since command.Connection is opened directly.
        /// </summary>
        public static string GetUserCodeForTask(int TaskID)
        {
            using (SqlCommand command = new SqlCommand(@"SELECT User_Code FROM Tasks WHERE TaskID = @TaskID", Connection))
            {
                command.Parameters.Add("@TaskID", SqlDbType.Int).Value = TaskID;
                command.Connection.Open();
                string userCode = command.ExecuteScalar() as string;
                command.Connection.Close();
                return userCode;
            }
        }

        /// <summary>
        /// Fills DradevoData from the Tasks row. The item's own Subject is overwritten only when
        /// the task subject is not null.
        /// </summary>
        public static void LoadDradevoItem(Item item, int TaskID)
        {
            // Reads one Tasks row by TaskID; when no row is found item.DradevoData is left as it
            // was.
            SqlCommand selCommand = new SqlCommand(@"SELECT [User_Code], [Subject], [StartDate], [DueDate], [Done], [ReminderDate], [ReminderTime], [COMPLETED_DATE], [PercentComplete], [Priority], [Role], [Notes], [FILE_STATUS], [Doc_ID], [Cost_ID], [STATUS], [ENTRYID], [SHOW_IN_OUTLOOK], [PRIVATE] FROM [Tasks] WHERE TaskID = " + TaskID, Connection);
            if (selCommand.Connection != null)
            {
                selCommand.Connection.Open();
                SqlDataReader reader = selCommand.ExecuteReader();
                if (reader.Read())
                {
                    DradevoDetails dradevoData = new DradevoDetails();
                    dradevoData.TaskID = TaskID;
                    dradevoData.Owner = reader.GetString("USER_CODE", null);
                    if (!reader.IsDBNull("SUBJECT"))
                    {
                        dradevoData.Subject = reader.GetString("SUBJECT");
                        item.Subject = reader.GetString("SUBJECT");
                    }
                    // Each date column maps to a nullable DateTime, so a NULL stays null rather
                    // than becoming a default date.
                    dradevoData.StartDate = reader.IsDBNull("StartDate") ? (DateTime?)null : reader.GetDateTime("StartDate");
                    dradevoData.DueDate = reader.IsDBNull("DueDate") ? (DateTime?)null : reader.GetDateTime("DueDate");
                    dradevoData.Completed = reader.GetBoolean("Done");
                    dradevoData.ReminderDate = reader.IsDBNull("ReminderDate") ? (DateTime?)null : reader.GetDateTime("ReminderDate");
                    dradevoData.ReminderTime = reader.GetString("ReminderTime", null);
                    dradevoData.CompleteDate = reader.IsDBNull("COMPLETED_DATE") ? (DateTime?)null : reader.GetDateTime("COMPLETED_DATE");
                    // PercentComplete comes back as a double and the int cast truncates toward
                    // zero: 49.9 becomes 49, and 100.0 stays 100.
                    dradevoData.PercentComplete = (int)reader.GetDouble("PercentComplete");
                    dradevoData.Priority = reader.GetString("Priority", null);
                    dradevoData.Role = reader.GetString("Role", null);
                    dradevoData.Notes = reader.GetString("Notes", null);
                    dradevoData.FileStatus = reader.GetString("FILE_STATUS", null);
                    dradevoData.DocID = reader.GetInt32("Doc_ID", 0);
                    dradevoData.TaskStatus = reader.GetString("STATUS", null);
                    dradevoData.OutlookID = reader.GetString("ENTRYID", null);
                    dradevoData.ShowInOutlook = reader.GetBoolean("SHOW_IN_OUTLOOK");
                    dradevoData.Private = reader.GetBoolean("PRIVATE");

                    // DradevoData is assigned only after every field has been read, so an
                    // exception partway through leaves the previous value in place, although
                    // Subject may already have been overwritten.
                    item.DradevoData = dradevoData;
                }

                selCommand.Connection.Close();
            }
            selCommand.Dispose();
        }

        /// <summary>
        /// The inputs collection is replaced with a new empty one before the query, so when the
        /// connection is missing the item ends with no inputs rather than old ones. Items of any
        /// other type are left untouched.
        /// </summary>
        public static void LoadItemInputs(Item item, Canvas canvas)
        {
            if (item.Type == ItemType.Input)
            {
                item.Inputs = new InputCollection();

                string tableName = "";
                switch (canvas.wfType)
                {
                    case Canvas.WorkflowType.File:
                        tableName = "WorkflowFileInputs"; break;
                    case Canvas.WorkflowType.Profile:
                        tableName = "WorkflowProfileInputs"; break;
                    case Canvas.WorkflowType.Template:
                        tableName = "WorkflowTemplateInputs"; break;
                }

                // The table name is chosen from canvas.wfType and written into the command text,
                // with the item's IDSeq as the key.
                SqlCommand command = new SqlCommand(@"SELECT [IDSEQ] FROM [" + tableName + "] WHERE ITEM_IDSEQ = " + item.IDSeq, Connection);

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each Input is created from its row ID and the owning item; the query
                        // returns only IDs, so its settings come from the Input constructor.
                        item.Inputs.Add(new Input(reader.GetInt32(0), item));
                    }
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Same as LoadItemInputs for Comparison and Automatic items, using the comparisons table
        /// for the canvas type; the list is emptied first in the same way.
        /// </summary>
        public static void LoadItemComparisons(Item item, Canvas canvas)
        {
            if (item.Type == ItemType.Comparison || item.Type == ItemType.Automatic)
            {
                item.Comparisons = new List<Comparison>();

                string tableName = "";
                switch (canvas.wfType)
                {
                    case Canvas.WorkflowType.File:
                        tableName = "WorkflowFileComparisons"; break;
                    case Canvas.WorkflowType.Profile:
                        tableName = "WorkflowProfileComparisons"; break;
                    case Canvas.WorkflowType.Template:
                        tableName = "WorkflowTemplateComparisons"; break;
                }

                SqlCommand command = new SqlCommand(@"SELECT [IDSEQ] FROM [" + tableName + "] WHERE ITEM_IDSEQ = " + item.IDSeq, Connection);

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        item.Comparisons.Add(new Comparison(reader.GetInt32(0), item));
                    }
                    command.Connection.Close();
                }
            }
        }
        
        /// <summary>
        /// Loads one link from the links table for canvas.wfType. Ends are resolved with
        /// canvas.GetItemByID, so the items must already be on the canvas; a NULL START_IDSEQ,
        /// END_IDSEQ or LINK_TYPE leaves that property as it was. No row sets IDSeq to 0.
        /// </summary>
        public static void LoadLink(Link link, Canvas canvas)
        {
            string tableName = "";
            switch (canvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    tableName = "WorkflowFileLinks"; break;
                case Canvas.WorkflowType.Profile:
                    tableName = "WorkflowProfileLinks"; break;
                case Canvas.WorkflowType.Template:
                    tableName = "WorkflowTemplateLinks"; break;
            }

            SqlCommand linkSelect = new SqlCommand(@"SELECT [IDSEQ], [START_IDSEQ], [END_IDSEQ], [LINK_TYPE], [CONTROL_PTS], [LOOPBACK] FROM [" + tableName + "] WHERE IDSEQ = " + link.IDSeq, Connection);

            if (linkSelect.Connection != null)
            {
                linkSelect.Connection.Open();
                SqlDataReader reader = linkSelect.ExecuteReader();
                if (reader.Read())
                {
                    if (!reader.IsDBNull("START_IDSEQ"))
                        link.Parent = canvas.GetItemByID(reader.GetInt32("START_IDSEQ"));
                    if (!reader.IsDBNull("END_IDSEQ"))
                        link.Child = canvas.GetItemByID(reader.GetInt32("END_IDSEQ"));
                    if (!reader.IsDBNull("LINK_TYPE"))
                        link.Type = (LinkType)reader.GetInt32("LINK_TYPE");
                    // A NULL CONTROL_PTS resets the control points; otherwise the stored string is
                    // parsed by ReadControlString.
                    if (reader.IsDBNull("CONTROL_PTS"))
                        link.ResetControlPoints();
                    else
                        link.ReadControlString(reader.GetString("CONTROL_PTS"));
                    link.Loop = reader.GetBoolean("LOOPBACK");
                }
                else
                    link.IDSeq = 0;
                linkSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Template overload: the ends are found by comparing each canvas item's TempItemID with
        /// the template START_IDSEQ and END_IDSEQ, not through IDSeq. Example: a template link from
        /// 12 to 15 attaches to the canvas items whose TempItemID is 12 and 15; with no match that
        /// end keeps its previous value, and with several matches the last one in canvas.Items
        /// wins.
        /// </summary>
        public static void LoadLink(Link link, Canvas canvas, int TempLinkID)
        {
            SqlCommand linkSelect = new SqlCommand(@"SELECT [IDSEQ], [START_IDSEQ], [END_IDSEQ], [LINK_TYPE], [CONTROL_PTS], [LOOPBACK] FROM [WorkflowTemplateLinks] WHERE IDSEQ = " + TempLinkID, Connection);

            if (linkSelect.Connection != null)
            {
                linkSelect.Connection.Open();
                SqlDataReader reader = linkSelect.ExecuteReader();
                if (reader.Read())
                {
                    foreach (Item item in canvas.Items)
                    {
                        if (item.TempItemID == reader.GetInt32(1))
                            link.Parent = item;
                        if (item.TempItemID == reader.GetInt32(2))
                            link.Child = item;
                    }
                    if (!reader.IsDBNull(3))
                        link.Type = (LinkType)Enum.ToObject(typeof(LinkType), reader.GetInt32(3));
                    if (reader.IsDBNull(4))
                        link.ResetControlPoints();
                    else
                        link.ReadControlString(reader.GetString(4));
                    // LOOPBACK is read as an integer here: only 1 sets Loop true, any other value
                    // sets it false, and NULL leaves Loop unchanged.
                    if (!reader.IsDBNull(5))
                        link.Loop = reader.GetInt32(5) == 1 ? true : false;
                }
                else
                    link.IDSeq = 0;
                linkSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Loads one input's settings from the inputs table for canvas.wfType; when no row is found
        /// IDSeq is set to 0 and the other properties keep their values.
        /// </summary>
        public static void LoadInput(Input input, Canvas canvas)
        {
            string tableName = "";
            switch (canvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    tableName = "WorkflowFileInputs"; break;
                case Canvas.WorkflowType.Profile:
                    tableName = "WorkflowProfileInputs"; break;
                case Canvas.WorkflowType.Template:
                    tableName = "WorkflowTemplateInputs"; break;
            }

            SqlCommand inputSelect = new SqlCommand(@"SELECT [IDSEQ], [ITEM_IDSEQ], [TABLE], [FIELD], [LABEL], [DESCRIPTION], [REQUIRED], [FIELD_TYPE], [DEFAULT_DATE_TYPE], [DEFAULT_DATE_TABLE], [DEFAULT_DATE_FIELD], [DEFAULT_DATE_OFFSET], [DEFAULT_DATE_OFFSET_TYPE], [DEFAULT_TEXT] FROM [" + tableName+ "] WHERE IDSEQ = " + input.IDSeq, Connection);

            if (inputSelect.Connection != null)
            {
                inputSelect.Connection.Open();
                SqlDataReader reader = inputSelect.ExecuteReader();
                if (reader.Read())
                {
                    input.TableName = reader.GetString("TABLE", null);
                    input.FieldName = reader.GetString("FIELD", null);
                    input.Label = reader.GetString("LABEL", null);
                    input.Description = reader.GetString("DESCRIPTION", null);
                    // A NULL REQUIRED falls back to 1 and so counts as required; a stored 1 gives
                    // true and any other byte gives false.
                    input.Required = reader.GetByte("REQUIRED", 1) == 1 ? true : false;
                    input.FieldType = reader.GetString("FIELD_TYPE");

                    // DEFAULT_DATE_TYPE is read as a byte with no fallback and converted with
                    // Enum.ToObject, while the offset type falls back to 0.
                    DateType defaultType = (DateType)Enum.ToObject(typeof(DateType), reader.GetByte("DEFAULT_DATE_TYPE"));
                    OffsetType offsetType = (OffsetType)reader.GetInt32("DEFAULT_DATE_OFFSET_TYPE", 0);
                    input.DefaultDate = new InputDate(defaultType, reader.GetInt32("DEFAULT_DATE_OFFSET", 0), offsetType, reader.GetString("DEFAULT_DATE_TABLE", null), reader.GetString("DEFAULT_DATE_FIELD", null));
                    input.DefaultString = reader.GetString("DEFAULT_TEXT", null);
                }
                else
                    input.IDSeq = 0;
                inputSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Loads one comparison's operands by column position: 2 is the operator, 3 the field type,
        /// 4 to 10 the left side (two signed table and field pairs, then a constant) and 11 to 17
        /// the right side in the same layout. Each NULL column leaves the matching property
        /// unchanged, so the object's existing values stand for missing parts. No row sets IDSeq to
        /// 0.
        /// </summary>
        public static void LoadComparison(Comparison comparison, Canvas canvas)
        {
            string tableName = "";
            switch (canvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    tableName = "WorkflowFileComparisons"; break;
                case Canvas.WorkflowType.Profile:
                    tableName = "WorkflowProfileComparisons"; break;
                case Canvas.WorkflowType.Template:
                    tableName = "WorkflowTemplateComparisons"; break;
            }

            // The order of this column list must stay in step with the index reads below;
            // inserting a column shifts every later index.
            SqlCommand compSelect = new SqlCommand("SELECT [IDSEQ], [ITEM_IDSEQ], [OPERATOR], [FIELD_TYPE], [LEFT_SIGN_1], [LEFT_TABLE_1], [LEFT_FIELD_1], [LEFT_SIGN_2], [LEFT_TABLE_2], [LEFT_FIELD_2], [LEFT_CONSTANT], [RIGHT_SIGN_1], [RIGHT_TABLE_1], "
                + "[RIGHT_FIELD_1], [RIGHT_SIGN_2], [RIGHT_TABLE_2], [RIGHT_FIELD_2], [RIGHT_CONSTANT] FROM [" + tableName + "] WHERE IDSEQ = " + comparison.IDSeq, Connection);

            if (compSelect.Connection != null)
            {
                compSelect.Connection.Open();
                SqlDataReader reader = compSelect.ExecuteReader();
                if (reader.Read())
                {
                    if (!reader.IsDBNull(2))
                        comparison.Operation = (Comparison.OperationType)Enum.ToObject(typeof(Comparison.OperationType), reader.GetInt32(2));
                    if (!reader.IsDBNull(3))
                        comparison.FieldType = reader.GetString(3);

                    if (!reader.IsDBNull(4))
                        comparison.LeftField1Neg = reader.GetBoolean(4);
                    if (!reader.IsDBNull(5))
                        comparison.LeftTable1 = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        comparison.LeftField1 = reader.GetString(6);

                    if (!reader.IsDBNull(7))
                        comparison.LeftField2Neg = reader.GetBoolean(7);
                    if (!reader.IsDBNull(8))
                        comparison.LeftTable2 = reader.GetString(8);
                    if (!reader.IsDBNull(9))
                        comparison.LeftField2 = reader.GetString(9);

                    if (!reader.IsDBNull(10))
                        comparison.LeftConstant = reader.GetString(10);

                    if (!reader.IsDBNull(11))
                        comparison.RightField1Neg = reader.GetBoolean(11);
                    if (!reader.IsDBNull(12))
                        comparison.RightTable1 = reader.GetString(12);
                    if (!reader.IsDBNull(13))
                        comparison.RightField1 = reader.GetString(13);

                    if (!reader.IsDBNull(14))
                        comparison.RightField2Neg = reader.GetBoolean(14);
                    if(!reader.IsDBNull(15))
                        comparison.RightTable2 = reader.GetString(15);
                    if (!reader.IsDBNull(16))
                        comparison.RightField2 = reader.GetString(16);

                    if (!reader.IsDBNull(17))
                        comparison.RightConstant = reader.GetString(17);  
                }
                else
                    comparison.IDSeq = 0;
                compSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Copies a template's items and links into the current canvas alongside what is already
        /// there. Each item is a new Item filled by LoadItemFromTemplate and passed to
        /// canvas.ImportTemplateItems before any link is built, because the three-argument LoadLink
        /// matches ends through TempItemID on canvas.Items. Links are then appended, the layout
        /// saved and the imported items selected.
        /// </summary>
        public static void ImportTemplateItems(int TempCode, Canvas canvas)
        {
            ItemCollection items = new ItemCollection();

            SqlCommand command = new SqlCommand(@"SELECT IDSEQ FROM WorkflowTemplateItems WHERE TEMP_CODE = @TempCode", Connection);
            try
            {
                command.Parameters.Add("TempCode", SqlDbType.Int).Value = TempCode;

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Item item = new Item(canvas);
                        item.LoadItemFromTemplate(reader.GetInt32(0));
                        items.Add(item);
                    }

                    command.Connection.Close();
                    command.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            // Items reach the canvas here, before the link query, so that link ends can be matched
            // against them.
            canvas.ImportTemplateItems(items);


            List<Link> links = new List<Link>();
            SqlCommand command2 = new SqlCommand(@"SELECT IDSEQ FROM WorkflowTemplateLinks WHERE START_IDSEQ IN (SELECT IDSEQ FROM WorkflowTemplateItems WHERE TEMP_CODE = @TempCode)", Connection);
            try
            {
                command2.Parameters.Add("TempCode", SqlDbType.Int).Value = TempCode;

                if (command2.Connection != null)
                {
                    command2.Connection.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    while (reader2.Read())
                    {
                        Link link = new Link(canvas);
                        link.LoadLinkFromTemplate(reader2.GetInt32(0));
                        links.Add(link);
                    }

                    command2.Connection.Close();
                    command2.Dispose();
                }

            }
            catch (SqlException except)
            {
                MessageBox.Show(except.Message);
            }
            // Unlike LoadTemplateItems, links are appended with AddRange, so the canvas keeps its
            // existing links.
            canvas.Links.AddRange(links);

            // SaveLayout runs only after both items and links are on the canvas, and the newly
            // imported items then become the selection.
            canvas.SaveLayout();
            canvas.SelectedItems = items;
        }

        /// <summary>
        /// Builds the inputs of an item being filled from a template. Each Input starts with ID 0,
        /// the marker this code uses for an object with no row of its own, and ImportInput fills it
        /// from the template input row.
        /// </summary>
        public static void LoadTemplateInputs(Item item, Canvas canvas, int TempItemID)
        {
            if (item.Type == ItemType.Input)
            {
                item.Inputs = new InputCollection();

                SqlCommand command = new SqlCommand(@"SELECT [IDSEQ] FROM [WorkflowTemplateInputs] WHERE ITEM_IDSEQ = " + TempItemID, Connection);

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Input input = new Input(0, item);
                        input.ImportInput(reader.GetInt32(0), item);
                        item.Inputs.Add(input);
                    }
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Same as LoadTemplateInputs for comparisons: each copy starts with ID 0 and
        /// ImportComparison fills it from the template row.
        /// </summary>
        public static void LoadTemplateComparisons(Item item, Canvas canvas, int TempItemID)
        {
            if (item.Type == ItemType.Comparison || item.Type == ItemType.Automatic)
            {
                item.Comparisons = new List<Comparison>();

                SqlCommand command = new SqlCommand(@"SELECT [IDSEQ] FROM [WorkflowTemplateComparisons] WHERE ITEM_IDSEQ = " + TempItemID, Connection);

                if (command.Connection != null)
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Comparison comp = new Comparison(0, item);
                        comp.ImportComparison(reader.GetInt32(0), item);
                        item.Comparisons.Add(comp);
                    }
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Like LoadInput, but always reads WorkflowTemplateInputs by TempInputID; input.IDSeq is
        /// left alone unless no row is found, when it is set to 0.
        /// </summary>
        public static void LoadTemplateInput(Input input, Canvas canvas, int TempInputID)
        {
            SqlCommand inputSelect = new SqlCommand(@"SELECT [IDSEQ], [ITEM_IDSEQ], [TABLE], [FIELD], [LABEL], [DESCRIPTION], [REQUIRED], [FIELD_TYPE], [DEFAULT_DATE_TYPE], [DEFAULT_DATE_TABLE], [DEFAULT_DATE_FIELD], [DEFAULT_DATE_OFFSET], [DEFAULT_DATE_OFFSET_TYPE], [DEFAULT_TEXT] FROM [WorkflowTemplateInputs] WHERE IDSEQ = " + TempInputID, Connection);

            if (inputSelect.Connection != null)
            {
                inputSelect.Connection.Open();
                SqlDataReader reader = inputSelect.ExecuteReader();
                if (reader.Read())
                {
                    input.TableName = reader.GetString("TABLE", null);
                    input.FieldName = reader.GetString("FIELD", null);
                    input.Label = reader.GetString("LABEL", null);
                    input.Description = reader.GetString("DESCRIPTION", null);
                    input.Required = reader.GetByte("REQUIRED", 1) == 1 ? true : false;
                    input.FieldType = reader.GetString("FIELD_TYPE");

                    DateType defaultType = (DateType)Enum.ToObject(typeof(DateType), reader.GetByte("DEFAULT_DATE_TYPE"));
                    OffsetType offsetType = (OffsetType)reader.GetInt32("DEFAULT_DATE_OFFSET_TYPE", 0);
                    input.DefaultDate = new InputDate(defaultType, reader.GetInt32("DEFAULT_DATE_OFFSET", 0), offsetType, reader.GetString("DEFAULT_DATE_TABLE", null), reader.GetString("DEFAULT_DATE_FIELD", null));
                    input.DefaultString = reader.GetString("DEFAULT_TEXT", null);
                }
                else
                    input.IDSeq = 0;
                inputSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Like LoadComparison, but reads WorkflowTemplateComparisons by TempComparisonID with the
        /// same column positions; a missing row sets the target's IDSeq to 0.
        /// </summary>
        public static void LoadTemplateComparison(Comparison comparison, Canvas canvas, int TempComparisonID)
        {
            SqlCommand compSelect = new SqlCommand("SELECT [IDSEQ], [ITEM_IDSEQ], [OPERATOR], [FIELD_TYPE], [LEFT_SIGN_1], [LEFT_TABLE_1], [LEFT_FIELD_1], [LEFT_SIGN_2], [LEFT_TABLE_2], [LEFT_FIELD_2], [LEFT_CONSTANT], [RIGHT_SIGN_1], [RIGHT_TABLE_1], "
                + "[RIGHT_FIELD_1], [RIGHT_SIGN_2], [RIGHT_TABLE_2], [RIGHT_FIELD_2], [RIGHT_CONSTANT] FROM [WorkflowTemplateComparisons] WHERE IDSEQ = " + TempComparisonID, Connection);

            if (compSelect.Connection != null)
            {
                compSelect.Connection.Open();
                SqlDataReader reader = compSelect.ExecuteReader();
                if (reader.Read())
                {
                    if (!reader.IsDBNull(2))
                        comparison.Operation = (Comparison.OperationType)Enum.ToObject(typeof(Comparison.OperationType), reader.GetInt32(2));
                    if (!reader.IsDBNull(3))
                        comparison.FieldType = reader.GetString(3);

                    if (!reader.IsDBNull(4))
                        comparison.LeftField1Neg = reader.GetBoolean(4);
                    if (!reader.IsDBNull(5))
                        comparison.LeftTable1 = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        comparison.LeftField1 = reader.GetString(6);

                    if (!reader.IsDBNull(7))
                        comparison.LeftField2Neg = reader.GetBoolean(7);
                    if (!reader.IsDBNull(8))
                        comparison.LeftTable2 = reader.GetString(8);
                    if (!reader.IsDBNull(9))
                        comparison.LeftField2 = reader.GetString(9);

                    if (!reader.IsDBNull(10))
                        comparison.LeftConstant = reader.GetString(10);

                    if (!reader.IsDBNull(11))
                        comparison.RightField1Neg = reader.GetBoolean(11);
                    if (!reader.IsDBNull(12))
                        comparison.RightTable1 = reader.GetString(12);
                    if (!reader.IsDBNull(13))
                        comparison.RightField1 = reader.GetString(13);

                    if (!reader.IsDBNull(14))
                        comparison.RightField2Neg = reader.GetBoolean(14);
                    if (!reader.IsDBNull(15))
                        comparison.RightTable2 = reader.GetString(15);
                    if (!reader.IsDBNull(16))
                        comparison.RightField2 = reader.GetString(16);

                    if (!reader.IsDBNull(17))
                        comparison.RightConstant = reader.GetString(17);
                }
                else
                    comparison.IDSeq = 0;
                compSelect.Connection.Close();
            }
        }

        /// <summary>
        /// Fills a template's name, description and profile type from WorkflowTemplates; NULL
        /// columns keep the current values and a missing row sets IDSeq to 0.
        /// </summary>
        public static void LoadTemplate(Template template)
        {
            string tempSelect = @"SELECT IDSEQ, NAME, DESCRIPTION, PROF_TYPE FROM WorkflowTemplates WHERE IDSEQ = " + template.IDSeq;

            SqlCommand command = new SqlCommand(tempSelect, Connection);

            if (command.Connection != null)
            {
                command.Connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    if(!reader.IsDBNull(1))
                        template.Name = reader.GetString(1);
                    if(!reader.IsDBNull(2))
                        template.Description = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        template.ProfType = reader.GetString(3);
                }
                else
                    template.IDSeq = 0;
                command.Connection.Close();
            }
        }

        /// <summary>
        /// Deletes the template's item rows and then its WorkflowTemplates row, as two statements
        /// sent in one batch on one command.
        /// </summary>
        public static void DeleteTemplate(int TempCode)
        {
            string tempSelect = @"DELETE WorkflowTemplateItems WHERE TEMP_CODE = " + TempCode + "; DELETE WorkflowTemplates WHERE IDSEQ = " + TempCode;

            SqlCommand command = new SqlCommand(tempSelect, Connection);

            if (command.Connection != null)
            {
                command.Connection.Open();
                command.ExecuteNonQuery();
                command.Connection.Close();
            }
            command.Dispose();
        }

        /// <summary>
        /// Removes only the item rows of a template; its WorkflowTemplates row stays.
        /// </summary>
        public static void DeleteTemplateItems(int TempCode)
        {
            string tempSelect = @"DELETE WorkflowTemplateItems WHERE TEMP_CODE = " + TempCode;

            SqlCommand command = new SqlCommand(tempSelect, Connection);

            if (command.Connection != null)
            {
                command.Connection.Open();
                command.ExecuteNonQuery();
                command.Connection.Close();
            }
            command.Dispose();
        }

        /// <summary>
        /// Only file workflows are looked up; any other type returns DateTime.MinValue. A null
        /// field value, or no row for the file, also gives MinValue.
        /// </summary>
        public static DateTime GetFieldDate(string Table, string Field, Canvas.WorkflowType Type, string ID)
        {
            // Table and column names can't be SQL parameters, so they go through QuoteIdentifier,
            // while the file code is a varchar(12) parameter, with null sent as "".
            SqlCommand fileSelect;
            switch (Type)
            {
                case Canvas.WorkflowType.File:
                    fileSelect = new SqlCommand(@"SELECT " + QuoteIdentifier(Field) + " FROM " + QuoteIdentifier(Table) + " WHERE FILE_CODE = @ID", Connection);
                    fileSelect.Parameters.Add("@ID", SqlDbType.VarChar, 12).Value = ID ?? "";
                    break;
                default:
                    return DateTime.MinValue;
            }
            fileSelect.Connection.Open();
            object result = fileSelect.ExecuteScalar();
            DateTime dateResult;
            // The cast needs a date column, since unboxing any other stored type throws
            // InvalidCastException. If several rows share the file code, only the first value is
            // used.
            if (result == null || result == DBNull.Value)
                dateResult = DateTime.MinValue;
            else 
                dateResult = (DateTime)result;
            fileSelect.Connection.Close();

            return dateResult;
        }

        /// <summary>
        /// Brackets each dot-separated part of a name. Each part is trimmed, one pair of
        /// surrounding brackets is stripped with "]]" unescaped, and the part is then wrapped in
        /// brackets with every "]" doubled. Example: " dbo . Files" becomes "[dbo].[Files]",
        /// "[A]]B]" is stripped to "A]B" and rewrapped as "[A]]B]", and null gives "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return string.Join(".", (name ?? "").Split('.').Select(part =>
            {
                string p = part.Trim();
                if (p.Length > 1 && p.StartsWith("[") && p.EndsWith("]"))
                    p = p.Substring(1, p.Length - 2).Replace("]]", "]");
                return "[" + p.Replace("]", "]]") + "]";
            }));
        }


        /// <summary>
        /// Calls the AddWorkflowItem procedure for an item and a file and returns the integer it
        /// yields as a task ID. UserCode from the static field is sent along with it.
        /// </summary>
        public static int AddItemToFile(int IDSeq, string FileCode)
        {
            SqlCommand command = new SqlCommand();
            command.Connection = Connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "AddWorkflowItem";
            command.Parameters.Add("@FileCode", SqlDbType.VarChar, 12).Value = FileCode;
            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
            command.Parameters.Add("@AddType", SqlDbType.TinyInt).Value = 2;
            command.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;

            command.Connection.Open();
            int taskID;
            try
            {
                object result = command.ExecuteScalar();
                // If the procedure fails, the SqlException is caught below. If it returns no
                // value, unboxing the null scalar throws
                // NullReferenceException. A result that is not a boxed int throws
                // InvalidCastException. In both cases the message says the error came after the
                // save, and the method returns 0.
                taskID = (int)result;
            }
            catch (NullReferenceException ex)
            {
                // The message strings are verbatim literals, so the line break and leading spaces
                // before "Details:" are part of the text shown.
                MessageBox.Show(@"An error occurred after the item was saved to Dradevo. 
                                                     Details: " + ex.Message);
                taskID = 0;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(@"An error occurred while saving the item to Dradevo. 
                                                     Details: " + ex.Message);
                taskID = 0;
            }
            catch (InvalidCastException ex)
            {
                MessageBox.Show(@"An error occurred after the item was saved to Dradevo. 
                                                     Details: " + ex.Message);
                taskID = 0;
            }
            command.Connection.Close();

            return taskID;
        }


        /// <summary>
        /// Runs the UncompleteItem procedure for one IDSeq; no result is read and errors are not
        /// caught here.
        /// </summary>
        public static void UncompleteItem(int IDSeq)
        {

            SqlCommand command = new SqlCommand();
            command.Connection = Connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "UncompleteItem";
            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;

            command.Connection.Open();
            command.ExecuteNonQuery();
            command.Connection.Close();
        }

        /// <summary>
        /// Applies the current user's stored preferences to the static Canvas brushes, font and
        /// settings. UpdateUserPreferences runs first to copy any defaults the user lacks, so each
        /// known property normally has a row; a property still missing keeps the font default set
        /// below or the current Canvas value.
        /// </summary>
        public static void LoadUserPreferences()
        {
            UpdateUserPreferences();

            // Get preferences from SQL
            DataTable Prefs = new DataTable();
            using (SqlCommand prefSelect = new SqlCommand("SELECT * FROM WorkflowPreferences WHERE USER_CODE = @UserCode", Connection))
            {
                prefSelect.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;
                new SqlDataAdapter(prefSelect).Fill(Prefs);
            }
            System.Drawing.Font preferedFont;

            #region default fonts
            // Font defaults used when no FONT row overrides them: 10-point Tahoma, regular, and
            // colour 0, which Color.FromArgb reads as fully transparent black.
            string fontName = "Tahoma"; int fontSize = 10; int fontColour = 0;
            bool bold = false, italic = false, strike = false, under = false;
            #endregion


            // Rows are matched on CATEGORY and then PROPERTY; unknown pairs are skipped, and if a
            // pair appears twice the later row wins.
            for (int i = 0; i < Prefs.Rows.Count; i++)
            {
                DataRow row = Prefs.Rows[i];
                switch (row.Field<string>("CATEGORY"))
                {
                    case "COLOURS":
                        switch (row.Field<string>("PROPERTY"))
                        {
                            case "ITEM_STANDARD":
                                // INT_VALUE holds a packed ARGB integer: Color.FromArgb unpacks
                                // it, the reverse of the ToArgb used when saving. For example
                                // -16777216 is opaque black.
                                Canvas.ITEM_FILL_STANDARD.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                            case "HIGHLIGHT_HOVER":
                                Canvas.ITEM_HIGHLIGHT_HOVER.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                            case "HIGHLIGHT_SELECTED":
                                Canvas.ITEM_HIGHLIGHT_SELECTED.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                            case "ITEM_CURRENT":
                                Canvas.ITEM_FILL_ADDED.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                            case "ITEM_COMPLETED":
                                Canvas.ITEM_FILL_COMPLETED.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                            case "ITEM_UNREACHABLE":
                                Canvas.ITEM_FILL_UNREACHABLE.Color = Color.FromArgb(row.Field<int>("INT_VALUE")); break;
                        }
                        break;
                    case "FONT":
                        switch (row.Field<string>("PROPERTY"))
                        {
                            case "FONT_FAMILY":
                                fontName = row.Field<string>("STR_VALUE"); break;
                            case "FONT_SIZE":
                                // Field<int> and Field<bool> throw when the column is NULL, so
                                // each row needs a value in the column its property reads.
                                fontSize = row.Field<int>("INT_VALUE"); break;
                            case "FONT_COLOUR":
                                fontColour = row.Field<int>("INT_VALUE"); break;

                            case "FONT_BOLD":
                                bold = row.Field<bool>("BOOL_VALUE"); break;
                            case "FONT_ITALIC":
                                italic = row.Field<bool>("BOOL_VALUE"); break;
                            case "FONT_STRIKETHROUGH":
                                strike = row.Field<bool>("BOOL_VALUE"); break;
                            case "FONT_UNDERLINE":
                                under = row.Field<bool>("BOOL_VALUE"); break;
                        }
                        break;
                    case "MISC":
                        switch (row.Field<string>("PROPERTY"))
                        {
                            case "HIDE_UNREACHABLE":
                                Canvas.HIDE_UNREACHABLE = row.Field<bool>("BOOL_VALUE"); break;
                            case "SHOW_PROPERTIES_TYPE":
                                Canvas.SHOW_PROPERTIES_TYPE = (byte)row.Field<int>("INT_VALUE"); break;
                            case "KEY_SCROLL_RATE":
                                Canvas.MOVE_AMOUNT = row.Field<int>("INT_VALUE"); break;
                        }
                        break;
                }
            }

            // Default font style
            FontStyle fontStyle = FontStyle.Regular;
            // The flags are combined with bitwise OR on top of Regular, which is 0, so bold plus
            // underline gives Bold | Underline.
            if (bold)
                fontStyle |= FontStyle.Bold;
            if (italic)
                fontStyle |= FontStyle.Italic;
            if (strike)
                fontStyle |= FontStyle.Strikeout;
            if (under)
                fontStyle |= FontStyle.Underline;

            // Set the font
            preferedFont = new System.Drawing.Font(fontName, (float)fontSize, fontStyle);
            // The font and brush colour are static on Canvas, so the change applies to every
            // canvas at once.
            Canvas.ITEM_FONT = preferedFont;
            Canvas.ITEM_FONT_BRUSH.Color = Color.FromArgb(fontColour);
        }

        /// <summary>
        /// Writes each current Canvas display setting back to the user's rows, one UPDATE per
        /// property. SaveUserPreference only updates, so the rows must already exist, which
        /// LoadUserPreferences arranges by copying defaults first; an UPDATE for a property with no
        /// row changes nothing.
        /// </summary>
        public static void SaveUserPreferences()
        {
            // Colours
            SaveUserPreference("COLOURS", "ITEM_STANDARD", null, null, Canvas.ITEM_FILL_STANDARD.Color.ToArgb());
            SaveUserPreference("COLOURS", "ITEM_CURRENT", null, null, Canvas.ITEM_FILL_ADDED.Color.ToArgb());
            SaveUserPreference("COLOURS", "ITEM_COMPLETED", null, null, Canvas.ITEM_FILL_COMPLETED.Color.ToArgb());
            SaveUserPreference("COLOURS", "ITEM_UNREACHABLE", null, null, Canvas.ITEM_FILL_UNREACHABLE.Color.ToArgb());
            SaveUserPreference("COLOURS", "HIGHLIGHT_HOVER", null, null, Canvas.ITEM_HIGHLIGHT_HOVER.Color.ToArgb());
            SaveUserPreference("COLOURS", "HIGHLIGHT_SELECTED", null, null, Canvas.ITEM_HIGHLIGHT_SELECTED.Color.ToArgb());

            // Font
            SaveUserPreference("FONT", "FONT_FAMILY", null, Canvas.ITEM_FONT.Name, null);
            // The font size is truncated to an int, so a 10.5-point font is stored as 10.
            SaveUserPreference("FONT", "FONT_SIZE", null, null, (int)Canvas.ITEM_FONT.Size);
            SaveUserPreference("FONT", "FONT_BOLD", Canvas.ITEM_FONT.Bold, null, null);
            SaveUserPreference("FONT", "FONT_ITALIC", Canvas.ITEM_FONT.Italic, null, null);
            SaveUserPreference("FONT", "FONT_STRIKETHROUGH", Canvas.ITEM_FONT.Strikeout, null, null);
            SaveUserPreference("FONT", "FONT_UNDERLINE", Canvas.ITEM_FONT.Underline, null, null);
            SaveUserPreference("FONT", "FONT_COLOUR", null, null, Canvas.ITEM_FONT_BRUSH.Color.ToArgb());

            // Misc
            SaveUserPreference("MISC", "HIDE_UNREACHABLE", Canvas.HIDE_UNREACHABLE, null, null);
            SaveUserPreference("MISC", "SHOW_PROPERTIES_TYPE", null, null, (int)Canvas.SHOW_PROPERTIES_TYPE);
            SaveUserPreference("MISC", "KEY_SCROLL_RATE", null, null, Canvas.MOVE_AMOUNT);
        }

        /// <summary>
        /// Deletes all of the user's preference rows and recopies the "_DEFAULT" set. The Canvas
        /// fields in memory keep their current values until LoadUserPreferences runs again.
        /// </summary>
        public static void RestoreUserPreferences()
        {
            // Remove user prefs from SQL
            SqlCommand command = new SqlCommand();
            command.Connection = Connection;
            command.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;
            command.CommandText = "DELETE WorkflowPreferences WHERE USER_CODE = @UserCode";

            command.Connection.Open();
            command.ExecuteNonQuery();
            command.Connection.Close();
            command.Dispose();

            // Insert data from def SQL
            UpdateUserPreferences();
        }

        /// <summary>
        /// Same as RestoreUserPreferences, but copies from the user code in ImportFrom instead of
        /// "_DEFAULT"; if that user has no rows, the current user ends with none.
        /// </summary>
        public static void ImportUserPreferences(string ImportFrom)
        {
            // Remove user prefs from SQL
            SqlCommand command = new SqlCommand();
            command.Connection = Connection;
            command.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;
            command.CommandText = "DELETE WorkflowPreferences WHERE USER_CODE = @UserCode";

            command.Connection.Open();
            command.ExecuteNonQuery();
            command.Connection.Close();
            command.Dispose();

            // Update from import
            UpdateUserPreferences(ImportFrom);

        }

        /// <summary>
        /// Copies every row of ImportFrom into the current user's preferences, skipping each
        /// CATEGORY and PROPERTY pair the user already has, so this never overwrites an existing
        /// value. Inside NOT EXISTS the bare USER_CODE resolves to the inner USR alias, which
        /// limits that check to the current user.
        /// </summary>
        private static void UpdateUserPreferences(string ImportFrom="_DEFAULT")
        {
            // Insert user prefs from def
            SqlCommand prefCommand = new SqlCommand();
            prefCommand.Connection = Connection;
            prefCommand.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;
            prefCommand.Parameters.Add("@ImportFrom", SqlDbType.VarChar, 12).Value = ImportFrom;
            prefCommand.CommandText = @"
INSERT INTO WorkflowPreferences
(USER_CODE, CATEGORY, PROPERTY, BOOL_VALUE, STR_VALUE, INT_VALUE)
(
	SELECT 
		@UserCode,
		DEF.CATEGORY, 
		DEF.PROPERTY, 
		DEF.BOOL_VALUE, 
		DEF.STR_VALUE, 
		DEF.INT_VALUE
	FROM WorkflowPreferences DEF
	WHERE USER_CODE = @ImportFrom
	AND NOT EXISTS 
	(
		SELECT * FROM WorkflowPreferences USR
		WHERE USR.CATEGORY = DEF.CATEGORY
		AND USR.PROPERTY = DEF.PROPERTY
		AND USER_CODE = @UserCode
	)
)";

            prefCommand.Connection.Open();
            prefCommand.ExecuteNonQuery();
            prefCommand.Connection.Close();
            prefCommand.Dispose();
        }

        /// <summary>
        /// Updates one preference row. Each call from SaveUserPreferences supplies exactly one of
        /// the three values, so the other two columns are written as NULL.
        /// </summary>
        private static void SaveUserPreference(string Category, string Property, bool? boolVal, string strVal, int? intVal)
        {
            SqlCommand command = new SqlCommand();
            command.Connection = Connection;
            command.Parameters.Add("@UserCode", SqlDbType.VarChar, 12).Value = UserCode;
            command.Parameters.Add("@Category", SqlDbType.VarChar, 25).Value = Category;
            command.Parameters.Add("@Property", SqlDbType.VarChar, 25).Value = Property;
            // BoolVal is typed TinyInt and starts as DBNull; a supplied bool replaces it.
            command.Parameters.Add("@BoolVal", SqlDbType.TinyInt).Value = DBNull.Value;
            if (boolVal.HasValue)
                command.Parameters["@BoolVal"].Value = boolVal.Value;
            command.Parameters.Add("@StrVal", SqlDbType.VarChar, 100).Value = strVal;
            command.Parameters.Add("@IntVal", SqlDbType.Int).Value = DBNull.Value;
            if (intVal.HasValue)
                command.Parameters["@IntVal"].Value = intVal.Value;

            // A parameter whose Value is null is treated as not supplied rather than as SQL NULL,
            // so a null strVal is replaced with DBNull.Value here.
            foreach (SqlParameter param in command.Parameters)
                if(param.Value == null)
                    param.Value = DBNull.Value;

            command.CommandText = "UPDATE [WorkflowPreferences] SET [BOOL_VALUE]=@BoolVal, [STR_VALUE]=@StrVal, [INT_VALUE]=@IntVal " +
                "WHERE [CATEGORY]=@Category AND [PROPERTY]=@Property AND [USER_CODE]=@UserCode";

            command.Connection.Open();
            command.ExecuteNonQuery();
            command.Connection.Close();
            command.Dispose();
        }
        
        /// <summary>
        /// Gets the first ITEMID starting with the given time item from the TimeItems table.
        /// </summary>
        /// <returns>Returns the ItemID and SCALE_CODE in a Tuple, or a Tuple of nulls
        /// if there is no valid item.</returns>
        public static Tuple<String, String> GetTimeItemInfo(string TimeItem)
        {
            // A null or empty input returns a pair of nulls without querying. Otherwise the input
            // is a prefix: with ITEMIDs "AB2", "AB10" and "ABX" of scale TIME or GEN, "AB" returns
            // "AB10", the lowest in string order. Any "%" or "_" in the input also acts as a LIKE
            // wildcard.
            if (TimeItem == null || TimeItem.Length <= 0)
            {
                return new Tuple<String, String>(null, null);
            }

            // The using blocks dispose the command and connection, which also closes the
            // connection on the return from inside the reader block.
            using (SqlConnection connection = SQLClient.Connection)
            using (SqlCommand command = new SqlCommand("SELECT TOP 1 ITEMID, SCALE_CODE FROM TimeItems WHERE ITEMID LIKE @ItemID + '%' AND (SCALE_CODE = 'TIME' OR SCALE_CODE = 'GEN') ORDER BY ITEMID ASC", connection))
            {
                command.Parameters.Add("@ItemID", SqlDbType.VarChar, 12).Value = TimeItem;
                command.Connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                        return new Tuple<String, String>(
                            reader.GetString("ITEMID", null),
                            reader.GetString("SCALE_CODE", null)
                       );
                }
            }
            return new Tuple<string, string>(null, null);
        }

        /// <summary>
        /// Gets the user account for the given role in the file.
        /// </summary>
        /// <returns>Null if no user code</returns>
        public static string GetFileRole(string FileCode, string Role)
        {
            // A blank file code or role returns null without querying; otherwise the user code
            // from one matching FileRoles row is returned, or null when there is no row or it is
            // NULL.
            if (FileCode == null || FileCode.Trim() == "")
                return null;
            if (Role == null || Role.Trim() == "")
                return null;

            using (SqlConnection connection = SQLClient.Connection)
            using(SqlCommand command = new SqlCommand("SELECT TOP 1 USER_CODE FROM FileRoles WHERE FILE_CODE = @FileCode AND ROLE = @Role", connection))
            {
                command.Parameters.Add("@FileCode", SqlDbType.VarChar, 12).Value = FileCode;
                command.Parameters.Add("@Role", SqlDbType.VarChar, 12).Value = Role;
                command.Connection.Open();
                string userCode = command.ExecuteScalar() as string;
                if (userCode != null)
                    return userCode;
            }
            return null;
        }

        /// <summary>
        /// Returns role names from UserRoles in ascending order; only the first column is read.
        /// </summary>
        internal static List<string> GetAllRoles()
        {
            List<string> roles = new List<string>();
            using (SqlConnection connection = SQLClient.Connection)
            using (SqlCommand command = new SqlCommand("SELECT ROLE, DESCRIPTION FROM UserRoles ORDER BY ROLE ASC", connection))
            {
                command.Connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        roles.Add(reader.GetString(0));
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// One FileRole per FileRoles row of the file, in role order; USER_CODE may be null for a
        /// role nobody fills.
        /// </summary>
        internal static List<FileRole> GetRolesForFile(string FileCode)
        {
            List<FileRole> roles = new List<FileRole>();
            using (SqlConnection connection = SQLClient.Connection)
            using (SqlCommand command = new SqlCommand("SELECT FILE_CODE, ROLE, USER_CODE FROM FileRoles WHERE FILE_CODE = @FileCode ORDER BY ROLE ASC", connection))
            {
                command.Parameters.Add("@FileCode", SqlDbType.VarChar, 12).Value = FileCode;
                command.Connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        roles.Add(new FileRole(reader.GetString("FILE_CODE"), reader.GetString("ROLE"), reader.GetString("USER_CODE", null)));
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// Keeps only roles whose user code, with null read as empty, is empty.
        /// </summary>
        internal static List<FileRole> GetEmptyRolesForFile(string FileCode)
        {
            // The filter runs in memory after the single query made by GetRolesForFile.
            IEnumerable<FileRole> emptyRoles = GetRolesForFile(FileCode).Where(role => ((string)role.UserCode).IsNull("") == "");
            return emptyRoles.ToList();
        }

        /// <summary>
        /// Returns only users with ACTIVE = 1, ordered by USER_CODE; USER_LEVEL goes into Role and
        /// may be null.
        /// </summary>
        internal static List<User> GetActiveUsers()
        {
            List<User> users = new List<User>();

            using (SqlConnection connection = SQLClient.Connection)
            using (SqlCommand command = new SqlCommand("SELECT USER_CODE, USER_NAME, USER_LEVEL FROM Users WHERE ACTIVE = 1 ORDER BY USER_CODE ASC", connection))
            {
                command.Connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        users.Add(new User 
                        {
                            UserCode = reader.GetString("USER_CODE"),
                            UserName = reader.GetString("USER_NAME"),
                            Role = reader.GetString("USER_LEVEL", null)
                        });
                    }
                }
            }

            return users;
        }
    }
}

/*
 * Represents one node of a workflow canvas: its settings, the state it shows in, and its stored
 * row in the items table of a file, profile or template workflow, picked by the canvas's wfType.
 * Items are loaded through SQLClient.LoadItem and written by SaveItem. SaveItem inserts when IDSeq
 * is 0 and updates otherwise, or, when given a positive template code, always inserts a fresh copy
 * into the template items table. After the item row is written, its inputs and comparisons are
 * saved with the new ID, or its comparison rows are deleted when it has none. Each database method
 * opens SQLClient.Connection itself and closes it in a finally block, so none of them can be
 * called while that shared connection is already open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WorkflowManager.Forms;

namespace WorkflowManager.Items
{
    /// <summary>
    /// An item is built in one of three ways: empty, loaded from the database by ID, or new of a
    /// given type. An IDSeq of 0 marks an item that has not been written to the database yet.
    /// </summary>
    public class Item
    {
        // Properties
        public bool EntryItem { get { return WaitType == WaitType.Entry; } }
        /// <summary>
        /// The state is chosen in order: unsaved, then on a file, then unreachable, then potential.
        /// For example, a saved item whose DradevoData has Completed false gives Current, whatever
        /// PathUnreachable holds.
        /// </summary>
        public Canvas.FilterType FilterState
        {
            get
            {
                // A new, unsaved item is always force-viewed, so it stays visible whatever file
                // data or path flag it has.
                if (IDSeq == 0)
                    return Canvas.FilterType.ForceView;
                else if (DradevoData != null)
                {
                    // The ?? only unwraps the nullable struct; the null check above means the
                    // default value is never used here.
                    if ((DradevoData ?? default(DradevoDetails)).Completed)
                        return Canvas.FilterType.Completed;
                    else
                        return Canvas.FilterType.Current;
                }
                else if (this.PathUnreachable)
                    return Canvas.FilterType.Unreachable;
                else
                    return Canvas.FilterType.Potential;
            }
        }
        /// <summary>
        /// Holds the identity of the row that SaveItem inserts into WorkflowTemplateItems when it
        /// is given a positive template code; it is 0 until that insert returns an ID.
        /// </summary>
        public int TempItemID { get { return _tempItemID; } set { _tempItemID = value; } }
        private int _tempItemID;
        public string Subject = "";
        /// <summary>
        /// New items default to the file owner; Owner.Role and Owner.Type are saved to ROLE and
        /// OWNER_TYPE.
        /// </summary>
        public TaskOwner Owner = new TaskOwner(TaskOwner.OwnerType.FileOwner);
        /// <summary>
        /// Each date starts as ItemDate.NONE; SaveItem stores its Type, Offset, OffsetType, Table
        /// and Field in separate columns.
        /// </summary>
        public ItemDate StartDate = ItemDate.NONE;
        public ItemDate DueDate = ItemDate.NONE;
        public ItemDate ReminderDate = ItemDate.NONE;
        public string ReminderTime = "";
        public string Priority = "Normal";
        public string FileStatus = "";
        public string TemplateName = "";
        public DocReviewer DocReviewer = DocReviewer.NONE;
        public string Description = "";

        /// <summary>
        /// Read only by FilterState, and only when the item is saved and has no file data.
        /// </summary>
        public bool PathUnreachable = true;
        public BillingOptions BillingOptions = BillingOptions.NO_BILLING;

        // Member Variables
        public int IDSeq;
        public ItemType Type;
        /// <summary>
        /// Saved as WAIT_FOR_PARENTS; the Entry value is also what makes EntryItem true.
        /// </summary>
        public WaitType WaitType;
        public bool Private = false;
        public int PercentComplete = 0;
        public int TemplateID;
        public bool ShowInOutlook = false;
        public bool Silent = false;
        /// <summary>
        /// Its presence decides whether the item counts as on a file, which drives FilterState,
        /// IsOnFile and the extra Tasks delete in DeleteItem.
        /// </summary>
        public DradevoDetails? DradevoData; // File Workflow Only (Null for others)
        public bool SQLUnreachable;

        /// <summary>
        /// With the Manual default, MaybeExecuteItemInDradeVo sends nothing until this is changed.
        /// </summary>
        public ExecutionType ExecutionType = ExecutionType.Manual;
        
        public Canvas ItemCanvas;
        public InputCollection Inputs;
        public ItemQuestion Question;
        public List<Comparison> Comparisons;

        /// <summary>
        /// Saved into SmallInt columns, so both coordinates must fit the range -32768 to 32767.
        /// </summary>
        public Point Location = new Point();
        public Point StartLocation = new Point();


        // Constructors
        public Item(Canvas canvas) 
        {
            // 0 means this item has no database row yet; the first SaveItem inserts one and stores
            // its identity here.
            IDSeq = 0;
            ItemCanvas = canvas;
        }

        public Item(int IDSeq, Canvas canvas)
        {
            this.IDSeq = IDSeq;
            ItemCanvas = canvas;
            // IDSeq and ItemCanvas are set first because LoadItem passes this item and the canvas
            // to SQLClient.LoadItem to fill the fields from the stored row.
            LoadItem();
        }

        public Item(ItemType Type, Canvas canvas)
        {
            this.IDSeq = 0;
            this.ItemCanvas = canvas;
            this.Type = Type;

            // A new question item starts with the answer labels True and False, which SaveItem
            // writes to QUESTION_TRUE and QUESTION_FALSE.
            if (Type == ItemType.Question)
            {
                Question.True = "True";
                Question.False = "False";
            }
        }

        // Methods
        public DialogResult ShowProperties()
        {
            // The form gets this item itself, and the caller receives the dialog result when it
            // closes.
            ItemPropertiesForm form = new ItemPropertiesForm(this);
            return form.ShowDialog();
        }

        /// <summary>
        /// Asks Dradevo to execute this item when it is current on the file and is not executed by hand.
        /// </summary>
        public void MaybeExecuteItemInDradeVo()
        {
            // Both conditions must hold: the item must be current on the file, which needs saved
            // file data that is not completed, and it must not be manual.
            if (FilterState == Canvas.FilterType.Current && ExecutionType != ExecutionType.Manual)
            {
                // Dradevo is brought to the front before the message is sent, and the message is
                // the three strings WORKFLOW, EXECUTE_ITEM and the item's IDSeq as text.
                MessageComm.BringDradeVoToFront();
                MessageComm.SendToDradeVo(new[] { "WORKFLOW", "EXECUTE_ITEM", IDSeq.ToString() }, true);
            }
        }

        // Execute query to return and set item of specified ID
        public void LoadItem()
        {
            // A template ID of 0 tells SQLClient.LoadItem to load by this item's own IDSeq rather
            // than from a template row.
            SQLClient.LoadItem(this, ItemCanvas, 0);
        }

        // Execute query to return single template to add to canvas
        public void LoadItemFromTemplate(int TempItemID)
        {
            // The parameter hides the TempItemID property, so the argument, not the stored
            // property, is the ID passed on.
            SQLClient.LoadItem(this, ItemCanvas, TempItemID);
        }

        /// <summary>
        /// With TempCode 0, the item is saved into the table of its canvas's workflow type. With
        /// TempCode above 0, a new template copy is always inserted and its ID goes to TempItemID,
        /// while IDSeq is left unchanged.
        /// </summary>
        public void SaveItem(int TempCode = 0)
        {
            SqlCommand command = new SqlCommand();
            // The @ID parameter added next carries the canvas's wfID, which fills the owner column
            // (FILE_CODE, PROF_TYPE or TEMP_CODE) in the non-temp statements.
            command.Connection = SQLClient.Connection;

            // add all the parameters
            command.Parameters.Add("@ID", SqlDbType.VarChar, 12).Value = ItemCanvas.wfID;
            command.Parameters.Add("@Subject", SqlDbType.VarChar, 100).Value = Subject;
            command.Parameters.Add("@ItemType", SqlDbType.Int).Value = (int)Type;
            command.Parameters.Add("@LocationX", SqlDbType.SmallInt).Value = Location.X;
            command.Parameters.Add("@LocationY", SqlDbType.SmallInt).Value = Location.Y;
            command.Parameters.Add("@WaitAll", SqlDbType.TinyInt).Value = (int)WaitType;
            command.Parameters.Add("@StartType", SqlDbType.Int).Value = StartDate.Type;
            // Template copies are always stored as neither entry nor silent items, whatever this
            // item's own flags are.
            if (TempCode <= 0)
            {
                command.Parameters.Add("@EntryItem", SqlDbType.Int).Value = EntryItem;
                command.Parameters.Add("@Silent", SqlDbType.Int).Value = Silent;
            }
            else
            {
                command.Parameters.Add("@EntryItem", SqlDbType.Int).Value = 0;
                command.Parameters.Add("@Silent", SqlDbType.Int).Value = 0;
            }
            command.Parameters.Add("@DueType", SqlDbType.Int).Value = DueDate.Type;
            command.Parameters.Add("@ReminderType", SqlDbType.Int).Value = ReminderDate.Type;
            command.Parameters.Add("@Percent", SqlDbType.Int).Value = PercentComplete;
            command.Parameters.Add("@ShowInOutlook", SqlDbType.TinyInt).Value = ShowInOutlook;
            command.Parameters.Add("@Priority", SqlDbType.VarChar, 20).Value = Priority;
            // Only the owner's Role and Type are stored.
            command.Parameters.Add("@Role", SqlDbType.VarChar, 80).Value = Owner.Role;
            command.Parameters.Add("@OwnerType", SqlDbType.Int).Value = Owner.Type;
            command.Parameters.Add("@StartOffset", SqlDbType.Int).Value = StartDate.Offset;
            command.Parameters.Add("@StartOffsetType", SqlDbType.Int).Value = (int)StartDate.OffsetType;
            command.Parameters.Add("@StartTable", SqlDbType.VarChar, 50).Value = StartDate.Table;
            command.Parameters.Add("@StartField", SqlDbType.VarChar, 50).Value = StartDate.Field;
            command.Parameters.Add("@DueOffset", SqlDbType.Int).Value = DueDate.Offset;
            command.Parameters.Add("@DueOffsetType", SqlDbType.Int).Value = (int)DueDate.OffsetType;
            command.Parameters.Add("@DueTable", SqlDbType.VarChar, 50).Value = DueDate.Table;
            command.Parameters.Add("@DueField", SqlDbType.VarChar, 50).Value = DueDate.Field;
            command.Parameters.Add("@ReminderOffset", SqlDbType.Int).Value = ReminderDate.Offset;
            command.Parameters.Add("@ReminderOffsetType", SqlDbType.Int).Value = (int)ReminderDate.OffsetType;
            command.Parameters.Add("@ReminderTable", SqlDbType.VarChar, 50).Value = ReminderDate.Table;
            command.Parameters.Add("@ReminderField", SqlDbType.VarChar, 50).Value = ReminderDate.Field;
            command.Parameters.Add("@ReminderTime", SqlDbType.VarChar, 10).Value = ReminderTime;
            command.Parameters.Add("@FileStatus", SqlDbType.VarChar, 50).Value = FileStatus;
            command.Parameters.Add("@Description", SqlDbType.Text).Value = Description;
            command.Parameters.Add("@QuestionCaption", SqlDbType.VarChar, 100).Value = Question.Caption;
            command.Parameters.Add("@QuestionMessage", SqlDbType.VarChar, 255).Value = Question.Message;
            command.Parameters.Add("@QuestionTrue", SqlDbType.VarChar, 50).Value = Question.True;
            command.Parameters.Add("@QuestionFalse", SqlDbType.VarChar, 50).Value = Question.False;
            command.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            command.Parameters.Add("@DocReviewerType", SqlDbType.Int).Value = DocReviewer.Type;
            command.Parameters.Add("@DocReviewerRole", SqlDbType.VarChar, 80).Value = DocReviewer.Role;  // 1.2.4.0
            command.Parameters.Add("@Private", SqlDbType.TinyInt).Value = (Private ? 1 : 0);  // 1.2.4.0
            // The time code comes from BillingOptions.TimeItem, so that object must be set even
            // when the item has no billing.
            command.Parameters.Add("@TimeCode", SqlDbType.VarChar, 12).Value = BillingOptions.TimeItem.BillingCode; // 1.2.4.0
            command.Parameters.Add("@BillingType", SqlDbType.Int).Value = (int)BillingOptions.BillingType;  // 1.2.4.0
            command.Parameters.Add("@FeeEarnerType", SqlDbType.Int).Value = (int)BillingOptions.FeeEarner;  // 1.2.4.0
            command.Parameters.Add("@TimesheetUnits", SqlDbType.Int).Value = BillingOptions.TimesheetUnits;  // 1.2.4.0
            
            // replace any nulls with DBnull values, this avoids errors 
            foreach (SqlParameter p in command.Parameters) if (p.Value == null) p.Value = DBNull.Value;
            
            // Columns here and the values in FieldValues pair by position, so adding a field means
            // adding it at the same place in both strings; the trailing spaces keep the
            // concatenated SQL valid.
            string FieldNames = "[SUBJECT], [ITEM_TYPE], [LOCATION_X], [LOCATION_Y], [WAIT_FOR_PARENTS], [ENTRY_ITEM], [SILENT_ITEM], [START_TYPE], [DUE_TYPE], [REMINDER_TYPE], [PERCENT_COMPLETE], [SHOW_IN_OUTLOOK], [PRIORITY], [OWNER_TYPE], [ROLE], [START_OFFSET], [START_OFFSET_TYPE], [START_TABLE], [START_FIELD], [DUE_OFFSET], [DUE_OFFSET_TYPE], [DUE_TABLE], [DUE_FIELD], [REMINDER_OFFSET], [REMINDER_OFFSET_TYPE], [REMINDER_TABLE], [REMINDER_FIELD], [REMINDER_TIME], [TIME_CODE], [FILE_STATUS], [QUESTION_CAPTION], [QUESTION_MESSAGE], [QUESTION_TRUE], [QUESTION_FALSE], [TEMPLATE_ID], [DESCRIPTION], [PRIVATE], [BILLING_TYPE], [FEE_EARNER_TYPE], [TIMESHEET_UNITS], [DOC_REVIEWER_TYPE], [DOC_REVIEWER_ROLE] ";
            string FieldValues = "@Subject, @ItemType, @LocationX, @LocationY, @WaitAll, @EntryItem, @Silent, @StartType, @DueType, @ReminderType, @Percent, @ShowInOutlook, @Priority, @OwnerType, @Role, @StartOffset, @StartOffsetType, @StartTable, @StartField, @DueOffset, @DueOffsetType, @DueTable, @DueField, @ReminderOffset, @ReminderOffsetType, @ReminderTable, @ReminderField, @ReminderTime, @TimeCode, @FileStatus, @QuestionCaption, @QuestionMessage, @QuestionTrue, @QuestionFalse, @TemplateID, @Description, @Private, @BillingType, @FeeEarnerType, @TimesheetUnits, @DocReviewerType, @DocReviewerRole ";
            // ITEM_TYPE is not in this SET list, so an update never changes a saved item's type;
            // the type is written only on insert.
            string FieldFullNames = "[SUBJECT]=@Subject, [LOCATION_X]=@LocationX, [LOCATION_Y]=@LocationY, [WAIT_FOR_PARENTS]=@WaitAll, [START_TYPE]=@StartType, [ENTRY_ITEM]=@EntryItem, [SILENT_ITEM]=@Silent, [DUE_TYPE]=@DueType, [REMINDER_TYPE]=@ReminderType, [PERCENT_COMPLETE]=@Percent, [SHOW_IN_OUTLOOK]=@ShowInOutlook, [PRIORITY]=@Priority, [OWNER_TYPE]=@OwnerType, [ROLE]=@Role, [START_OFFSET]=@StartOffset, [START_OFFSET_TYPE]=@StartOffsetType, [START_TABLE]=@StartTable, [START_FIELD]=@StartField, [DUE_OFFSET]=@DueOffset, [DUE_OFFSET_TYPE]=@DueOffsetType, [DUE_TABLE]=@DueTable, [DUE_FIELD]=@DueField, [REMINDER_OFFSET]=@ReminderOffset, [REMINDER_OFFSET_TYPE]=@ReminderOffsetType, [REMINDER_TABLE]=@ReminderTable, [REMINDER_FIELD]=@ReminderField, [REMINDER_TIME]=@ReminderTime, [TIME_CODE]=@TimeCode, [FILE_STATUS]=@FileStatus, [QUESTION_CAPTION]=@QuestionCaption, [QUESTION_MESSAGE]=@QuestionMessage, [QUESTION_TRUE]=@QuestionTrue, [QUESTION_FALSE]=@QuestionFalse, [TEMPLATE_ID]=@TemplateID, [DESCRIPTION]=@Description, [PRIVATE]=@Private, [BILLING_TYPE]=@BillingType, [FEE_EARNER_TYPE]=@FeeEarnerType, [TIMESHEET_UNITS]=@TimesheetUnits, [DOC_REVIEWER_TYPE]=@DocReviewerType, [DOC_REVIEWER_ROLE]=@DocReviewerRole ";
            
            // Temp items are only INSERTED because they can be created to many different temp workflows by the user
            // Template code is used for previewing templates
            if (TempCode > 0)
            {
                // TempItemID is reset before the insert, so if no ID comes back it stays 0 and the
                // child saves below are skipped.
                this.TempItemID = 0;
                command.Parameters.Add("@TempCode", SqlDbType.Int).Value = TempCode;
                // TEMP_CODE takes the TempCode argument here, not the canvas's wfID.
                command.CommandText = "INSERT INTO [WorkflowTemplateItems]( [TEMP_CODE], " + FieldNames + ") VALUES ( @TempCode, " + FieldValues + "); SELECT SCOPE_IDENTITY()";
                
                // Opening the shared connection throws if it is already open.
                command.Connection.Open();
                try
                {
                    // ExecuteScalar returns the new ID of the Row
                    object returnValue = command.ExecuteScalar();
                    // SCOPE_IDENTITY returns a SQL numeric value that arrives as a decimal, so it
                    // is unboxed to decimal before being cast to int.
                    if (returnValue != null)
                        this.TempItemID = (int)(decimal)returnValue;
                }
                finally
                {
                    command.Connection.Close();
                    command.Dispose();
                }
                
                // Inputs and comparisons are saved against the new template row's ID, so they are
                // written only once the insert has produced one.
                if (this.TempItemID > 0)
                {
                    if (Inputs != null) {
                        foreach (Input inp in this.Inputs)
                            inp.SaveInput(this.TempItemID);
                    }
                    // When there are no comparisons, DeleteComparison runs instead, keyed on IDSeq
                    // and the canvas's workflow type.
                    if (Comparisons != null && Comparisons.Count > 0)
                    {
                        foreach (Comparison compare in this.Comparisons)
                            compare.SaveComparison(this.TempItemID);
                    }
                    else
                        DeleteComparison();
                }
            }
            else // TempCode == 0
            {
                // The workflow type picks the table and its owner column; the three cases differ
                // only in those names.
                switch (ItemCanvas.wfType)
                {
                    case Canvas.WorkflowType.File:
                        // An IDSeq of 0 means insert and read back the identity; otherwise the
                        // existing row with that IDSeq is updated.
                        if (IDSeq == 0)
                            command.CommandText = "INSERT INTO [WorkflowFileItems]( [FILE_CODE], " + FieldNames + ") VALUES ( @ID, " + FieldValues + "); SELECT SCOPE_IDENTITY()";
                        else
                        {
                            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                            // The update also rewrites the owner column with the current wfID,
                            // along with every field in FieldFullNames.
                            command.CommandText = "UPDATE [WorkflowFileItems] SET [FILE_CODE] = @ID, " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                        }
                        break;
                    case Canvas.WorkflowType.Profile:
                        if (IDSeq == 0)
                            command.CommandText = "INSERT INTO [WorkflowProfileItems]( [PROF_TYPE], " + FieldNames + ") VALUES ( @ID, " + FieldValues + "); SELECT SCOPE_IDENTITY()";
                        else
                        {
                            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                            command.CommandText = "UPDATE [WorkflowProfileItems] SET [PROF_TYPE] = @ID, " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                        }
                        break;
                    case Canvas.WorkflowType.Template:
                        if (IDSeq == 0)
                            command.CommandText = "INSERT INTO [WorkflowTemplateItems]( [TEMP_CODE], " + FieldNames + ") VALUES ( @ID, " + FieldValues + "); SELECT SCOPE_IDENTITY()";
                        else
                        {
                            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                            command.CommandText = "UPDATE [WorkflowTemplateItems] SET [TEMP_CODE] = @ID, " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                        }
                        break;
                }
                
                // The shared connection is opened only for the ExecuteScalar call and is closed in
                // finally, even when the statement throws.
                command.Connection.Open();
                try
                {
                    // ExecuteScalar returns the new ID of the Row
                    object returnValue = command.ExecuteScalar();
                    // An UPDATE returns no result set, so ExecuteScalar gives null and IDSeq keeps
                    // its value; only an INSERT sets it.
                    if (returnValue != null)
                        IDSeq = (int)(decimal)returnValue;
                }
                finally
                {
                    command.Connection.Close();
                    command.Dispose();
                }

                // Inputs
                if (Inputs != null) {
                    // Inputs are saved after the item row, so a newly inserted item already has
                    // its IDSeq when they are written.
                    foreach (Input inp in Inputs)
                        inp.SaveInput(0);
                }
                
                // Every comparison is saved in turn; with a null or empty list, DeleteComparison
                // removes the stored rows instead, so removing the last comparison is also saved
                // to the database.
                if (Comparisons != null && Comparisons.Count > 0)
                {                
                    // Comparison(s)
                    foreach (Comparison compare in Comparisons)
                        compare.SaveComparison(0);
                }
                else
                    DeleteComparison();                    
            }
        }
        
        /// <summary>
        /// Deletes every comparison row whose ITEM_IDSEQ equals this item's IDSeq, in the
        /// comparisons table that matches the canvas's workflow type.
        /// </summary>
        private void DeleteComparison()
        {
            string TableName = "";
            switch (ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    TableName = "WorkflowFileComparisons";
                    break;
                case Canvas.WorkflowType.Profile:
                    TableName = "WorkflowProfileComparisons";
                    break;
                case Canvas.WorkflowType.Template:
                    TableName = "WorkflowTemplateComparisons";
                    break;
                // Canvases of any other workflow type have no comparisons table, so nothing is
                // run.
                default:
                    return;
            }
                    
            using (SqlCommand command = new SqlCommand())
            {
                //Add Parameter
                command.Connection = SQLClient.Connection;
                // The item's IDSeq is the key, so for an unsaved item the delete targets
                // ITEM_IDSEQ 0.
                command.Parameters.Add("@ItemID", SqlDbType.Int).Value = IDSeq;

                command.CommandText = "DELETE FROM " + TableName + " WHERE ITEM_IDSEQ = @ItemID";

                command.Connection.Open();
                try
                {
                    command.ExecuteNonQuery();
                }
                finally
                {
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Writes only LOCATION_X and LOCATION_Y to the row with this item's IDSeq, so the item
        /// must already be saved; the other fields are left as stored.
        /// </summary>
        public void SaveItemLocation()
        {            
            SqlCommand command = new SqlCommand();
            command.Connection = SQLClient.Connection;
            
            // add all the parameters
            command.Parameters.Add("@LocationX", SqlDbType.SmallInt).Value = Location.X;
            command.Parameters.Add("@LocationY", SqlDbType.SmallInt).Value = Location.Y;
            
            // replace any nulls with DBnull values, this avoids errors 
            foreach (SqlParameter p in command.Parameters) if (p.Value == null) p.Value = DBNull.Value;
            
            string FieldFullNames = "[LOCATION_X]=@LocationX, [LOCATION_Y]=@LocationY ";
            // Each case adds @IDSeq and picks the items table that matches the canvas's workflow
            // type.
            switch (ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                    command.CommandText = "UPDATE [WorkflowFileItems] SET " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Profile:
                    command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                    command.CommandText = "UPDATE [WorkflowProfileItems] SET " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Template:
                    command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                    command.CommandText = "UPDATE [WorkflowTemplateItems] SET " + FieldFullNames + "WHERE IDSEQ = @IDSeq";
                    break;
            }

            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }
        }
                
        /// <summary>
        /// Removes the item's row from its workflow table. On a file workflow, the same batch also
        /// deletes the task with the item's TaskID.
        /// </summary>
        public void DeleteItem()
        {
            // The Outlook item is removed first, and only for items on a file whose file data has
            // ShowInOutlook set.
            if ((DradevoData != null) && ((DradevoData ?? default(DradevoDetails)).ShowInOutlook))
                OutlookClient.DeleteOutlookItem((DradevoData ?? default(DradevoDetails)), true);

            SqlCommand command = new SqlCommand();
            command.Connection = SQLClient.Connection;

            // add all the parameters
            command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
            // Without file data, TaskID is sent as NULL; in the file workflow batch, TASKID = NULL
            // matches no row, so only the item row is deleted.
            if (DradevoData != null)
                command.Parameters.Add("@TaskID", SqlDbType.Int).Value = (DradevoData ?? default(DradevoDetails)).TaskID;
            else
                command.Parameters.Add("@TaskID", SqlDbType.Int).Value = DBNull.Value;

            switch (ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    // Two statements run in one batch: the task is deleted before the workflow
                    // item.
                    command.CommandText = "DELETE [Tasks] WHERE TASKID = @TaskID DELETE [WorkflowFileItems] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Profile:
                    command.CommandText = "DELETE [WorkflowProfileItems] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Template:
                    command.CommandText = "DELETE [WorkflowTemplateItems] WHERE IDSEQ = @IDSeq";
                    break;
            }
            
            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }
        }

        /// <summary>
        /// Determines if this item has a parent. Useful for drawing centering.
        /// </summary>
        public bool HasParent()
        {
            // The canvas decides this, so the result depends on the links it holds rather than on
            // any field of this item.
            return (ItemCanvas.HasParent(this));
        }


        public override string ToString()
        {
            return Subject;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two objects of exactly type Item are equal when their IDSeq, Type and Subject all match;
        /// any other object is compared with the base Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The check is on the exact runtime type, so an object of a subclass of Item never
            // matches here.
            if (obj != null && obj.GetType() == typeof(Item))
            {
                Item item = (Item)obj;
                return (item.IDSeq == IDSeq
                    && item.Type == Type
                    && item.Subject == Subject);
            }
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Automatic items, and items on a canvas whose workflow type is None, cannot be entry
        /// items; every other item can.
        /// </summary>
        public bool CanBeEntry()
        {
            if (Type == ItemType.Automatic)
                return false;
            if (ItemCanvas.wfType == Canvas.WorkflowType.None)
                return false;
            return true;
        }

        public bool IsOnFile()
        {
            // True exactly when DradevoData is set.
            return DradevoData != null ? true : false;
        }

        /// <summary>
        /// Builds the label and value rows for a preview. For example, a Document item with no
        /// billing gives four rows: Priority, a blank row, Document with the template name, and
        /// Description.
        /// </summary>
        public List<Tuple<string, string>> GetPropertyPreviewBody()
        {
            List<Tuple<string, string>> infoList = new List<Tuple<string, string>>();

            // Add Billing Info
            if (this.BillingOptions.TimeItem.TimeScaleType != TimeScaleType.None)
                infoList.Add(new Tuple<string, string>("Billing", this.BillingOptions.ToString()));

            // Add Priority
            infoList.Add(new Tuple<string, string>("Priority", Priority));

            // The empty pair splits the general rows from the type-specific row and the
            // description.
            infoList.Add(new Tuple<string, string>("", ""));

            switch (Type)
            {
                case ItemType.Input:
                    // A new Input item has no Inputs collection yet, and so nothing to list.
                    if (Inputs != null)
                        foreach (Input i in Inputs)
                            infoList.Add(new Tuple<string, string>("Input", i.TableName + " - " + i.FieldName));
                    break;
                case ItemType.Document:
                    infoList.Add(new Tuple<string, string>("Document", TemplateName));
                    break;
                case ItemType.Question:
                    infoList.Add(new Tuple<string, string>("Question", Question.Message));
                    break;
                case ItemType.Comparison:
                    // Only the first comparison's left table and field are shown, however many
                    // comparisons the item has.
                    if (Comparisons != null && Comparisons.Count > 0)
                        infoList.Add(new Tuple<string, string>("Comparison", Comparisons[0].LeftTable1 + " - " + Comparisons[0].LeftField1));
                    break;
            }

            // The description is always the last row, even when it is empty.
            infoList.Add(new Tuple<string, string>("Description", Description));

            return infoList;
        }
    }
}

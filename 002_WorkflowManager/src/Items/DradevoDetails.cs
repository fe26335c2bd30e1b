/*
 * Holds the fields of one task row and writes them back with SaveDetails, an UPDATE on the Tasks
 * table keyed by TaskID. Because this is a struct, each copy carries its own values, and
 * SaveDetails saves the copy it is called on. Booleans are stored in TinyInt columns as 1 or 0,
 * and nullable dates with no value or null strings are stored as NULL.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.SqlClient;

namespace WorkflowManager.Items
{
    public struct DradevoDetails
    {
        /// <summary>
        /// Used only in the WHERE clause. SaveDetails never inserts, so a TaskID with no matching
        /// row results in zero rows changed.
        /// </summary>
        public int TaskID;
        public string Owner;
        public string Role;
        public string Subject;
        public DateTime? StartDate;
        public DateTime? ReminderDate;
        public DateTime? DueDate;
        public bool Completed;
        public DateTime? CompleteDate;

        /// <summary>
        /// Stored as text of up to 10 characters, separately from ReminderDate.
        /// </summary>
        public string ReminderTime;
        public int PercentComplete;
        public string Priority;
        public string Notes;
        public string FileStatus;
        public string TaskStatus;
        public bool Private;
        public string OutlookID;
        public bool ShowInOutlook;
        public int DocID;

        public void SaveDetails()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLClient.Connection;

            cmd.Parameters.Add("@ID", SqlDbType.Int).Value = TaskID;
            cmd.Parameters.Add("@Owner", SqlDbType.VarChar, 12).Value = Owner;
            cmd.Parameters.Add("@Role", SqlDbType.VarChar, 80).Value = Role;
            cmd.Parameters.Add("@Subject", SqlDbType.VarChar, 100).Value = Subject;
            // A nullable date with no value boxes to null here; the loop below then turns it into
            // DBNull.
            cmd.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = StartDate;
            cmd.Parameters.Add("@DueDate", SqlDbType.DateTime).Value = DueDate;
            cmd.Parameters.Add("@ReminderDate", SqlDbType.DateTime).Value = ReminderDate;
            // Booleans map to 1 or 0 for the TinyInt columns, e.g. Completed true stores Done = 1.
            cmd.Parameters.Add("@Complete", SqlDbType.TinyInt).Value = Completed ? 1 : 0;
            cmd.Parameters.Add("@CompleteDate", SqlDbType.DateTime).Value = CompleteDate;
            cmd.Parameters.Add("@ReminderTime", SqlDbType.VarChar, 10).Value = ReminderTime;
            cmd.Parameters.Add("@Percent", SqlDbType.Int).Value = PercentComplete;
            cmd.Parameters.Add("@Priority", SqlDbType.VarChar, 20).Value = Priority;
            cmd.Parameters.Add("@Notes", SqlDbType.Text).Value = Notes;
            cmd.Parameters.Add("@FileStatus", SqlDbType.VarChar, 50).Value = FileStatus;
            cmd.Parameters.Add("@TaskStatus", SqlDbType.VarChar, 50).Value = TaskStatus;
            cmd.Parameters.Add("@Private", SqlDbType.TinyInt).Value = Private ? 1 : 0;
            cmd.Parameters.Add("@DocID", SqlDbType.Int).Value = DocID;
            cmd.Parameters.Add("@EntryID", SqlDbType.VarChar, 141).Value = OutlookID;
            cmd.Parameters.Add("@ShowInOutlook", SqlDbType.TinyInt).Value = ShowInOutlook ? 1 : 0;

            foreach (SqlParameter param in cmd.Parameters)
                if (param.Value == null)
                    param.Value = DBNull.Value;

            // Every listed column is overwritten, so fields left unset in the struct clear the
            // values stored in the row.
            cmd.CommandText = "UPDATE [Tasks] SET [User_Code]=@Owner,[Subject]=@Subject, [StartDate]=@StartDate, [DueDate]=@DueDate, [Done]=@Complete, [ReminderDate]=@ReminderDate, [ReminderTime]=@ReminderTime, [COMPLETED_DATE]=@CompleteDate, [PercentComplete]=@Percent, [Priority]=@Priority, [Role]=@Role, [Notes]=@Notes, [FILE_STATUS]=@FileStatus, [STATUS]=@TaskStatus, [PRIVATE]=@Private, [Doc_ID]=@DocID, [SHOW_IN_OUTLOOK]=@ShowInOutlook, [ENTRYID]=@EntryID WHERE [TaskID] = @ID ";

            // The connection is opened for this call only, and closed even if the update throws.
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }
    }
}

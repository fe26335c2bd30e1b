/*
 * Holds one input an item asks for: its target table and field, type, label, description, required
 * flag, and a default that is either text or a date rule. It persists the input to SQL Server in
 * the same way Comparison does. A positive ID loads through SQLClient, while an IDSeq of zero or
 * less means unsaved, so the input is inserted and its new identity read back. The canvas's
 * workflow type picks the File, Profile or Template table, and a positive template item ID copies
 * the input into the template table instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace WorkflowManager.Items
{
    public class Input
    {

        /// <summary>
        /// Zero or below marks an unsaved input; InputCollection.GetTempIDSeq hands out negative
        /// values for these.
        /// </summary>
        public int IDSeq;
        public Item item;
        public string TableName;
        public string FieldName;
        public string FieldType;
        public string DefaultString;
        /// <summary>
        /// Starts as the shared NONE instance rather than null, so SaveInput can read its members
        /// directly.
        /// </summary>
        public InputDate DefaultDate = InputDate.NONE;
        public string Label;
        public string Description;
        public bool Required;

        /// <summary>
        /// Text takes precedence whenever DefaultString.IsNull("") gives anything but an empty
        /// string. Otherwise the date rule is returned, even when it is NONE.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                if (DefaultString.IsNull("") != "")
                    return DefaultString;
                return DefaultDate;
            }
        }
                
        
        public Input(int ID, Item item)
        {
            this.IDSeq = ID;
            this.item = item;

            // Only a positive ID loads from the database; with zero or less the fields stay unset
            // until the caller fills them.
            if (IDSeq > 0)
                SQLClient.LoadInput(this, item.ItemCanvas);

        }

        /// <summary>
        /// The copy is built through the constructor, so a positive IDSeq first loads the row from
        /// the database. The initializer then overwrites those loaded values with this object's
        /// values, so the clone matches the in-memory state. It also keeps IDSeq, which means
        /// saving the clone updates the same row.
        /// </summary>
        public Input Clone() {
            return new Input(IDSeq, item)
            {
                TableName = TableName,
                FieldName = FieldName,
                FieldType = FieldType,
                DefaultDate = DefaultDate,
                DefaultString = DefaultString,
                Label = Label,
                Description = Description,
                Required = Required
            };
        }

        /// <summary>
        /// IDSeq is reset to zero before loading from the template input, so a later save inserts a
        /// new row rather than updating the template's row.
        /// </summary>
        public void ImportInput(int TempInputID, Item item) {
            IDSeq = 0;
            this.item = item;
            SQLClient.LoadTemplateInput(this, item.ItemCanvas, TempInputID);
        }

        /// <summary>
        /// With TempItemID above zero, that value replaces the item's ID and the input is inserted
        /// into the template table. No identity is read back in that case, and IDSeq is left
        /// unchanged.
        /// </summary>
        public void SaveInput(int TempItemID = 0)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLClient.Connection;


            cmd.Parameters.Add("@ItemID", SqlDbType.Int).Value = item.IDSeq;
            cmd.Parameters.Add("@Table", SqlDbType.VarChar, 100).Value = TableName;
            cmd.Parameters.Add("@Field", SqlDbType.VarChar, 100).Value = FieldName;
            cmd.Parameters.Add("@Label", SqlDbType.VarChar, 100).Value = Label;
            cmd.Parameters.Add("@Description", SqlDbType.VarChar, 255).Value = Description;
            cmd.Parameters.Add("@Required", SqlDbType.TinyInt).Value = Required ? 1: 0;
            cmd.Parameters.Add("@FieldType", SqlDbType.VarChar, 50).Value = FieldType;

            // The five DefaultDate columns are always written, even when DefaultString holds the
            // default; the offset unit is cast to its integer value.
            cmd.Parameters.Add("@DefaultDateType", SqlDbType.TinyInt).Value = DefaultDate.Type;
            cmd.Parameters.Add("@DefaultDateTable", SqlDbType.VarChar, 100).Value = DefaultDate.Table;
            cmd.Parameters.Add("@DefaultDateField", SqlDbType.VarChar, 100).Value = DefaultDate.Field;
            cmd.Parameters.Add("@DefaultDateOffset", SqlDbType.Int).Value = DefaultDate.Offset;
            cmd.Parameters.Add("@DefaultDateOffsetType", SqlDbType.Int).Value = (int)DefaultDate.OffsetType;
            cmd.Parameters.Add("@DefaultText", SqlDbType.VarChar, 100).Value = DefaultString;

            // A parameter whose Value is null counts as not supplied, so null strings go out as
            // DBNull to store SQL NULL.
            foreach (SqlParameter param in cmd.Parameters)
                if (param.Value == null)
                    param.Value = DBNull.Value;

            string cols = "[ITEM_IDSEQ], [TABLE], [FIELD], [LABEL], [DESCRIPTION], [REQUIRED], [FIELD_TYPE], [DEFAULT_DATE_TYPE], [DEFAULT_DATE_TABLE], [DEFAULT_DATE_FIELD], [DEFAULT_DATE_OFFSET], [DEFAULT_DATE_OFFSET_TYPE], [DEFAULT_TEXT] ";
            string vals = "@ItemID, @Table, @Field, @Label, @Description, @Required, @FieldType, @DefaultDateType, @DefaultDateTable, @DefaultDateField, @DefaultDateOffset, @DefaultDateOffsetType, @DefaultText ";
            // Unlike cols, sets leaves out ITEM_IDSEQ, so an update keeps the input attached to
            // the item it was first saved under.
            string sets = "[TABLE]=@Table, [FIELD]=@Field, [LABEL]=@Label, [DESCRIPTION]=@Description, [REQUIRED]=@Required, [FIELD_TYPE]=@FieldType, [DEFAULT_DATE_TYPE]=@DefaultDateType, [DEFAULT_DATE_TABLE]=@DefaultDateTable, [DEFAULT_DATE_FIELD]=@DefaultDateField, [DEFAULT_DATE_OFFSET]=@DefaultDateOffset, [DEFAULT_DATE_OFFSET_TYPE]=@DefaultDateOffsetType, [DEFAULT_TEXT]=@DefaultText ";

            if (TempItemID > 0)
            {
                // Looked up by name, so this step does not depend on the order of the parameters.
                cmd.Parameters["@ItemID"].Value = TempItemID;
                cmd.CommandText = "INSERT INTO [WorkflowTemplateInputs](" + cols + ") VALUES (" + vals + ")";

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
                return;
            }

            switch (item.ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    // An insert appends SELECT SCOPE_IDENTITY() to return the new key, while an
                    // update adds @IDSeq for its WHERE clause.
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowFileInputs](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowFileInputs] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
                case Canvas.WorkflowType.Profile:
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowProfileInputs](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowProfileInputs] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
                case Canvas.WorkflowType.Template:
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowTemplateInputs](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowTemplateInputs] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
            }

            cmd.Connection.Open();
            try
            {
                // An insert returns the identity as a boxed decimal, hence the unboxing to decimal
                // before the int cast. An update returns null, so IDSeq is kept.
                object ret = cmd.ExecuteScalar();

                if (ret != null)
                    IDSeq = (int)(decimal)ret;
            }
            finally
            {
                // The method opens the connection itself, and closing it in finally leaves it
                // closed even if the command throws.
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Removes the row matching IDSeq from the table picked by the workflow type, as in
        /// SaveInput.
        /// </summary>
        public void DeleteInput()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLClient.Connection;

            cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;

            switch (item.ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    cmd.CommandText = "DELETE [WorkflowFileInputs] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Profile:
                    cmd.CommandText = "DELETE [WorkflowProfileInputs] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Template:
                    cmd.CommandText = "DELETE [WorkflowTemplateInputs] WHERE IDSEQ = @IDSeq";
                    break;
            }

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

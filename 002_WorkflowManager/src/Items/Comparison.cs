/*
 * Holds one comparison rule attached to a workflow item and moves it to and from SQL Server. Each
 * side of the rule is built from up to two table fields, each with a negation flag, plus a
 * constant, and the sides are joined by an operator. The constructor loads the row through
 * SQLClient when given a positive ID. SaveComparison inserts or updates the row in the table
 * chosen by the canvas's workflow type and stores any new identity in IDSeq, and DeleteComparison
 * removes the row by IDSeq. A positive template item ID instead copies the rule into the template
 * table.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace WorkflowManager.Items
{
    public class Comparison
    {
        /// <summary>
        /// Stored as its integer value in the OPERATOR column, so reordering these members changes
        /// the meaning of rows already saved.
        /// </summary>
        public enum OperationType
        {
            LessThan,
            LessThanEqual,
            Equal,
            GreaterThanEqual,
            GreaterThan
        }

        /// <summary>
        /// Database key. Zero or below means the rule is not saved yet, so the next save inserts
        /// rather than updates.
        /// </summary>
        public int IDSeq;
        /// <summary>
        /// The owning item: its IDSeq fills ITEM_IDSEQ, and its canvas decides which table is used.
        /// </summary>
        public Item item;
        public OperationType Operation;
        public string FieldType;

        /// <summary>
        /// Each Neg flag is written to the matching bit SIGN column.
        /// </summary>
        public bool LeftField1Neg;
        public string LeftTable1;
        public string LeftField1;

        public bool LeftField2Neg;
        public string LeftTable2;
        public string LeftField2;

        public string LeftConstant;

        public bool RightField1Neg;
        public string RightTable1;
        public string RightField1;

        public bool RightField2Neg;
        public string RightTable2;
        public string RightField2;

        public string RightConstant;

        /// <summary>
        /// Only a positive ID loads from the database; otherwise the fields keep their defaults
        /// until the caller sets them.
        /// </summary>
        public Comparison(int ID, Item item)
        {
            this.IDSeq = ID;
            this.item = item;

            if (IDSeq > 0)
                SQLClient.LoadComparison(this, item.ItemCanvas);
        }

        /// <summary>
        /// IDSeq is reset to zero before loading from the template rule, so a later save inserts a
        /// new row instead of updating the template's row.
        /// </summary>
        public void ImportComparison(int TempComparisonID, Item item) {
            IDSeq = 0;  
            this.item = item;
            SQLClient.LoadTemplateComparison(this, item.ItemCanvas, TempComparisonID);
        }

        /// <summary>
        /// With TempItemID above zero, that value replaces the item's ID and the row goes into the
        /// template table. No identity is read back in that case, so IDSeq is left unchanged.
        /// </summary>
        public void SaveComparison(int TempItemID = 0)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLClient.Connection;

            cmd.Parameters.Add("@ItemID", SqlDbType.Int).Value = item.IDSeq;

            cmd.Parameters.Add("@Operation", SqlDbType.Int).Value = (int)Operation;
            cmd.Parameters.Add("@FieldType", SqlDbType.VarChar, 50).Value = FieldType;

            cmd.Parameters.Add("@LeftField1Sign", SqlDbType.Bit).Value = LeftField1Neg;
            cmd.Parameters.Add("@LeftTable1", SqlDbType.VarChar, 50).Value = LeftTable1;
            cmd.Parameters.Add("@LeftField1", SqlDbType.VarChar, 50).Value = LeftField1;

            cmd.Parameters.Add("@LeftField2Sign", SqlDbType.Bit).Value = LeftField2Neg;
            cmd.Parameters.Add("@LeftTable2", SqlDbType.VarChar, 50).Value = LeftTable2;
            cmd.Parameters.Add("@LeftField2", SqlDbType.VarChar, 50).Value = LeftField2;

            cmd.Parameters.Add("@LeftConstant", SqlDbType.VarChar, 255).Value = LeftConstant;

            cmd.Parameters.Add("@RightField1Sign", SqlDbType.Bit).Value = RightField1Neg;
            cmd.Parameters.Add("@RightTable1", SqlDbType.VarChar, 50).Value = RightTable1;
            cmd.Parameters.Add("@RightField1", SqlDbType.VarChar, 50).Value = RightField1;

            cmd.Parameters.Add("@RightField2Sign", SqlDbType.Bit).Value = RightField2Neg;
            cmd.Parameters.Add("@RightTable2", SqlDbType.VarChar, 50).Value = RightTable2;
            cmd.Parameters.Add("@RightField2", SqlDbType.VarChar, 50).Value = RightField2;

            cmd.Parameters.Add("@RightConstant", SqlDbType.VarChar, 255).Value = RightConstant;

            // A parameter whose Value is null is treated by ADO.NET as not supplied, so null
            // strings are swapped for DBNull to store SQL NULL.
            foreach (SqlParameter param in cmd.Parameters)
                if (param.Value == null)
                    param.Value = DBNull.Value;

            // cols, vals and sets must name the same columns in the same order as the parameters.
            // Here sets also includes ITEM_IDSEQ, so an update rewrites the owning item too.
            string cols = "[ITEM_IDSEQ], [OPERATOR], [FIELD_TYPE], [LEFT_SIGN_1], [LEFT_TABLE_1], [LEFT_FIELD_1], [LEFT_SIGN_2], [LEFT_TABLE_2], [LEFT_FIELD_2], [LEFT_CONSTANT], [RIGHT_SIGN_1], [RIGHT_TABLE_1], [RIGHT_FIELD_1], [RIGHT_SIGN_2], [RIGHT_TABLE_2], [RIGHT_FIELD_2], [RIGHT_CONSTANT] ";
            string vals = "@ItemID, @Operation, @FieldType, @LeftField1Sign, @LeftTable1, @LeftField1, @LeftField2Sign, @LeftTable2, @LeftField2, @LeftConstant, @RightField1Sign, @RightTable1, @RightField1, @RightField2Sign, @RightTable2, @RightField2, @RightConstant ";
            string sets = "[ITEM_IDSEQ]=@ItemID, [OPERATOR]=@Operation, [FIELD_TYPE]=@FieldType, [LEFT_SIGN_1]=@LeftField1Sign, [LEFT_TABLE_1]=@LeftTable1, [LEFT_FIELD_1]=@LeftField1, [LEFT_SIGN_2]=@LeftField2Sign, [LEFT_TABLE_2]=@LeftTable2, [LEFT_FIELD_2]=@LeftField2, [LEFT_CONSTANT]=@LeftConstant, [RIGHT_SIGN_1]=@RightField1Sign, [RIGHT_TABLE_1]=@RightTable1, [RIGHT_FIELD_1]=@RightField1, [RIGHT_SIGN_2]=@RightField2Sign, [RIGHT_TABLE_2]=@RightTable2, [RIGHT_FIELD_2]=@RightField2, [RIGHT_CONSTANT]=@RightConstant ";

            if (TempItemID > 0)
            {
                // Index 0 is @ItemID only because it is the first parameter added above;
                // reordering the Add calls would overwrite a different value.
                cmd.Parameters[0].Value = TempItemID;
                cmd.CommandText = "INSERT INTO [WorkflowTemplateComparisons](" + cols + ") VALUES (" + vals + ")";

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
                    // An insert appends SELECT SCOPE_IDENTITY() so the new key comes back in the
                    // same batch. An update adds @IDSeq for its WHERE clause instead.
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowFileComparisons](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowFileComparisons] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
                case Canvas.WorkflowType.Profile:
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowProfileComparisons](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowProfileComparisons] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
                case Canvas.WorkflowType.Template:
                    if (IDSeq <= 0)
                        cmd.CommandText = "INSERT INTO [WorkflowTemplateComparisons](" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()";
                    else
                    {
                        cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                        cmd.CommandText = "UPDATE [WorkflowTemplateComparisons] SET " + sets + "WHERE IDSEQ = @IDSeq";
                    }
                    break;
            }

            cmd.Connection.Open();
            try
            {
                // After an insert, ExecuteScalar returns the identity as a boxed decimal, since
                // SCOPE_IDENTITY is numeric; that is why it is unboxed as decimal before the int
                // cast, e.g. 42m becomes 42. An UPDATE returns no result set, so ret is null and
                // IDSeq stays as it was.
                object ret = cmd.ExecuteScalar();

                if (ret != null)
                    IDSeq = (int)(decimal)ret;
            }
            finally
            {
                // Each method opens SQLClient.Connection itself, so closing in finally leaves it
                // closed even when the command throws.
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// The table is chosen by workflow type in the same way as in SaveComparison, and the row
        /// is matched by IDSeq alone.
        /// </summary>
        public void DeleteComparison()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLClient.Connection;

            cmd.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;

            switch (item.ItemCanvas.wfType)
            {
                case Canvas.WorkflowType.File:
                    cmd.CommandText = "DELETE [WorkflowFileComparisons] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Profile:
                    cmd.CommandText = "DELETE [WorkflowProfileComparisons] WHERE IDSEQ = @IDSeq";
                    break;
                case Canvas.WorkflowType.Template:
                    cmd.CommandText = "DELETE [WorkflowTemplateComparisons] WHERE IDSEQ = @IDSeq";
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

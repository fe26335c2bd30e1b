/*
 * Holds a workflow template's name, description and profile type, loaded by key through SQLClient
 * or built new with key 0. SaveTemplate inserts a row when the key is 0 and takes the new
 * identity, otherwise it updates the row with that key.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace WorkflowManager.Items {
	public class Template {
		public int IDSeq; //primary key
		public string Name;
		public string Description;
		public string ProfType;
		
		// general constructor
		public Template(int IDSeq) {
			this.IDSeq = IDSeq;
			LoadTemplate();
		}

		// new constructor
		public Template(string Name, string Description, string ProfType) {
			IDSeq = 0;
			this.Name = Name;
			this.Description = Description;
			this.ProfType = ProfType;
		}

		// load from database
		public void LoadTemplate() {
			SQLClient.LoadTemplate(this);
		}

		// save to database
		public void SaveTemplate() {
			// create sql command
			SqlCommand command = new SqlCommand();
			command.Connection = SQLClient.Connection;

			// assign parameter values
			command.Parameters.Add("@Name", SqlDbType.VarChar, 50).Value = Name;
			command.Parameters.Add("@Description", SqlDbType.VarChar, 2000).Value = Description;
			command.Parameters.Add("@ProfType", SqlDbType.VarChar, 12).Value = ProfType;

			// Null and empty strings both become NULL in the database, so the two cannot be told
			// apart after saving.
			foreach (SqlParameter param in command.Parameters)
				if (param.Value == null || param.Value.ToString() == "")
					param.Value = DBNull.Value;

			// columns to be saved
			string dbColumns = "[NAME], [DESCRIPTION], [PROF_TYPE] ";
			string dbParams = "@Name, @Description, @ProfType ";
			string dbUpdate = "[NAME]=@Name, [DESCRIPTION]=@Description, [PROF_TYPE]=@ProfType ";

			// Zero marks an unsaved template, and the insert batch returns the new key through
			// SELECT SCOPE_IDENTITY().
			if (IDSeq == 0)
				command.CommandText = "INSERT INTO [WorkflowTemplates]( " + dbColumns + ") VALUES ( " + dbParams + "); SELECT SCOPE_IDENTITY()";
			else {
				command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
				command.CommandText = "UPDATE [WorkflowTemplates] SET " + dbUpdate + "WHERE IDSEQ = @IDSeq";                
			}

            command.Connection.Open();
            try
            {
                object returnVal = command.ExecuteScalar();
                if (returnVal != null) {
                    // The update batch returns no result set, so returnVal is null and IDSeq stays
                    // unchanged.
                    IDSeq = (int) (decimal) returnVal; // cast object to decimal, then to int... don't ask
                }
            }
            finally
            {
                // Closing in finally leaves the shared connection closed even when the command
                // throws.
                command.Connection.Close();
                command.Dispose();
            }
		}
	}
}

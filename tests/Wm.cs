using WorkflowManager;

namespace Tests
{
    /// <summary>Points the Workflow Manager at the SQL Server stand-in, as the host's start arguments do.</summary>
    static class Wm
    {
        public static void Connect(SqlServerFixture db)
        {
            SQLClient.Server = db.DataSource;
            SQLClient.Database = SqlServerFixture.Database;
            SQLClient.Login = "sa";
            SQLClient.UserCode = "ADMIN";
            SQLClient.Password = "";
        }
    }
}

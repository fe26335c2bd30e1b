/*
 * Checks the arguments passed by the host application and compares the host's version with a
 * minimum. If both checks pass, it stores the host window handle and database connection details
 * and runs the main form with the start message. If either check fails, it shows a message box and
 * exits without opening any window.
 */
using System;
using System.Windows.Forms;

namespace WorkflowManager {
    static class Program {
        static String StartMessage = "";
        static string MinDradeVoVersion = "2.1.4.8";

        [STAThread]
        static void Main(string[] args) {
            bool validStartup = true;
            // The host must pass exactly nine arguments in a fixed order: "dradevo", version,
            // window handle, server, database, login, user code, password, start message.
            if (args.Length == 9 && args[0] == "dradevo") {
                if (ParseVersion(args[1]) >= ParseVersion(MinDradeVoVersion)) {
                    MessageComm.SetDradeVoHandle(Int32.Parse(args[2]));
                    SQLClient.Server = args[3];
                    SQLClient.Database = args[4];
                    SQLClient.Login = args[5];
                    SQLClient.UserCode = args[6];
                    SQLClient.Password = args[7];
                    StartMessage = args[8];
                } else {
                    MessageBox.Show(string.Format("DradeVo must be at least version {0} to open this version of Workflow Manager", MinDradeVoVersion));
                    validStartup = false;
                }
            } else {
                MessageBox.Show("Workflow Manager must be opened from within Dradevo.");
                validStartup = false;
            }

            // These rendering settings must be applied before the first form is created, so they
            // run just ahead of constructing frmMain.
            if (validStartup) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmMain(StartMessage));
            }
        }

        private static Version ParseVersion(string versionString) {
            return new Version(versionString);
        }
    }
}

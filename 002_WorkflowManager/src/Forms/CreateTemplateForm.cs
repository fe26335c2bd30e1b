using System;
using System.Data;
using System.Windows.Forms;

namespace WorkflowManager.Forms
{
    /// <summary>
    /// Asks for the name, description and profile of a new template. The caller reads txtName,
    /// txtDescription and cboProfType after OK and saves the template itself.
    /// </summary>
    public partial class CreateTemplateForm : Form
    {
        public CreateTemplateForm()
        {
            InitializeComponent();

            FillProfiles(cboProfType);
        }

        /// <summary>
        /// Lists the active matter profiles, with a blank first row for a template that has no profile.
        /// </summary>
        internal static void FillProfiles(ComboBox cboProfType)
        {
            DataTable profiles = SQLClient.SQLSelect("SELECT PROF_TYPE, DESCRIPTION FROM MatterProfiles WHERE ACTIVE = 1", SQLClient.Connection);
            DataRow none = profiles.NewRow();
            none["PROF_TYPE"] = "";
            none["DESCRIPTION"] = "(No Profile)";
            profiles.Rows.InsertAt(none, 0);

            cboProfType.DisplayMember = "DESCRIPTION";
            cboProfType.ValueMember = "PROF_TYPE";
            cboProfType.DataSource = profiles;
        }
    }
}

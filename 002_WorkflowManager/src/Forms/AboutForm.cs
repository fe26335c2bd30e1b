/*
 * Shows the application's product name and version in a fixed dialog that OK closes.
 */
using System;
using System.Windows.Forms;

namespace WorkflowManager.Forms
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            lblName.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
        }
    }
}

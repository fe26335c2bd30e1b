namespace WorkflowManager.ImportExport.Models
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Header of a template file, read on its own by GetExportInfo before the full file is loaded.
    /// </summary>
    public class ExportInfo
    {
        private bool _checked;
        private bool _valid;
        private string _error;

        /// <remarks/>
        public string Name
        {
            get; set;
        }

        /// <remarks/>
        public string Description
        {
            get; set;
        }

        /// <remarks/>
        public string Date
        {
            get; set;
        }

        /// <remarks/>
        public string MinVersion
        {
            get; set;
        }

        /// <summary>
        /// Determines if this export file is valid on this system.
        /// </summary>
        /// <returns><c>true</c> if this file can be imported, otherwise <c>false</c>.</returns>
        public bool Valid
        {
            get { this.checkValidity(); return this._valid; }
        }

        /// <summary>
        /// Gets the error message to be displayed if this export is not a valid file on this system.
        /// </summary>
        /// <returns>The error message to be displayed.</returns>
        public string ErrorMessage
        {
            get { this.checkValidity(); return this._error; }
        }

        /// <summary>
        /// The result is cached, but _checked is never set here, so the comparison runs on every
        /// read of Valid or ErrorMessage. A missing or malformed MinVersion makes new Version
        /// throw.
        /// </summary>
        private void checkValidity()
        {
            // No need to validate twice.
            if (this._checked)
            {
                return;
            }

            // Check our version number against the file's minimum.
            Version v1 = new Version(Application.ProductVersion);
            Version v2 = new Version(this.MinVersion);

            if (v2 <= v1)
            {
                this._valid = true;
                this._error = null;
            }
            else
            {
                this._valid = false;
                this._error = string.Format("Workflow Manager version {0} or greater is required to import this template.", v2);
            }
        }
    }
}

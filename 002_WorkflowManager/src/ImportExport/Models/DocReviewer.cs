/*
 * Holds an exported document reviewer and renders it as display text.
 */
namespace WorkflowManager.ImportExport.Models
{
    public class DocReviewer
    {
        /// <remarks/>
        public WorkflowManager.Items.DocReviewer.ReviewerType Type
        {
            get; set;
        }

        /// <remarks/>
        public string Role
        {
            get; set;
        }

        /// <summary>
        /// SpecificRole puts the role name in quotes; for example, role Partner gives 'Partner'
        /// Role. Enum values without a case show as Unknown.
        /// </summary>
        public override string ToString()
        {
            switch (this.Type)
            {
                case WorkflowManager.Items.DocReviewer.ReviewerType.None:
                    return "None";
                case WorkflowManager.Items.DocReviewer.ReviewerType.FileOwner:
                    return "File Owner";
                case WorkflowManager.Items.DocReviewer.ReviewerType.FileManager:
                    return "File Manager";
                case WorkflowManager.Items.DocReviewer.ReviewerType.SpecificRole:
                    return string.Format("'{0}' Role", this.Role);
                default:
                    return "Unknown";
            }
        }
    }
}

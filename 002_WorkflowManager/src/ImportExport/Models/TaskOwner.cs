/*
 * Models an exported owner type and optional role name. A role is mapped through the role actions
 * only when the type is SpecificRole.
 */
namespace WorkflowManager.ImportExport.Models
{
    public class TaskOwner
    {
        /// <remarks/>
        public WorkflowManager.Items.TaskOwner.OwnerType Type
        {
            get; set;
        }

        /// <remarks/>
        public string Role
        {
            get; set;
        }

        public TaskOwner()
        {
        }

        public TaskOwner(WorkflowManager.Items.TaskOwner owner)
        {
            this.Type = owner.Type;
            this.Role = owner.Role;
        }
    }
}

/*
 * Four fee earner choices, CurrentUser to FileManager, valued 0 to 3.
 */
namespace WorkflowManager.Items
{
    public enum FeeEarnerType
    {
        CurrentUser,
        TaskOwner,
        FileOwner,
        FileManager
    }
}

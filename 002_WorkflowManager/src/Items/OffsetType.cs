/*
 * Three offset units, Days, Weeks and Months, valued 0 to 2.
 */
namespace WorkflowManager.Items
{
    public enum OffsetType
    {
        Days,
        Weeks,
        Months
    }
}

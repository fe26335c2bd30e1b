/*
 * Two billing choices, Clock and TimeSheet, valued 0 and 1.
 */
namespace WorkflowManager.Items
{
    public enum BillingType
    {
        Clock,
        TimeSheet
    }
}

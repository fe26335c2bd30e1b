namespace WorkflowManager.Items
{
    /// <summary>
    /// Whether Dradevo is asked to execute an item as soon as it is current on the file.
    /// </summary>
    public enum ExecutionType
    {
        Manual,
        Automatic
    }
}

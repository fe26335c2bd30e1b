namespace WorkflowManager.Items
{
    /// <summary>
    /// When an item is added to the file. Stored as a tinyint in WAIT_FOR_PARENTS; NULL reads as Any.
    /// </summary>
    public enum WaitType
    {
        Any,
        All,
        AllReachable,
        Entry
    }
}

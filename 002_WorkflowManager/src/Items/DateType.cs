namespace WorkflowManager.Items
{
    /// <summary>
    /// What a date is counted from. Stored as an int (a tinyint for input defaults); NULL reads as None.
    /// </summary>
    public enum DateType
    {
        None,
        Added,
        Parent_Start,
        Parent_Due,
        Parent_Complete,
        Field
    }
}

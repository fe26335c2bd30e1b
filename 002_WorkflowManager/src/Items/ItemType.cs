namespace WorkflowManager.Items
{
    /// <summary>
    /// Kind of workflow step, in the palette's order. Stored as an int in ITEM_TYPE.
    /// </summary>
    public enum ItemType
    {
        Basic,
        Input,
        Document,
        Question,
        Comparison,
        Automatic
    }
}

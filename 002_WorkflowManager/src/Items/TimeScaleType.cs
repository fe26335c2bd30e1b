namespace WorkflowManager.Items
{
    /// <summary>
    /// Derived from TimeItems.SCALE_CODE: no code is None, "TIME" is Time, any other scale is Other.
    /// </summary>
    public enum TimeScaleType
    {
        None,
        Time,
        Other
    }
}

namespace WorkflowManager.Items
{
    /// <summary>
    /// The question a Question item asks, and the labels of its two answers.
    /// </summary>
    public struct ItemQuestion
    {
        public string Caption;
        public string Message;
        public string True;
        public string False;
    }
}

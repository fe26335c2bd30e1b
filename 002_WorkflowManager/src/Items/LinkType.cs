/*
 * Three link kinds, Standard, True and False, valued 0 to 2.
 */
namespace WorkflowManager.Items
{
    public enum LinkType
    {
        Standard,
        True,
        False
    }
}

/*
 * Lets boolean XML elements hold the enum names True or False, converting them to and from bool.
 */
namespace WorkflowManager.ImportExport.Models
{
    public enum BooleanHack
    {
        True,
        False
    }

    public static class BooleanHackExtensions
    {
        public static bool ToBoolean(BooleanHack value)
        {
            // Every value other than True converts to false.
            return value == BooleanHack.True;
        }

        public static BooleanHack FromBoolean(bool value)
        {
            return value ? BooleanHack.True : BooleanHack.False;
        }
    }
}

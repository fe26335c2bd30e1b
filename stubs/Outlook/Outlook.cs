// Compile-time stand-in for the Outlook interop library (Microsoft.Office.Interop.Outlook) and the Redemption
// library: only the types and members that OutlookClient.cs uses. Outlook is started by COM, which does not exist
// here, so nothing creates these at run time (OutlookClient.OutlookConnect fails and the Outlook sync is skipped).

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olTaskItem }

    public enum OlDefaultFolders { olFolderTasks }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4 }

    public interface Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
    }

    public interface NameSpace
    {
        object GetItemFromID(string EntryIDItem, object EntryIDStore = null);
        Recipient CreateRecipient(string RecipientName);
        object GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType);
    }

    public interface Recipient
    {
    }
}

namespace Redemption
{
    /// <summary>Wraps an Outlook task item; its members are reached late-bound through Item.</summary>
    public class SafeTaskItem
    {
        public dynamic Item { get; set; }
        public string Body { get; set; }
    }

    /// <summary>Wraps an Outlook folder; its members are reached late-bound through Item.</summary>
    public class MAPIFolder
    {
        public dynamic Item { get; set; }
    }
}

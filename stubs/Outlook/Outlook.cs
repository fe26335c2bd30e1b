// Compile-time stand-in for the Outlook interop library (Microsoft.Office.Interop.Outlook) and the Redemption
// library: only the types and members that OutlookClient.cs uses. Outlook is started by COM, which does not exist
// here, so nothing creates these at run time (OutlookClient.OutlookConnect fails and the Outlook sync is skipped).
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olTaskItem = 3 }

    public enum OlDefaultFolders { olFolderTasks = 13 }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4 }

    [ComImport, Guid("00063001-0000-0000-C000-000000000046")]
    public interface Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
    }

    [ComImport, Guid("00063002-0000-0000-C000-000000000046")]
    public interface NameSpace
    {
        object GetItemFromID(string EntryIDItem, object EntryIDStore = null);
        Recipient CreateRecipient(string RecipientName);
        object GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType);
    }

    [ComImport, Guid("00063045-0000-0000-C000-000000000046")]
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

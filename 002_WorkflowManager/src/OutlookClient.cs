/*
 * Keeps task details in step between the application's items and Outlook task items, working
 * through Redemption wrappers around Outlook interop objects. LoadOutlookItem copies a linked
 * Outlook task into an item's DradevoDetails and saves both. SaveOutlookItem writes details to an
 * existing or new task and returns its EntryID. DeleteOutlookItem removes the linked task, and
 * HasOutlookAccess checks whether an owner's tasks can be reached. Each Outlook operation first
 * calls OutlookConnect, so the MAPI namespace is fetched fresh each time, and the Users table's
 * OUTLOOK_NAME decides between the current user's own tasks and another person's shared task
 * folder.
 */
using System;
using System.Data;
using System.Windows.Forms;

using WorkflowManager.Items;

using Microsoft.Office.Interop.Outlook;
using Application = System.Windows.Forms.Application;

namespace WorkflowManager
{
    class OutlookClient
    {
        /// <summary>
        /// Static state shared by every method. Each method assigns oTask and oFolder itself before
        /// using them, so it does not depend on what an earlier call left there.
        /// </summary>
        private static Microsoft.Office.Interop.Outlook.Application oApp;
        private static NameSpace oNS;
        private static Redemption.SafeTaskItem oTask;
        private static Redemption.MAPIFolder oFolder;

        #region Load details to and from DB and Outlook

        public static void LoadOutlookItems(ItemCollection items)
        {
            foreach (Item item in items)
                LoadOutlookItem(item);
        }

        public static void LoadOutlookItem(Item item)
        {
            // The checks run left to right, so DradevoData.Value is read only when it exists, and
            // OutlookConnect runs only for items that actually have an Outlook ID.
            if (item.ShowInOutlook && item.DradevoData != null && item.DradevoData.Value.OutlookID != null && item.DradevoData.Value.OutlookID != "" && OutlookConnect())
            {
                try
                {
                    oTask = new Redemption.SafeTaskItem();
                    oTask.Item = oNS.GetItemFromID(item.DradevoData.Value.OutlookID);

                    DradevoDetails details = item.DradevoData.Value;

                    details.Subject = oTask.Item.Subject;
                    details.Notes = oTask.Body;
                    details.PercentComplete = oTask.Item.PercentComplete;
                    // This importance-to-priority mapping must stay the mirror of the switch in
                    // SaveOutlookItem so that a priority survives a round trip. Any unexpected
                    // value reads as "Normal".
                    switch ((int)oTask.Item.Importance)
                    {
                        case 0:
                            details.Priority = "Low";
                            break;
                        case 1:
                            details.Priority = "Normal";
                            break;
                        case 2:
                            details.Priority = "High";
                            break;
                        default:
                            details.Priority = "Normal";
                            break;
                    }
                    // There is no default case, so a status outside 0–4 leaves TaskStatus
                    // unchanged.
                    switch ((int)oTask.Item.Status)
                    {
                        case 0:
                            details.TaskStatus = "Not Started";
                            break;
                        case 1:
                            details.TaskStatus = "In Progress";
                            break;
                        case 2:
                            details.TaskStatus = "Completed";
                            break;
                        case 3:
                            // SaveOutlookItem writes both waiting names as the same Outlook
                            // status, so reading back cannot tell them apart. Keeping the stored
                            // name preserves the user's choice; only another earlier status
                            // becomes "Waiting on Someone".
                            if (details.TaskStatus != "Waiting on Someone" && details.TaskStatus != "Waiting for Something")
                                details.TaskStatus = "Waiting on Someone";
                            break;
                        case 4:
                            details.TaskStatus = "Deferred";
                            break;
                    }
                    // The code uses this date as its marker for "no date": SaveOutlookItem writes
                    // it for a null date, and it is read back here as null.
                    if (oTask.Item.StartDate == new System.DateTime(4501, 1, 1))
                        details.StartDate = null;
                    else
                        details.StartDate = oTask.Item.StartDate;
                    if (oTask.Item.DueDate == new System.DateTime(4501, 1, 1))
                        details.DueDate = null;
                    else
                        details.DueDate = oTask.Item.DueDate;

                    // The item's own fields are refreshed from the details so both copies match
                    // before the saves below.
                    item.Subject = details.Subject;
                    item.Description = details.Notes;
                    item.Priority = details.Priority;

                    // The details are assigned back to DradevoData before saving, because editing the
                    // copy taken from Value does not change the item by itself.
                    item.DradevoData = details;

                    item.DradevoData.Value.SaveDetails();
                    item.SaveItem(0);
                }
                catch
                {
                    DradevoDetails details = item.DradevoData.Value;
                    details.ShowInOutlook = false;

                    item.DradevoData = details;
                }
            }
        }

        public static string SaveOutlookItem(DradevoDetails details)
        {
            bool bFoundID = false;
            bool bFolderSuccess = true;
            string strReturnID;

            string OutlookID = details.OutlookID;

            if (OutlookConnect())
            {
                // Opening the existing task is tried first. If it fails, bFoundID stays false and
                // the loop below creates a new task instead.
                if (OutlookID != null && OutlookID != "")
                {
                    try
                    {
                        oTask = new Redemption.SafeTaskItem();
                        oTask.Item = oNS.GetItemFromID(OutlookID);
                        bFoundID = true;
                    }
                    catch { }
                }

                // Single quotes are doubled so the owner code stays inside the SQL string literal.
                // The code then reads Rows[0] as it stands, expecting the owner to have a row.
                string ownerCode = (details.Owner ?? "").Replace("'", "''");
                DataTable OutlookData = SQLClient.SQLSelect("SELECT OUTLOOK_NAME, USER_NAME FROM Users WHERE USER_CODE = '" + ownerCode + "'", SQLClient.Connection, "");
                // A null OUTLOOK_NAME becomes "", so the Trim check below treats null and blank
                // the same way.
                string strUser = OutlookData.Rows[0].Field<string>(0) ?? "";

                // This loop allows at most one retry. Trace: an existing ID opens, but writing to
                // it throws; the catch clears bFoundID and the next pass creates a new task. If
                // that pass also throws, the message is shown and the loop ends.
                do
                {
                    try
                    {
                        if (!bFoundID)
                        {
                            if (strUser.Trim() == "")
                            {
                                // For another owner with no OUTLOOK_NAME, no task is made: the
                                // lines below then throw and end the loop with the message.
                                oTask = null;
                                if (details.Owner.ToUpper() == SQLClient.UserCode.ToUpper())
                                {
                                    try
                                    {
                                        oTask = new Redemption.SafeTaskItem();
                                        oTask.Item = oApp.CreateItem(OlItemType.olTaskItem);
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                // With an OUTLOOK_NAME set, the new task is added to that person's
                                // shared default task folder, which needs permission to reach
                                // their tasks.
                                Recipient oRec = oNS.CreateRecipient(strUser);
                                oFolder = new Redemption.MAPIFolder();
                                oFolder.Item = oNS.GetSharedDefaultFolder(oRec, OlDefaultFolders.olFolderTasks);
                                oTask = new Redemption.SafeTaskItem();
                                oTask.Item = oFolder.Item.Items.Add(OlItemType.olTaskItem);
                            }
                        }

                        // The fields are written in the same way for a found task and a new one,
                        // so updating an existing task overwrites all of these values.
                        oTask.Item.Subject = details.Subject;
                        oTask.Body = details.Notes;
                        oTask.Item.PercentComplete = (int)details.PercentComplete;

                        switch (details.Priority)
                        {
                            case "Low":
                                oTask.Item.Importance = OlImportance.olImportanceLow;
                                break;
                            case "Normal":
                                oTask.Item.Importance = OlImportance.olImportanceNormal;
                                break;
                            case "High":
                                oTask.Item.Importance = OlImportance.olImportanceHigh;
                                break;
                            default:
                                oTask.Item.Importance = OlImportance.olImportanceNormal;
                                break;
                        }

                        // Unknown or null status names fall to Not Started. Both waiting names
                        // collapse to one Outlook status, which is why LoadOutlookItem keeps the
                        // stored waiting name.
                        switch (details.TaskStatus)
                        {
                            case "Not Started":
                                oTask.Item.Status = OlTaskStatus.olTaskNotStarted;
                                break;
                            case "In Progress":
                                oTask.Item.Status = OlTaskStatus.olTaskInProgress;
                                break;
                            case "Completed":
                                oTask.Item.Status = OlTaskStatus.olTaskComplete;
                                break;
                            case "Waiting on Someone":
                                oTask.Item.Status = OlTaskStatus.olTaskWaiting;
                                break;
                            case "Waiting for Something":
                                oTask.Item.Status = OlTaskStatus.olTaskWaiting;
                                break;
                            case "Deferred":
                                oTask.Item.Status = OlTaskStatus.olTaskDeferred;
                                break;
                            default:
                                oTask.Item.Status = OlTaskStatus.olTaskNotStarted;
                                break;
                        }

                        // A null date is written as the marker date that LoadOutlookItem turns
                        // back into null.
                        if (details.StartDate != null)
                            oTask.Item.StartDate = (DateTime)details.StartDate;
                        else
                            oTask.Item.StartDate = new System.DateTime(4501, 1, 1);

                        if (details.DueDate != null)
                            oTask.Item.DueDate = (DateTime)details.DueDate;
                        else
                            oTask.Item.DueDate = new System.DateTime(4501, 1, 1);


                        if (details.ReminderDate != null)
                        {
                            // The date part comes from ReminderDate as year-month-day, and
                            // ReminderTime is appended after a space, so the time of day comes
                            // only from ReminderTime. A ReminderTime that DateTime.Parse cannot
                            // read throws, and that exception goes to the retry catch below.
                            System.DateTime rdTest = DateTime.Parse(details.ReminderDate.Value.Year + "-" + details.ReminderDate.Value.Month + "-" + details.ReminderDate.Value.Day + " " + details.ReminderTime);
                            oTask.Item.ReminderSet = true;
                            oTask.Item.ReminderTime = rdTest;
                        }
                        else
                            oTask.Item.ReminderSet = false;

                        oTask.Item.Save();


                        bFolderSuccess = false;
                        // EntryID is read only after Save, because a new Outlook item gets its
                        // EntryID when it is saved.
                        strReturnID = oTask.Item.EntryID;
                        return strReturnID;
                    }
                    catch (System.Exception)
                    {
                        // A first failure on a found task turns into a retry with a new task. A
                        // failure while creating a new task shows the message and stops the loop.
                        if (bFoundID)
                            bFoundID = false;
                        else
                        {
                            bFolderSuccess = false;
                            MessageBox.Show("Unable to create task in Outlook.\r\nCheck that you have permission to access " + strUser + "'s tasks in Outlook.");
                        }
                    }
                } while (bFolderSuccess);
            }

            // Reached when OutlookConnect fails or after the error message, so null means no task
            // was written.
            return null;
        }

        public static bool DeleteOutlookItem(DradevoDetails details, bool bConfirm)
        {
            Boolean DeleteRequired = true;

            // No connection, no ID, or an ID that no longer resolves all end in a false return
            // without a message.
            if (OutlookConnect() && details.OutlookID != null && details.OutlookID != "")
            {
                oFolder = new Redemption.MAPIFolder();
                oTask = new Redemption.SafeTaskItem();
                try
                {
                    oTask.Item = oNS.GetItemFromID(details.OutlookID);
                }
                catch
                {
                    DeleteRequired = false;
                }
                // When bConfirm is false the task is deleted without asking. A "No" answer falls
                // through to the false return.
                if (DeleteRequired)
                    if (!bConfirm || MessageBox.Show("Task: " + details.Subject + "\r\n\r\nThis task is tied to a task item in " + details.Owner + "'s task pad in Outlook.\r\nDo you want to delete this task in Outlook?", "Delete Outlook Item", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            oTask.Item.Delete();
                            return true;
                        }
                        catch
                        {
                            MessageBox.Show("Error deleting item in Outlook.");
                            return false;
                        }
                    }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when a task item can be created where SaveOutlookItem would create
        /// one: in the current user's own tasks when OUTLOOK_NAME is blank, or otherwise in the
        /// named user's shared task folder.
        /// </summary>
        public static bool HasOutlookAccess(string UserCode)
        {
            if (OutlookConnect())
            {
                string safeUserCode = (UserCode ?? "").Replace("'", "''");
                DataTable OutlookData = SQLClient.SQLSelect("SELECT OUTLOOK_NAME, USER_NAME FROM Users WHERE USER_CODE = '" + safeUserCode + "'", SQLClient.Connection, "");

                // Unlike SaveOutlookItem, a null OUTLOOK_NAME is kept as null here, so both null
                // and "" are checked below.
                string strUser = OutlookData.Rows[0].Field<string>(0);

                if (strUser == "" || strUser == null)
                {
                    try
                    {
                        // Without an OUTLOOK_NAME, only the current user counts as reachable. As in
                        // SaveOutlookItem, the comparison ignores case.
                        if (UserCode.ToUpper() == SQLClient.UserCode.ToUpper())
                        {
                            oTask = new Redemption.SafeTaskItem();
                            oTask.Item = oApp.CreateItem(OlItemType.olTaskItem);
                            return true;
                        }
                        else
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        // These are the same steps SaveOutlookItem uses to add a task to another
                        // user's folder. Any exception, such as missing permission, makes the
                        // check return false.
                        Recipient oRec = oNS.CreateRecipient(strUser);
                        oFolder = new Redemption.MAPIFolder();
                        oFolder.Item = oNS.GetSharedDefaultFolder(oRec, OlDefaultFolders.olFolderTasks);
                        oTask = new Redemption.SafeTaskItem();
                        oTask.Item = oFolder.Item.Items.Add(OlItemType.olTaskItem);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            else
                return false;
        }
        #endregion

        #region Connection To Outlook
        /// <summary>
        /// Each call drops the old MAPI namespace and fetches a new one. The Outlook application
        /// object is created once and then reused, until it fails to give a namespace (Outlook was
        /// closed), when the next call creates it again.
        /// </summary>
        public static bool OutlookConnect()
        {
            bool bReturn = false;
            try
            {
                oNS = null;
            }
            catch { }

            try
            {
                // If CreateInstance throws, the outer catch leaves oApp null and the method
                // returns false.
                if (oApp == null)
                    oApp = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));

                try
                {
                    oNS = oApp.GetNamespace("MAPI");
                    bReturn = true;
                }
                catch
                {
                    oApp = null;
                }
            }
            catch { }

            return bReturn;
        }
        #endregion

    }

}

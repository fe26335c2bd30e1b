/*
 * Turns a deserialized Export into live items and links on a target canvas, applying the caller's
 * role, time-code and status mappings along the way. Convert drives the whole run: it builds fresh
 * output lists, converts every exported item, then every link, and finally assigns both lists to
 * the canvas. Links must come after items, because ConvertLink finds each end among the already
 * converted items by its export ID. The three action dictionaries are read-only lookups keyed by
 * the original text as it appears in the export.
 */
namespace WorkflowManager.ImportExport
{
    using System.Collections.Generic;
    using System.Linq;

    using WorkflowManager.ImportExport.Models;
    using WorkflowManager.Items;

    using Item = WorkflowManager.Items.Item;

    public class ImportConverter
    {
        private Export export;
        /// <summary>
        /// These mappings come from the caller and are keyed by the exact original role, code or
        /// status. Looking up a key the caller did not supply throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, RoleAction> roleActions;
        private Dictionary<string, TimeAction> timeActions;
        private Dictionary<string, StatusAction> statusActions;

        /// <summary>
        /// Rebuilt on each Convert call. ConvertLink searches it, so it must hold every item before
        /// any link is converted.
        /// </summary>
        private ItemCollection convertedItems;
        private List<Items.Link> convertedLinks;

        /// <summary>
        /// Gets or sets the underlying canvas that imported workflows are placed on.
        /// </summary>
        /// <remarks>
        /// Every imported item and link will use this property's value as their own underlying canvas.
        /// </remarks>
        public Canvas Canvas { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportConverter"/> class.
        /// </summary>
        /// <param name="canvas">The target canvas to place converted objects on.</param>
        /// <param name="export">The export objects being imported.</param>
        /// <param name="roleActions">The actions that are to be taken for each role.</param>
        /// <param name="timeActions">The actions that are to be taken for each time code.</param>
        /// <param name="statusActions">The actions that are to be taken for each file status.</param>
        public ImportConverter(Canvas canvas, Export export, Dictionary<string, RoleAction> roleActions, Dictionary<string, TimeAction> timeActions, Dictionary<string, StatusAction> statusActions)
        {
            this.Canvas = canvas;
            this.export = export;

            this.roleActions = roleActions;
            this.timeActions = timeActions;
            this.statusActions = statusActions;
        }

        public void Convert()
        {
            // Initialize outputs.
            this.convertedItems = new ItemCollection();
            this.convertedLinks = new List<Items.Link>();

            // Convert items.
            foreach (var item in this.export.Item)
            {
                // Each converted item keeps its export ID in TempItemID, so links can be wired up
                // afterwards.
                this.convertedItems.Add(this.ConvertItem(item));
            }

            // Convert links.
            foreach (Models.Link link in this.export.Link)
            {
                this.convertedLinks.Add(this.ConvertLink(link));
            }

            // Both lists are assigned only after every item and link has converted. An exception
            // part way through leaves the canvas's Items and Links untouched.
            this.Canvas.Items = this.convertedItems;
            this.Canvas.Links = this.convertedLinks;
        }

        /// <summary>
        /// Copies one exported item's plain fields onto a new canvas item. The owner, billing,
        /// status and type-specific parts are delegated to the other Convert methods, which apply
        /// the action mappings.
        /// </summary>
        private Item ConvertItem(Models.Item import)
        {
            Item to = new Item(import.Type, this.Canvas);           // Declare new item.

            to.TempItemID = import.ID;
            to.Location = import.LocationPoint;                     // Set position of item.
            to.Subject = import.Subject;                            // Set the subject.

            // An entry item takes WaitType.Entry and ignores WaitAll. Only non-entry items use the
            // exported wait type.
            to.WaitType = import.Entry ? WaitType.Entry : import.WaitAll;

            to.StartDate = import.StartDate.ToItemDate();           // Set start date.
            to.DueDate = import.DueDate.ToItemDate();               // Set due date.

            to.Priority = import.Priority;

            to.Private = import.Private;                            // Set the privacy state.

            to.Description = Extensions.ToWindowsLineEndings(import.Description); // Set the description.

            to.ShowInOutlook = import.Outlook.ShowInOutlook;                // Show in Outlook?
            to.ReminderDate = import.Outlook.ReminderDate.ToItemDate();     // Set the reminder date.
            to.ReminderTime = import.Outlook.ReminderTime;                  // Set the reminder time.

            to.Silent = import.Silent;                              // Set whether to silent skip.

            // Convert owner.
            to.Owner = this.ConvertOwner(import.Owner);

            // Convert time code and billing options.
            to.BillingOptions = this.ConvertBillingOptions(import.BillingOptions);

            // Convert file status.
            to.FileStatus = this.ConvertFileStatus(import.FileStatus);

            // If a condition, copy the comparisons, otherwise copy the input and question properties.
            switch (import.Type)
            {
                // Comparison and Automatic items share one layout: the export holds one Comparison
                // element per item, wrapped here in a one-element list. Item types not named in
                // this switch get no comparison, input or question data.
                case ItemType.Comparison:
                case ItemType.Automatic:
                    // Always have one comparison item.
                    to.Comparisons = new List<Items.Comparison> { this.ConvertComparison(import.Comparison, to) };
                    break;

                case ItemType.Input:
                    // Input items may have no inputs; ConvertInputs turns an absent array into an
                    // empty collection.
                    to.Inputs = this.ConvertInputs(to, import.Input);
                    break;

                case ItemType.Question:
                    to.Question = this.ConvertQuestion(import.Question);
                    break;
            }

            return to;
        }

        /// <summary>
        /// Maps a status through statusActions. Null or empty means no status, and an excluded
        /// status also becomes null; otherwise the mapped NewStatus is returned. For example,
        /// 'Open' included with NewStatus 'Active' gives 'Active'.
        /// </summary>
        private string ConvertFileStatus(string status)
        {
            if (status == null || status == "")
            {
                return null;
            }

            // A non-empty status with no entry in the dictionary throws KeyNotFoundException and
            // aborts the conversion.
            StatusAction action = this.statusActions[status];
            if (!action.Include)
            {
                return null;
            }
            else
            {
                return action.NewStatus;
            }
        }

        /// <summary>
        /// Parent and Child hold export item IDs. First throws InvalidOperationException when no
        /// converted item carries that ID, so a link to an item absent from the export aborts
        /// Convert.
        /// </summary>
        private Items.Link ConvertLink(Models.Link link)
        {
            Items.Link to = new Items.Link(this.Canvas);

            to.Type = link.Type;
            to.Parent = this.convertedItems.Where(i => i.TempItemID == link.Parent).First();
            to.Child = this.convertedItems.Where(i => i.TempItemID == link.Child).First();
            to.Loop = link.Loop;

            // The Control text is handed unchanged to the link's own ReadControlString.
            to.ReadControlString(link.Control);
            return to;
        }

        /// <summary>
        /// An absent options element or a null code yields NO_BILLING. The model's BillingOptions
        /// setter already swaps blank codes for an empty object with a null code, so blank codes
        /// end here as well.
        /// </summary>
        private WorkflowManager.Items.BillingOptions ConvertBillingOptions(Models.BillingOptions options)
        {
            if (options == null || options.BillingCode == null)
            {
                return WorkflowManager.Items.BillingOptions.NO_BILLING;
            }

            // The time action supplies only the new code. Billing type, timesheet units and fee
            // earner come unchanged from the export.
            string newCode = this.timeActions[options.BillingCode].NewCode;
            WorkflowManager.Items.BillingOptions converted = new WorkflowManager.Items.BillingOptions(new TimeItem(newCode), options.BillingType,
                                                                                                                      options.TimesheetUnits, options.FeeEarner);
            return converted;
        }

        private ItemQuestion ConvertQuestion(Models.Question question)
        {
            return new ItemQuestion
            {
                Caption = question.Caption,
                Message = question.Message,
                True = question.True,
                False = question.False
            };
        }

        /// <summary>
        /// Only SpecificRole owners go through roleActions. An excluded role falls back to the file
        /// owner, and an included one becomes the mapped NewRole. Every other owner type is rebuilt
        /// from its type alone, dropping any role text.
        /// </summary>
        private Items.TaskOwner ConvertOwner(Models.TaskOwner owner)
        {
            if (owner.Type == Items.TaskOwner.OwnerType.SpecificRole)
            {
                RoleAction action = this.roleActions[owner.Role];
                if (!action.Include)
                {
                    return new Items.TaskOwner(Items.TaskOwner.OwnerType.FileOwner);
                }
                else
                {
                    return new Items.TaskOwner(action.NewRole);
                }
            }
            else
            {
                return new Items.TaskOwner(owner.Type);
            }
        }

        private Items.InputCollection ConvertInputs(Item item, Models.Input[] inputs)
        {
            if (inputs == null)
            {
                return new Items.InputCollection();
            }

            Items.InputCollection inputCollection = new Items.InputCollection();
            foreach (var input in inputs)
            {
                inputCollection.Add(this.ConvertInput(input, item));
            }

            return inputCollection;
        }

        private Items.Input ConvertInput(Models.Input input, Item item)
        {
            // The model's DefaultDate getter returns a None-typed date instead of null when no
            // date was read. In that case a None input date is produced here.
            return new Items.Input(0, item)
            {
                TableName = input.Table,
                FieldName = input.Field,
                FieldType = input.Type,
                Label = input.Label,
                Description = input.Description,
                Required = input.Required,
                DefaultDate = input.DefaultDate == null ? null : input.DefaultDate.ToInputDate(),
                DefaultString = input.DefaultString
            };
        }

        private Items.Comparison ConvertComparison(Models.Comparison comparison, Item item)
        {
            // Each Negative flag in the export maps to the matching FieldNNeg property. Tables,
            // fields and constants copy across by name.
            return new Items.Comparison(0, item)
            {
                Operation = comparison.Operation,
                FieldType = comparison.FieldType,

                LeftTable1 = comparison.LeftTable1,
                LeftField1 = comparison.LeftField1,
                LeftField1Neg = comparison.LeftNegative1,

                LeftTable2 = comparison.LeftTable2,
                LeftField2 = comparison.LeftField2,
                LeftField2Neg = comparison.LeftNegative2,

                LeftConstant = comparison.LeftConstant,

                RightTable1 = comparison.RightTable1,
                RightField1 = comparison.RightField1,
                RightField1Neg = comparison.RightNegative1,

                RightTable2 = comparison.RightTable2,
                RightField2 = comparison.RightField2,
                RightField2Neg = comparison.RightNegative2,

                RightConstant = comparison.RightConstant,
            };
        }
    }
}

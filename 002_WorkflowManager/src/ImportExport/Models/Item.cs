/*
 * Models one exported workflow item as XmlSerializer reads and writes it, and
 * ImportConverter.ConvertItem reads it back out. It also accepts alternative element forms. A bare
 * Role element becomes an Owner, and a TimeCode element becomes BillingOptions, each only when the
 * other element has not already been set, so element order in the file decides which wins. Boolean
 * flags go through BooleanHack surrogates, so the XML holds True or False.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Drawing;
    using System.Xml.Serialization;

    using WorkflowManager.Items;

    /// <remarks/>
    [XmlRoot("Item")]
    public class Item
    {
        /// <summary>
        /// Never null once assigned, because the setter swaps in an empty BillingOptions for a null
        /// value or a blank code.
        /// </summary>
        private BillingOptions _billingOptions;

        /// <remarks/>
        [XmlAttribute]
        public int ID
        {
            // ImportConverter stores this as TempItemID and matches Link.Parent and Link.Child
            // against it.
            get; set;
        }

        /// <remarks/>
        [XmlAttribute]
        public ItemType Type
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Position")]
        public string Location
        {
            get; set;
        }

        [XmlIgnore]
        public Point LocationPoint
        {
            get
            {
                // Position text has the form x;y, so '120;45' gives Point(120, 45). A missing
                // separator or a non-integer part makes this throw.
                string[] splits = this.Location.Split(';');
                return new Point(int.Parse(splits[0]), int.Parse(splits[1]));
            }
        }

        /// <remarks/>
        public string Subject
        {
            get; set;
        }

        /// <remarks/>
        public TaskOwner Owner
        {
            get; set;
        }

        /// <remarks/>
        public string Role
        {
            get
            {
                if (this.Owner != null)
                {
                    return this.Owner.Role;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Builds an owner only when none exists yet. Blank or whitespace gives FileOwner,
                // and anything else gives a SpecificRole owner with that name. An Owner element
                // read later replaces it.
                if (this.Owner == null)
                {
                    if (value == null || value.Trim() == "")
                    {
                        this.Owner = new TaskOwner() { Type = WorkflowManager.Items.TaskOwner.OwnerType.FileOwner };
                    }
                    else
                    {
                        this.Owner = new TaskOwner() { Type = WorkflowManager.Items.TaskOwner.OwnerType.SpecificRole, Role = value };
                    }
                }
            }
        }

        /// <remarks/>
        public WaitType WaitAll
        {
            get; set;
        }

        /// <remarks/>
        public ItemDate StartDate
        {
            get; set;
        }

        /// <remarks/>
        public ItemDate DueDate
        {
            get; set;
        }

        /// <remarks/>
        public string Priority
        {
            get; set;
        }

        /// <remarks/>
        public TimeCode TimeCode
        {
            // Returning null keeps XmlSerializer from writing a TimeCode element on export.
            get { return null; }    // This should never be used.
            set
            {
                // Applies only while BillingOptions is unset. A BillingOptions element read
                // earlier wins, even one with a blank code, since that is stored as an empty
                // object. Fixed-cost codes become timesheet billing and others become clock
                // billing, both at one unit charged to the current user.
                if (this.BillingOptions == null)
                {
                    if (value.FixedCost)
                    {
                        this.BillingOptions = new BillingOptions() { BillingCode = value.Code, BillingType = BillingType.TimeSheet, TimesheetUnits = 1, FeeEarner = FeeEarnerType.CurrentUser };
                    }
                    else
                    {
                        this.BillingOptions = new BillingOptions() { BillingCode = value.Code, BillingType = BillingType.Clock, FeeEarner = FeeEarnerType.CurrentUser, TimesheetUnits = 1 };
                    }
                }
            }
        }

        /// <remarks/>
        public BillingOptions BillingOptions
        {
            get
            {
                return this._billingOptions;
            }
            set
            {
                if (this._billingOptions != value)
                {
                    // Whitespace-only codes count as blank. The empty replacement has a null code,
                    // which ImportConverter turns into no billing.
                    if (value == null || value.BillingCode == null || value.BillingCode.Trim() == "")
                    {
                        this._billingOptions = new BillingOptions();
                    }
                    else
                    {
                        this._billingOptions = value;
                    }
                }
            }
        }

        /// <remarks/>
        public string FileStatus
        {
            // Null or empty means no status; any other value is a key into the status actions.
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool Private
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Private")]
        public BooleanHack PrivateSubstitute
        {
            get
            {
                // Surrogate for the Private element; Entry and Silent below use the same pattern.
                if (this.Private == false)
                {
                    return BooleanHack.False;
                }
                else
                {
                    return BooleanHack.True;
                }
            }
            set
            {
                this.Private = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        public string Description
        {
            get; set;
        }

        /// <remarks/>
        public OutlookOptions Outlook
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool Entry
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Entry")]
        public BooleanHack EntrySubstitute
        {
            get
            {
                if (this.Entry == false)
                {
                    return BooleanHack.False;
                }
                else
                {
                    return BooleanHack.True;
                }
            }
            set
            {
                this.Entry = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool Silent
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Silent")]
        public BooleanHack SilentSubstitute
        {
            get
            {
                if (this.Silent == false)
                {
                    return BooleanHack.False;
                }
                else
                {
                    return BooleanHack.True;
                }
            }
            set
            {
                this.Silent = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        [XmlArray("Inputs")]
        [XmlArrayItem("Input", typeof(Input))]
        public Input[] Input
        {
            // Read only for Input items; it stays null when the file has no Inputs element.
            get; set;
        }

        /// <remarks/>
        public Question Question
        {
            get; set;
        }

        /// <remarks/>
        public Comparison Comparison
        {
            // Read only for Comparison and Automatic items, which expect it to be present.
            get; set;
        }

        /// <remarks/>
        public string DocTemplate
        {
            // Collected across all items by Export.GetAllDocumentTemplates.
            get; set;
        }

        /// <remarks/>
        public DocReviewer DocReviewer
        {
            get; set;
        }
    }
}

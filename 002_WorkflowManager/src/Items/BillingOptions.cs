/*
 * Bundles the billing settings for a workflow item: a time item, how it is billed, a timesheet
 * unit count and which fee earner. The properties are read-only from outside and are set only by
 * the constructors, and ToString turns the settings into a display label built from the time
 * item's billing code.
 */
namespace WorkflowManager.Items
{
    public class BillingOptions
    {
        public TimeItem TimeItem { get; private set; }
        public BillingType BillingType { get; private set; }
        public int TimesheetUnits { get; private set; }
        public FeeEarnerType FeeEarner { get; private set; }

        /// <summary>
        /// These defaults are the same values NO_BILLING is built with: no time item, clock
        /// billing, one unit and the current user.
        /// </summary>
        public BillingOptions()
        {
            TimeItem = TimeItem.NONE;
            BillingType = BillingType.Clock;
            TimesheetUnits = 1;
            FeeEarner = FeeEarnerType.CurrentUser;
        }

        public BillingOptions(TimeItem TimeItem, BillingType BillingType, int TimesheetUnits, FeeEarnerType FeeEarner)
        {
            this.TimeItem = TimeItem;
            this.BillingType = BillingType;
            this.TimesheetUnits = TimesheetUnits;
            this.FeeEarner = FeeEarner;
        }

        public static readonly BillingOptions NO_BILLING = new BillingOptions(TimeItem.NONE, BillingType.Clock, 1, FeeEarnerType.CurrentUser);

        public override string ToString()
        {
            // A time item with no time scale gives null, so that case has no label at all; clock
            // billing appends a suffix, e.g. code "ABC" gives "ABC (Clock)".
            if (TimeItem.TimeScaleType == TimeScaleType.None)
                return null;
            else if (BillingType == BillingType.Clock)
                return TimeItem.BillingCode + " (Clock)";
            else
                return TimeItem.BillingCode;
        }
    }
}

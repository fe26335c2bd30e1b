/*
 * Holds one exported item's billing settings as read from XML. BillingCode is the key
 * ImportConverter looks up in its time actions, and a null code means no billing.
 */
namespace WorkflowManager.ImportExport.Models
{
    using WorkflowManager.Items;

    public class BillingOptions
    {
        /// <remarks/>
        public string BillingCode
        {
            get; set;
        }

        /// <remarks/>
        public BillingType BillingType
        {
            get; set;
        }

        /// <remarks/>
        public int TimesheetUnits
        {
            get; set;
        }

        /// <remarks/>
        public FeeEarnerType FeeEarner
        {
            get; set;
        }
    }
}

/*
 * Edits a BillingOptions value: a time item from the lookup, clock or timesheet, a unit count and
 * a fee earner. The getter builds a fresh BillingOptions from the controls each time.
 * SetControlValues writes one back and enables or disables controls according to the item's time
 * scale type. Radio, lookup and flag changes all run the same round trip: read the controls into
 * options, then write them back, so the display stays consistent. The assignee list is rebuilt
 * whenever the Current User entry is added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WorkflowManager.Items;

namespace WorkflowManager.Controls
{
    public partial class BillingOptionsControl : UserControl
    {
        private bool _canStartClock = true;
        private bool _canSelectCurrentUser = true;
        /// <summary>
        /// This dictionary is the assignee list. setFeeEarnerSource adds or removes the CurrentUser
        /// entry and rebinds the combo to it.
        /// </summary>
        private Dictionary<FeeEarnerType, string> _feeEarners = new Dictionary<FeeEarnerType, string>() {
                { FeeEarnerType.CurrentUser, "Current User" }, 
                  { FeeEarnerType.TaskOwner, "Task Owner" }, 
                  { FeeEarnerType.FileOwner, "File Owner" }, 
                  { FeeEarnerType.FileManager, "File Manager" }
            };

        public BillingOptions BillingOptions
        {
            get { return GetCurrentBillingOptions(); }
            set
            {
                // A null assignment is ignored and leaves the controls as they are. The getter
                // never returns null; it falls back to NO_BILLING.
                if (value != null)
                    SetControlValues(value);
            }
        }

        [DefaultValue(true)]
        public bool CanStartClock
        {
            get { return _canStartClock; }
            set
            {
                if (_canStartClock != value)
                {
                    _canStartClock = value;
                    // Re-reads and reapplies the controls so the flag takes effect at once. For
                    // example, with a Time item and the flag now false, the type becomes TimeSheet
                    // and the clock button is disabled.
                    controlChanged(this, EventArgs.Empty);
                }
            }
        }

        [DefaultValue(true)]
        public bool CanSelectCurrentUser
        {
            get { return _canSelectCurrentUser; }
            set
            {
                if (_canSelectCurrentUser != value)
                {
                    _canSelectCurrentUser = value;
                    setFeeEarnerSource(value);
                    controlChanged(this, EventArgs.Empty);
                }
            }
        }

        public BillingOptionsControl()
        {
            InitializeComponent();

            setFeeEarnerSource(true);
        }

        private void setFeeEarnerSource(bool currentUserEnabled)
        {
            // Keeps the current choice across the rebind, or TaskOwner when nothing is selected,
            // and restores it at the end.
            FeeEarnerType selected = cboAssignee.SelectedIndex >= 0 ? (FeeEarnerType)cboAssignee.SelectedValue : FeeEarnerType.TaskOwner;
            if (currentUserEnabled)
                _feeEarners[FeeEarnerType.CurrentUser] = "Current User";
            else
                _feeEarners.Remove(FeeEarnerType.CurrentUser);
            cboAssignee.DataSource = new BindingSource(_feeEarners, null);
            cboAssignee.ValueMember = "Key";
            cboAssignee.DisplayMember = "Value";
            cboAssignee.SelectedValue = selected;
        }

        private BillingOptions GetCurrentBillingOptions()
        {
            // Without a time item or a billing code there is nothing to bill, so the other
            // controls are ignored.
            if (timeItemLookup.TimeItem == null || timeItemLookup.TimeItem.BillingCode == null)
                return BillingOptions.NO_BILLING;

            TimeItem timeItem = timeItemLookup.TimeItem;
            BillingType billingType = calculateBillingType(timeItem);
            FeeEarnerType feeEarner = cboAssignee.SelectedIndex == -1 ? FeeEarnerType.TaskOwner : ((KeyValuePair<FeeEarnerType, string>)cboAssignee.SelectedItem).Key;
            // The designer limits numUnits to 1 through 99999999, so the int cast cannot overflow
            // and units is at least 1.
            int units = (int)numUnits.Value;
            return new BillingOptions(timeItem, billingType, units, feeEarner);
        }

        /// <summary>
        /// Only Time items offer a choice. None always gives Clock, Other always gives TimeSheet,
        /// and an unlisted scale type throws.
        /// </summary>
        private BillingType calculateBillingType(TimeItem timeItem)
        {
            switch (timeItem.TimeScaleType)
            {
                case TimeScaleType.None:
                    return BillingType.Clock;
                case TimeScaleType.Time:
                    // When the clock is not allowed, a Time item falls back to TimeSheet even if
                    // the clock button is checked.
                    if (rdoTimesheet.Checked || !CanStartClock)
                        return BillingType.TimeSheet;
                    else
                        return BillingType.Clock;
                case TimeScaleType.Other:
                    return BillingType.TimeSheet;
                default:
                    throw new ArgumentException(String.Format("TimeScaleType {0} is unknown", timeItem.TimeScaleType));
            }
        }

        private void SetControlValues(BillingOptions billingOptions)
        {
            // The handlers are detached first because the writes below would otherwise fire
            // controlChanged/timeItemChanged, which call back into this method and recurse. They
            // are reattached in the finally block, so an exception here does not leave them off.
            timeItemLookup.TimeItemChanged -= timeItemChanged;
            rdoClock.CheckedChanged -= controlChanged;
            rdoTimesheet.CheckedChanged -= controlChanged;

            try
            {
                timeItemLookup.TimeItem = billingOptions.TimeItem;
                // NumericUpDown throws for a value outside 1 to 99999999. The finally block still
                // reattaches the handlers.
                numUnits.Value = billingOptions.TimesheetUnits;
                cboAssignee.SelectedValue = billingOptions.FeeEarner;
                // NO_BILLING carries TimeItem.NONE, whose scale type is None.
                switch (billingOptions.TimeItem.TimeScaleType)
                {
                    case TimeScaleType.None:
                        rdoClock.Enabled = false;
                        rdoTimesheet.Enabled = false;
                        numUnits.Enabled = false;
                        cboAssignee.SelectedIndex = -1;
                        cboAssignee.Enabled = false;
                        break;
                    case TimeScaleType.Time:
                        if (CanStartClock)
                            rdoClock.Enabled = true;
                        else
                        {
                            rdoClock.Enabled = false;
                            rdoTimesheet.Checked = true;
                            rdoClock.Checked = false;
                        }
                        rdoTimesheet.Enabled = true;
                        if (billingOptions.BillingType == BillingType.TimeSheet || !CanStartClock)
                        {
                            setFeeEarnerSource(false);
                            rdoTimesheet.Checked = true;
                            rdoClock.Checked = false;
                            numUnits.Enabled = true;
                            cboAssignee.Enabled = true;
                        }
                        else
                        {
                            setFeeEarnerSource(true);
                            rdoClock.Checked = true;
                            rdoTimesheet.Checked = false;
                            numUnits.Enabled = false;
                            cboAssignee.Enabled = false;
                        }
                        break;
                    case TimeScaleType.Other:
                        rdoClock.Enabled = false;
                        rdoTimesheet.Checked = true;
                        rdoClock.Checked = false;
                        rdoTimesheet.Enabled = true;
                        numUnits.Enabled = true;
                        cboAssignee.Enabled = true;
                        break;
                }
            }
            finally
            {
                // The designer wires only Click, so these are the first subscriptions. Until this
                // method has run once, radio and lookup changes trigger no refresh.
                timeItemLookup.TimeItemChanged += timeItemChanged;
                rdoClock.CheckedChanged += controlChanged;
                rdoTimesheet.CheckedChanged += controlChanged;
            }
        }

        private void controlChanged(object sender, EventArgs e)
        {
            SetControlValues(GetCurrentBillingOptions());
        }

        private void timeItemChanged(object sender, EventArgs e)
        {
            BillingOptions newValue = GetCurrentBillingOptions();
            // Current User is offered only when the result is Clock. For example, an item with
            // scale type Other gives TimeSheet, so the entry is removed before the values are
            // applied.
            setFeeEarnerSource(newValue.BillingType == BillingType.Clock);
            SetControlValues(newValue);
        }

        private void rdoClock_Click(object sender, EventArgs e)
        {
            if (!rdoClock.Checked)
            {
                setFeeEarnerSource(true);
                cboAssignee.SelectedValue = FeeEarnerType.CurrentUser;
                // Each Checked write raises CheckedChanged, and controlChanged reapplies the whole
                // state. The timesheet button is cleared last, so the final refresh sees only the
                // clock checked and derives Clock.
                rdoClock.Checked = true;
                rdoTimesheet.Checked = false;
            }
        }

        private void rdoTimesheet_Click(object sender, EventArgs e)
        {
            if (!rdoTimesheet.Checked)
            {
                setFeeEarnerSource(false);
                rdoTimesheet.Checked = true;
                rdoClock.Checked = false;
            }
        }
    }
}

/*
 * Lets the user pick one WaitType with two radio buttons and a combo box, and keeps all three in
 * step. The WaitType setter is the one place that writes the radio and combo state. The click and
 * text-change handlers only turn user input into a WaitType assignment. The designer turns
 * AutoCheck off on both buttons, so a click never toggles them on its own and each handler sets
 * both Checked flags itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WorkflowManager.Items;

namespace WorkflowManager.Controls
{
    public partial class AddWhenControl : UserControl
    {
        private WaitType _waitType;
        /// <summary>
        /// The combo is bound to this list, and the setter and the text handler both compare by
        /// position. Index 0, 1 and 2 mean Any, All and AllReachable, so reordering the strings
        /// changes the mapping in both places.
        /// </summary>
        private List<string> comboItems = new List<string>(new string[] { "Any parent completes", "All parents complete", "All reachable parents complete" });
        private bool _allowEntry = true;

        [DefaultValue(true)]
        public bool AllowEntryType
        {
            get { return _allowEntry; }
            set
            {
                // Only a real change does anything. When entry is disallowed while it is checked,
                // the wait type moves to Any, so a disabled button is never left checked.
                if (_allowEntry != value)
                {
                    _allowEntry = value;
                    if (_allowEntry)
                        this.rdoEntry.Enabled = true;
                    else
                    {
                        this.rdoEntry.Enabled = false;
                        if (this.rdoEntry.Checked)
                        {
                            // As a click on "When" does, the setter checks "When" and selects Any.
                            WaitType = WaitType.Any;
                        }
                    }
                }
            }
        }

        [DefaultValue(WaitType.Any)]
        public WorkflowManager.Items.WaitType WaitType
        {
            get { return _waitType; }
            set
            {
                if (_waitType != value)
                {
                    _waitType = value;
                    switch (_waitType)
                    {
                        case WaitType.Entry:
                            rdoWhen.Checked = false;
                            rdoEntry.Checked = true;
                            // Clearing the selection empties the combo text, and the text handler
                            // ignores empty text, so nothing is fed back into this setter.
                            cboWaitType.SelectedIndex = -1;
                            break;
                        case WaitType.Any:
                            rdoWhen.Checked = true;
                            rdoEntry.Checked = false;
                            // Selecting an item raises TextChanged, and its handler assigns this
                            // same WaitType again. The equality check above turns that into a
                            // no-op instead of a loop.
                            cboWaitType.SelectedItem = comboItems[0];
                            break;
                        case WaitType.All:
                            rdoWhen.Checked = true;
                            rdoEntry.Checked = false;
                            cboWaitType.SelectedItem = comboItems[1];
                            break;
                        case WaitType.AllReachable:
                            rdoWhen.Checked = true;
                            rdoEntry.Checked = false;
                            cboWaitType.SelectedItem = comboItems[2];
                            break;
                    }
                }
            }
        }

        public AddWhenControl()
        {
            InitializeComponent();
            cboWaitType.DataSource = comboItems;
        }

        private void cboWaitType_TextChanged(object sender, EventArgs e)
        {
            // Picking an item while Entry is checked assigns Any, All or AllReachable here. The
            // setter then checks When and unchecks Entry.
            if (cboWaitType.Text.Length > 0)
            {
                if (cboWaitType.SelectedItem as string == comboItems[0])
                    WaitType = WaitType.Any;
                else if (cboWaitType.SelectedItem as string == comboItems[1])
                    WaitType = WaitType.All;
                else if (cboWaitType.SelectedItem as string == comboItems[2])
                    WaitType = WaitType.AllReachable;
            }
        }

        private void rdoEntry_Click(object sender, EventArgs e)
        {
            if (!rdoEntry.Checked)
            {
                WaitType = WaitType.Entry;
                rdoEntry.Checked = true;
                rdoWhen.Checked = false;
            }
        }

        private void rdoWhen_Click(object sender, EventArgs e)
        {
            if (!rdoWhen.Checked)
            {
                // No selection means the type was Entry, and assigning Any selects the first item.
                // Otherwise the combo's type is kept and only the buttons change.
                if (cboWaitType.SelectedIndex == -1)
                {
                    WaitType = WorkflowManager.Items.WaitType.Any;
                }
                rdoWhen.Checked = true;
                rdoEntry.Checked = false;
            }
        }
    }
}

/*
 * Edits an ItemDate through three child controls: a combo for the date's base type, a text box for
 * a signed offset in days, weeks or months, and a date-field picker used only when the type is
 * Database Field. User edits flow from each control's handler into _itemDate and out through
 * ValueChanged. setControlValues pushes _itemDate back into the controls and enables or disables
 * them by type. Code that rewrites the controls detaches the combo handler first, so a
 * programmatic selection is not taken for a user choice. ListType switches the combo captions
 * between parent-relative and item-relative wording.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WorkflowManager.Items;

namespace WorkflowManager.Controls
{
    public partial class DateSelect : UserControl
    {
        public DateSelect()
        {
            InitializeComponent();
            // Binding the combo's data source can change its selection, and the handler would then
            // replace the default date and raise ValueChanged during construction.
            cboDateType.SelectedIndexChanged -= new EventHandler(cboDateType_SelectedIndexChanged);
            populateDateTypes();
            cboDateType.SelectedIndexChanged += new EventHandler(cboDateType_SelectedIndexChanged);
        }

        public event EventHandler ValueChanged;

        private ListTypes _listType;

        /// <summary>
        /// Controls are refreshed only when a different value is assigned. The type and field
        /// handlers are detached meanwhile, so the assigned date is kept as it is and ValueChanged
        /// is not raised.
        /// </summary>
        public ItemDate ItemDate
        {
            set
            {
                if (_itemDate != value)
                {
                    _itemDate = value;
                    cboDateType.SelectedIndexChanged -= new EventHandler(cboDateType_SelectedIndexChanged);
                    fsField.FieldChanged -= new ValueChangedEventHandler(fsField_FieldChanged);
                    setControlValues(_itemDate);
                    fsField.FieldChanged += new ValueChangedEventHandler(fsField_FieldChanged);
                    cboDateType.SelectedIndexChanged += new EventHandler(cboDateType_SelectedIndexChanged);
                }
            }

            get
            {
                return _itemDate;
            }
        }

        /// <summary>
        /// Changing the list type rebinds the combo. Keys stay the same and only the captions
        /// change, so the stored type is selected again.
        /// </summary>
        public ListTypes ListType
        {
            get { return _listType; }
            set
            {
                if (_listType != value)
                {
                    _listType = value;
                    // Detached so that the index changes caused by rebinding do not replace
                    // _itemDate with a new date that has lost its table and field.
                    cboDateType.SelectedIndexChanged -= new EventHandler(cboDateType_SelectedIndexChanged);
                    populateDateTypes();
                    cboDateType.SelectedValue = _itemDate.Type;
                    cboDateType.SelectedIndexChanged += new EventHandler(cboDateType_SelectedIndexChanged);
                }
            }
        }
        
        public enum ListTypes
        {
            ParentDates,
            ItemDates
        }

        /// <summary>
        /// Both dictionaries have the same DateType keys, so the combo's value is the DateType and
        /// only the caption text differs between the two lists.
        /// </summary>
        private void populateDateTypes()
        {
            if (_listType == ListTypes.ParentDates)
            {
                cboDateType.DataSource = new BindingSource(_parentDateTypes, null);
                cboDateType.ValueMember = "Key";
                cboDateType.DisplayMember = "Value";
            }
            else if (_listType == ListTypes.ItemDates)
            {
                cboDateType.DataSource = new BindingSource(_itemDateTypes, null);
                cboDateType.ValueMember = "Key";
                cboDateType.DisplayMember = "Value";
            }
        }

        /// <summary>
        /// Shows the offset with a unit suffix, where days have none. For example, Offset 3 with
        /// Months shows "3m", and 7 with Days shows "7". None disables both the offset and the
        /// field picker. Field enables both and loads the table and field. Any other type enables
        /// the offset and clears and disables the picker.
        /// </summary>
        private void setControlValues(ItemDate itemDate)
        {
            cboDateType.SelectedValue = itemDate.Type;

            string offTypeStr;
            switch (itemDate.OffsetType)
            {
                case OffsetType.Weeks:
                    offTypeStr = "w";
                    break;
                case OffsetType.Months:
                    offTypeStr = "m";
                    break;
                default:
                    offTypeStr = "";
                    break;
            }
            txtOffset.Text = itemDate.Offset.ToString() + offTypeStr;

            if (itemDate.Type == DateType.None)
            {
                txtOffset.Enabled = false;
                fsField.Enabled = false;
            }
            else if(itemDate.Type == DateType.Field)
            {
                txtOffset.Enabled = true;
                fsField.Table = itemDate.Table;
                fsField.Field = itemDate.Field;
                fsField.Enabled = true;
            }
            else
            {
                txtOffset.Enabled = true;
                fsField.Table = null;
                fsField.Field = null;
                fsField.Enabled = false;
            }
        }

        /// <summary>
        /// Captions for dates measured from the parent, for example Added is shown as "Added Date"
        /// here but as "Current Date" in the item list.
        /// </summary>
        private Dictionary<DateType, string> _parentDateTypes = new Dictionary<DateType, string>()
        {
            { DateType.None, "None" },
            { DateType.Added, "Added Date" },
            { DateType.Parent_Start, "Parent Start Date" },
            { DateType.Parent_Due, "Parent Due Date" },
            { DateType.Parent_Complete, "Parent Complete Date" },
            { DateType.Field, "Database Field" }
        };

        private Dictionary<DateType, string> _itemDateTypes = new Dictionary<DateType, string>()
        {
            { DateType.None, "None" },
            { DateType.Added, "Current Date" },
            { DateType.Parent_Start, "Item Start Date" },
            { DateType.Parent_Due, "Item Due Date" },
            { DateType.Parent_Complete, "Item Complete Date" },
            { DateType.Field, "Database Field" }
        };

        private ItemDate _itemDate = ItemDate.NONE;

        /// <summary>
        /// The handler detaches itself because setControlValues sets SelectedValue again. The date
        /// picker's FieldChanged handler stays attached here, unlike in the ItemDate setter.
        /// </summary>
        private void cboDateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboDateType.SelectedIndexChanged -= new EventHandler(cboDateType_SelectedIndexChanged);

            if (cboDateType.SelectedIndex >= 0)
            {
                // The combo is bound to a dictionary, so each item is a KeyValuePair whose Key is
                // the DateType.
                DateType type = ((KeyValuePair<DateType, string>)cboDateType.SelectedItem).Key;
                int offset = _itemDate.Offset;
                OffsetType offType = _itemDate.OffsetType;

                // A new date keeps the current offset and unit but drops table and field, so
                // switching type always starts with no field chosen.
                _itemDate = new ItemDate(type, offset, offType, null, null);

                setControlValues(_itemDate);

                OnDateChanged(EventArgs.Empty);
            }

            cboDateType.SelectedIndexChanged += new EventHandler(cboDateType_SelectedIndexChanged);
        }

        private void txtOffset_Validating(object sender, CancelEventArgs e)
        {
            // Accepts an optional minus sign, digits, and an optional unit word matched without
            // case, for example "-2 weeks", "5", "3d" or "1 month".
            const string reFormatOffset = @"^(?<negative>\-)? *(?<offset>\d+)( *(?<offsetType>(d(ay(s)?)?|w(eek(s)?)?|m(onth(s?))?)))?$";
            

            Match match = Regex.Match(txtOffset.Text, reFormatOffset, RegexOptions.IgnoreCase);

            // An offset too large for an int is treated as invalid text.
            int offVal;
            if (match.Success && int.TryParse(match.Groups["offset"].Value, out offVal))
            {
                bool isNeg = match.Groups["negative"].Success;
                // Only the unit's first letter matters. For "-2 weeks" it is 'W', so the offset
                // becomes -2 Weeks and setControlValues rewrites the text as "-2w". A missing unit
                // means days.
                string offType = match.Groups["offsetType"].Value;

                int offset = isNeg ? -offVal : offVal;

                OffsetType oType;
                if (offType.Length > 0)
                {
                    switch (offType.ToUpper()[0])
                    {
                        case 'M':
                            oType = OffsetType.Months;
                            break;
                        case 'W':
                            oType = OffsetType.Weeks;
                            break;
                        default:
                            oType = OffsetType.Days;
                            break;
                    }
                }
                else
                    oType = OffsetType.Days;

                _itemDate.Offset = offset;
                _itemDate.OffsetType = oType;

                setControlValues(_itemDate);
                OnDateChanged(EventArgs.Empty);
            }
            else
            {
                // Blank or whitespace text resets the offset to zero days without rewriting the
                // box. Any other text that failed is rejected, and setting Cancel keeps focus in
                // the box until it is corrected.
                if (txtOffset.Text.Trim() == "")
                {
                    _itemDate.Offset = 0;
                    _itemDate.OffsetType = OffsetType.Days;
                    OnDateChanged(EventArgs.Empty);
                }
                else
                {
                    MessageBox.Show("\"" + txtOffset.Text + "\" is not a valid offset. ", "Invalid Offset", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtOffset.SelectAll();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Copies the picker's current table and field into the existing date instead of building a
        /// new one, so type and offset are kept.
        /// </summary>
        private void fsField_FieldChanged(object sender, ValueChangedEventArgs e)
        {
            _itemDate.Table = fsField.Table;
            _itemDate.Field = fsField.Field;
            OnDateChanged(EventArgs.Empty);
        }

        public bool VarCharFieldSelected()
        {
            return fsField.VarCharFieldSelected();
        }

        /// <summary>
        /// Raises ValueChanged only when there are subscribers. Every user edit path above ends
        /// here.
        /// </summary>
        public virtual void OnDateChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }
}

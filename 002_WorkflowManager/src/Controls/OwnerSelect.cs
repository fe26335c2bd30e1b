namespace WorkflowManager.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WorkflowManager.Items;

    /// <summary>
    /// Selection of a task owner.
    /// </summary>
    public partial class OwnerSelect : UserControl
    {
      #region Fields

      private bool _allowUserRole = true;
      private bool _allowCurrentUser = true;
      private List<string> _userRoles;
      /// <summary>
      /// The default owner is FileManager, and the combos show it from the start.
      /// </summary>
      private TaskOwner _owner = new TaskOwner(TaskOwner.OwnerType.FileManager);
      private Orientation _orientation = Orientation.Vertical;
      private Dictionary<TaskOwner.OwnerType, string> _fileRoles = new Dictionary<TaskOwner.OwnerType, string>()
            {
                {TaskOwner.OwnerType.CurrentUser, "Current User"},
                {TaskOwner.OwnerType.FileOwner, "File Owner"},
                {TaskOwner.OwnerType.FileManager, "File Manager"}
            };

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="OwnerSelect"/> class.
      /// </summary>
      public OwnerSelect()
      {
        this.InitializeComponent();
        this.setFileRoles();
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the owner.
      /// </summary>
      /// <value>
      /// The owner.
      /// </value>
      public TaskOwner Owner
      {
        get { return _owner; }
        set
        {
          // Compares with != on TaskOwner, so assigning the current value back skips the reset of
          // the combos.
          if (_owner != value)
          {
            // Stores a fresh TaskOwner instead of the caller's object, so later edits made through
            // the combos never change the instance that was passed in; Role is copied only for
            // SpecificRole.
            _owner = new TaskOwner(value.Type);

            if (value.Type == TaskOwner.OwnerType.SpecificRole)
            {
              _owner.Role = value.Role;
            }

            this.SetControlValues(_owner);
          }
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [allow user role].
      /// </summary>
      /// <value>
      ///   <c>true</c> if [allow user role]; otherwise, <c>false</c>.
      /// </value>
      [DefaultValue(true)]
      public bool AllowUserRole
      {
        get { return _allowUserRole; }
        set
        {
          if (_allowUserRole != value)
          {
            _allowUserRole = value;
          }
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [allow current user].
      /// </summary>
      /// <value>
      ///   <c>true</c> if [allow current user]; otherwise, <c>false</c>.
      /// </value>
      [DefaultValue(true)]
      public bool AllowCurrentUser
      {
        get { return _allowCurrentUser; }
        set
        {
          if (_allowCurrentUser != value)
          {
            _allowCurrentUser = value;

            if (value)
            {
              // Re-adding CurrentUser puts it at the end of the dictionary, so the list order may
              // then differ from the initial order.
              _fileRoles[TaskOwner.OwnerType.CurrentUser] = "Current User";
            }
            else
            {
              _fileRoles.Remove(TaskOwner.OwnerType.CurrentUser);
            }

            // The data source is rebuilt so the combo list follows the changed dictionary; the
            // rebinding leaves _owner as it is and shows it again.
            this.setFileRoles();
          }
        }
      }

      /// <summary>
      /// Gets or sets the caption.
      /// </summary>
      /// <value>
      /// The caption.
      /// </value>
      [DefaultValue("Task Owner")]
      public string Caption
      {
        get { return groupBox1.Text; }
        set
        {
          if (groupBox1.Text != value)
          {
            groupBox1.Text = value;
          }
        }
      }

      /// <summary>
      /// Gets or sets the orientation.
      /// </summary>
      /// <value>
      /// The orientation.
      /// </value>
      [DefaultValue(Orientation.Vertical)]
      public Orientation Orientation
      {
        get { return _orientation; }
        set
        {
          if (_orientation != value)
          {
            _orientation = value;

            if (_orientation == Orientation.Vertical)
            {
              this.setLayoutVertical();
            }
            else
            {
              this.setLayoutHorizontal();
            }
          }
        }
      }

      #endregion

      #region Methods

      #region Helpers

     

      /// <summary>
      /// Places the user-role panel beside the file-role panel in one row with two equal columns;
      /// vertical layout stacks them in one full-width column.
      /// </summary>
      private void setLayoutHorizontal()
      {
        this.tableLayoutPanel1.SuspendLayout();
        this.tableLayoutPanel1.SetRow(pnlUserRole, 0);
        this.tableLayoutPanel1.SetColumn(pnlUserRole, 1);
        // Column styles are cleared before the new count, but row styles are only added, so
        // switching layout repeatedly keeps extra row styles.
        this.tableLayoutPanel1.ColumnStyles.Clear();
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.tableLayoutPanel1.ResumeLayout();
      }

      private void setLayoutVertical()
      {
        this.tableLayoutPanel1.SuspendLayout();
        this.tableLayoutPanel1.SetRow(pnlUserRole, 1);
        this.tableLayoutPanel1.SetColumn(pnlUserRole, 0);
        this.tableLayoutPanel1.ColumnStyles.Clear();
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.tableLayoutPanel1.ResumeLayout();
      }

      /// <summary>
      /// Detaches both SelectedIndexChanged handlers while the radios and combos are set, so the
      /// selection changes made here do not write back into _owner; they are reattached at the end,
      /// so every path must reach the final two lines.
      /// </summary>
      private void SetControlValues(TaskOwner owner)
      {
        cboFileRole.SelectedIndexChanged -= new EventHandler(this.cboFileRole_SelectedIndexChanged);
        cboUserRole.SelectedIndexChanged -= new EventHandler(this.cboUserRole_SelectedIndexChanged);
        switch (owner.Type)
        {
          case TaskOwner.OwnerType.CurrentUser:
            rdoFileRole.Checked = true;
            rdoUserRole.Checked = false;
            cboFileRole.SelectedValue = TaskOwner.OwnerType.CurrentUser;
            cboUserRole.SelectedIndex = -1;
            break;

          case TaskOwner.OwnerType.FileOwner:
            rdoFileRole.Checked = true;
            rdoUserRole.Checked = false;
            cboFileRole.SelectedValue = TaskOwner.OwnerType.FileOwner;
            cboUserRole.SelectedIndex = -1;
            break;

          case TaskOwner.OwnerType.FileManager:
            rdoFileRole.Checked = true;
            rdoUserRole.Checked = false;
            cboFileRole.SelectedValue = TaskOwner.OwnerType.FileManager;
            cboUserRole.SelectedIndex = -1;
            break;

          case TaskOwner.OwnerType.SpecificRole:
            // Clearing the standard combo first mirrors cboUserRole_SelectedIndexChanged, so only
            // one combo shows a selection at a time.
            cboFileRole.SelectedIndex = -1;
            rdoFileRole.Checked = false;
            rdoUserRole.Checked = true;
            // The role list is loaded from the database only when needed; SelectedItem has no
            // match to select until the data source is bound.
            this.tryLoadUserRoles();
            cboUserRole.SelectedItem = owner.Role;
            break;

          default:
            break;
        }

        cboFileRole.SelectedIndexChanged += new EventHandler(this.cboFileRole_SelectedIndexChanged);
        cboUserRole.SelectedIndexChanged += new EventHandler(this.cboUserRole_SelectedIndexChanged);
      }

      private void tryLoadUserRoles()
      {
        if (_userRoles != null)
        {
          return;
        }

        // The list is cached after the first load, so roles added to the database later are not
        // shown until a new control is created.
        _userRoles = new List<string>();
        _userRoles.AddRange(SQLClient.GetAllRoles());
        cboUserRole.DataSource = _userRoles;
      }

      /// <summary>
      /// Both radio buttons have AutoCheck off, so these Click handlers alone keep exactly one of
      /// them checked and give the matching combo a selection when it has none.
      /// </summary>
      private void rdoUserRole_Click(object sender, EventArgs e)
      {
        if (!rdoUserRole.Checked)
        {
          rdoUserRole.Checked = true;
          rdoFileRole.Checked = false;
          if (cboUserRole.SelectedIndex == -1)
          {
            this.tryLoadUserRoles();
            // With no roles in the database there is nothing to select.
            if (cboUserRole.Items.Count > 0)
            {
              cboUserRole.SelectedIndex = 0;
            }
          }
        }
      }

      private void rdoFileRole_Click(object sender, EventArgs e)
      {
        if (!rdoFileRole.Checked)
        {
          rdoFileRole.Checked = true;
          rdoUserRole.Checked = false;
          if (cboFileRole.SelectedIndex == -1)
          {
            cboFileRole.SelectedIndex = 0;
          }
        }
      }

      private void cboFileRole_SelectedIndexChanged(object sender, EventArgs e)
      {
        // Setting the other combo to -1 raises this event again with index -1, which this guard
        // ignores, so the owner is changed only by a real selection.
        if (cboFileRole.SelectedIndex >= 0)
        {
          rdoFileRole.Checked = true;
          rdoUserRole.Checked = false;
          cboUserRole.SelectedIndex = -1;
          // The items come from the BindingSource over _fileRoles, so each one is a KeyValuePair
          // and the key is the owner type.
          var item = (KeyValuePair<TaskOwner.OwnerType, string>)cboFileRole.SelectedItem;
          _owner.Type = item.Key;
        }
      }

      private void cboUserRole_SelectedIndexChanged(object sender, EventArgs e)
      {
        if (cboUserRole.SelectedIndex >= 0)
        {
          rdoFileRole.Checked = false;
          rdoUserRole.Checked = true;
          cboFileRole.SelectedIndex = -1;
          _owner.Type = TaskOwner.OwnerType.SpecificRole;
          _owner.Role = cboUserRole.SelectedItem as string;
        }
      }

      private void cboUserRole_DropDown(object sender, EventArgs e)
      {
        // Binding the roles on first opening selects the first one; that is not the user's choice,
        // so it is made with the handler detached and cleared again.
        if (_userRoles == null)
        {
          cboUserRole.SelectedIndexChanged -= new EventHandler(this.cboUserRole_SelectedIndexChanged);
          this.tryLoadUserRoles();
          cboUserRole.SelectedIndex = -1;
          cboUserRole.SelectedIndexChanged += new EventHandler(this.cboUserRole_SelectedIndexChanged);
        }
      }
      #endregion

      private void setFileRoles()
      {
        if (_fileRoles != null)
        {
          // The dictionary is wrapped in a BindingSource because a ComboBox cannot bind to a
          // Dictionary directly; Key is the value and Value is the text. Binding selects the first
          // entry, so it is done with the handler detached, and SetControlValues then shows _owner
          // and attaches the handler again.
          cboFileRole.SelectedIndexChanged -= new EventHandler(this.cboFileRole_SelectedIndexChanged);
          cboFileRole.DataSource = new BindingSource(_fileRoles, null);
          cboFileRole.ValueMember = "Key";
          cboFileRole.DisplayMember = "Value";
          this.SetControlValues(_owner);
        }
      }

      #endregion
    }
}

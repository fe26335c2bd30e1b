namespace WorkflowManager.Forms
{
    partial class ItemPropertiesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.tabDates = new System.Windows.Forms.TabPage();
            this.tabTask = new System.Windows.Forms.TabPage();
            this.tabInputs = new System.Windows.Forms.TabPage();
            this.tabDocument = new System.Windows.Forms.TabPage();
            this.tabQuestion = new System.Windows.Forms.TabPage();
            this.tabComparisons = new System.Windows.Forms.TabPage();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblPriority = new System.Windows.Forms.Label();
            this.cboPriority = new System.Windows.Forms.ComboBox();
            this.lblFileStatus = new System.Windows.Forms.Label();
            this.txtFileStatus = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.chkPrivate = new System.Windows.Forms.CheckBox();
            this.chkSilent = new System.Windows.Forms.CheckBox();
            this.chkShowInOutlook = new System.Windows.Forms.CheckBox();
            this.lnkOutlookWarning = new WorkflowManager.Controls.WarningLink();
            this.ownerSelect = new WorkflowManager.Controls.OwnerSelect();
            this.addWhenControl = new WorkflowManager.Controls.AddWhenControl();
            this.billingOptionsControl = new WorkflowManager.Controls.BillingOptionsControl();
            this.lblStart = new System.Windows.Forms.Label();
            this.dsStart = new WorkflowManager.Controls.DateSelect();
            this.lblDue = new System.Windows.Forms.Label();
            this.dsDue = new WorkflowManager.Controls.DateSelect();
            this.lblReminder = new System.Windows.Forms.Label();
            this.dsReminder = new WorkflowManager.Controls.DateSelect();
            this.lblReminderTime = new System.Windows.Forms.Label();
            this.txtReminderTime = new System.Windows.Forms.TextBox();
            this.lnkDatesInfo = new WorkflowManager.Controls.InfoLink();
            this.lblTaskStatus = new System.Windows.Forms.Label();
            this.cboTaskStatus = new System.Windows.Forms.ComboBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.numPercent = new System.Windows.Forms.NumericUpDown();
            this.lblTaskStart = new System.Windows.Forms.Label();
            this.dtpTaskStart = new System.Windows.Forms.DateTimePicker();
            this.lblTaskDue = new System.Windows.Forms.Label();
            this.dtpTaskDue = new System.Windows.Forms.DateTimePicker();
            this.lblTaskReminder = new System.Windows.Forms.Label();
            this.dtpTaskReminder = new System.Windows.Forms.DateTimePicker();
            this.lstInputs = new System.Windows.Forms.ListBox();
            this.btnAddInput = new System.Windows.Forms.Button();
            this.btnRemoveInput = new System.Windows.Forms.Button();
            this.lblInputField = new System.Windows.Forms.Label();
            this.fsInputField = new WorkflowManager.Controls.InputFieldSelect();
            this.lblInputLabel = new System.Windows.Forms.Label();
            this.txtInputLabel = new System.Windows.Forms.TextBox();
            this.chkInputRequired = new System.Windows.Forms.CheckBox();
            this.lblInputDefault = new System.Windows.Forms.Label();
            this.dsInputDefault = new WorkflowManager.Controls.DateSelect();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.cboTemplate = new System.Windows.Forms.ComboBox();
            this.lblReviewer = new System.Windows.Forms.Label();
            this.cboReviewer = new System.Windows.Forms.ComboBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.lblTrue = new System.Windows.Forms.Label();
            this.txtTrue = new System.Windows.Forms.TextBox();
            this.lblFalse = new System.Windows.Forms.Label();
            this.txtFalse = new System.Windows.Forms.TextBox();
            this.lstComparisons = new System.Windows.Forms.ListBox();
            this.btnAddComparison = new System.Windows.Forms.Button();
            this.btnRemoveComparison = new System.Windows.Forms.Button();
            this.grpLeft = new System.Windows.Forms.GroupBox();
            this.chkLeftNeg1 = new System.Windows.Forms.CheckBox();
            this.fsLeft1 = new WorkflowManager.Controls.ReadOnlyFieldSelect();
            this.chkLeftNeg2 = new System.Windows.Forms.CheckBox();
            this.fsLeft2 = new WorkflowManager.Controls.ReadOnlyFieldSelect();
            this.lblLeftConst = new System.Windows.Forms.Label();
            this.txtLeftConst = new System.Windows.Forms.TextBox();
            this.grpRight = new System.Windows.Forms.GroupBox();
            this.chkRightNeg1 = new System.Windows.Forms.CheckBox();
            this.fsRight1 = new WorkflowManager.Controls.ReadOnlyFieldSelect();
            this.chkRightNeg2 = new System.Windows.Forms.CheckBox();
            this.fsRight2 = new WorkflowManager.Controls.ReadOnlyFieldSelect();
            this.lblRightConst = new System.Windows.Forms.Label();
            this.txtRightConst = new System.Windows.Forms.TextBox();
            this.lblOperator = new System.Windows.Forms.Label();
            this.cboOperator = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabs.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabDates.SuspendLayout();
            this.tabTask.SuspendLayout();
            this.tabInputs.SuspendLayout();
            this.tabDocument.SuspendLayout();
            this.tabQuestion.SuspendLayout();
            this.tabComparisons.SuspendLayout();
            this.grpLeft.SuspendLayout();
            this.grpRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabGeneral);
            this.tabs.Controls.Add(this.tabDates);
            this.tabs.Controls.Add(this.tabTask);
            this.tabs.Controls.Add(this.tabInputs);
            this.tabs.Controls.Add(this.tabDocument);
            this.tabs.Controls.Add(this.tabQuestion);
            this.tabs.Controls.Add(this.tabComparisons);
            this.tabs.Location = new System.Drawing.Point(8, 8);
            this.tabs.Name = "tabs";
            this.tabs.Size = new System.Drawing.Size(504, 348);
            this.tabs.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.lblSubject);
            this.tabGeneral.Controls.Add(this.txtSubject);
            this.tabGeneral.Controls.Add(this.lblPriority);
            this.tabGeneral.Controls.Add(this.cboPriority);
            this.tabGeneral.Controls.Add(this.lblFileStatus);
            this.tabGeneral.Controls.Add(this.txtFileStatus);
            this.tabGeneral.Controls.Add(this.lblDescription);
            this.tabGeneral.Controls.Add(this.txtDescription);
            this.tabGeneral.Controls.Add(this.chkPrivate);
            this.tabGeneral.Controls.Add(this.chkSilent);
            this.tabGeneral.Controls.Add(this.chkShowInOutlook);
            this.tabGeneral.Controls.Add(this.lnkOutlookWarning);
            this.tabGeneral.Controls.Add(this.ownerSelect);
            this.tabGeneral.Controls.Add(this.addWhenControl);
            this.tabGeneral.Controls.Add(this.billingOptionsControl);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(496, 322);
            this.tabGeneral.TabIndex = 1;
            this.tabGeneral.Text = "General";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // tabDates
            // 
            this.tabDates.Controls.Add(this.lblStart);
            this.tabDates.Controls.Add(this.dsStart);
            this.tabDates.Controls.Add(this.lblDue);
            this.tabDates.Controls.Add(this.dsDue);
            this.tabDates.Controls.Add(this.lblReminder);
            this.tabDates.Controls.Add(this.dsReminder);
            this.tabDates.Controls.Add(this.lblReminderTime);
            this.tabDates.Controls.Add(this.txtReminderTime);
            this.tabDates.Controls.Add(this.lnkDatesInfo);
            this.tabDates.Location = new System.Drawing.Point(4, 22);
            this.tabDates.Name = "tabDates";
            this.tabDates.Size = new System.Drawing.Size(496, 322);
            this.tabDates.TabIndex = 2;
            this.tabDates.Text = "Dates";
            this.tabDates.Padding = new System.Windows.Forms.Padding(3);
            this.tabDates.UseVisualStyleBackColor = true;
            // 
            // tabTask
            // 
            this.tabTask.Controls.Add(this.lblTaskStatus);
            this.tabTask.Controls.Add(this.cboTaskStatus);
            this.tabTask.Controls.Add(this.lblPercent);
            this.tabTask.Controls.Add(this.numPercent);
            this.tabTask.Controls.Add(this.lblTaskStart);
            this.tabTask.Controls.Add(this.dtpTaskStart);
            this.tabTask.Controls.Add(this.lblTaskDue);
            this.tabTask.Controls.Add(this.dtpTaskDue);
            this.tabTask.Controls.Add(this.lblTaskReminder);
            this.tabTask.Controls.Add(this.dtpTaskReminder);
            this.tabTask.Location = new System.Drawing.Point(4, 22);
            this.tabTask.Name = "tabTask";
            this.tabTask.Size = new System.Drawing.Size(496, 322);
            this.tabTask.TabIndex = 3;
            this.tabTask.Text = "Task";
            this.tabTask.Padding = new System.Windows.Forms.Padding(3);
            this.tabTask.UseVisualStyleBackColor = true;
            // 
            // tabInputs
            // 
            this.tabInputs.Controls.Add(this.lstInputs);
            this.tabInputs.Controls.Add(this.btnAddInput);
            this.tabInputs.Controls.Add(this.btnRemoveInput);
            this.tabInputs.Controls.Add(this.lblInputField);
            this.tabInputs.Controls.Add(this.fsInputField);
            this.tabInputs.Controls.Add(this.lblInputLabel);
            this.tabInputs.Controls.Add(this.txtInputLabel);
            this.tabInputs.Controls.Add(this.chkInputRequired);
            this.tabInputs.Controls.Add(this.lblInputDefault);
            this.tabInputs.Controls.Add(this.dsInputDefault);
            this.tabInputs.Location = new System.Drawing.Point(4, 22);
            this.tabInputs.Name = "tabInputs";
            this.tabInputs.Size = new System.Drawing.Size(496, 322);
            this.tabInputs.TabIndex = 4;
            this.tabInputs.Text = "Inputs";
            this.tabInputs.Padding = new System.Windows.Forms.Padding(3);
            this.tabInputs.UseVisualStyleBackColor = true;
            // 
            // tabDocument
            // 
            this.tabDocument.Controls.Add(this.lblTemplate);
            this.tabDocument.Controls.Add(this.cboTemplate);
            this.tabDocument.Controls.Add(this.lblReviewer);
            this.tabDocument.Controls.Add(this.cboReviewer);
            this.tabDocument.Location = new System.Drawing.Point(4, 22);
            this.tabDocument.Name = "tabDocument";
            this.tabDocument.Size = new System.Drawing.Size(496, 322);
            this.tabDocument.TabIndex = 5;
            this.tabDocument.Text = "Document";
            this.tabDocument.Padding = new System.Windows.Forms.Padding(3);
            this.tabDocument.UseVisualStyleBackColor = true;
            // 
            // tabQuestion
            // 
            this.tabQuestion.Controls.Add(this.lblCaption);
            this.tabQuestion.Controls.Add(this.txtCaption);
            this.tabQuestion.Controls.Add(this.lblMessage);
            this.tabQuestion.Controls.Add(this.txtMessage);
            this.tabQuestion.Controls.Add(this.lblTrue);
            this.tabQuestion.Controls.Add(this.txtTrue);
            this.tabQuestion.Controls.Add(this.lblFalse);
            this.tabQuestion.Controls.Add(this.txtFalse);
            this.tabQuestion.Location = new System.Drawing.Point(4, 22);
            this.tabQuestion.Name = "tabQuestion";
            this.tabQuestion.Size = new System.Drawing.Size(496, 322);
            this.tabQuestion.TabIndex = 6;
            this.tabQuestion.Text = "Question";
            this.tabQuestion.Padding = new System.Windows.Forms.Padding(3);
            this.tabQuestion.UseVisualStyleBackColor = true;
            // 
            // tabComparisons
            // 
            this.tabComparisons.Controls.Add(this.lstComparisons);
            this.tabComparisons.Controls.Add(this.btnAddComparison);
            this.tabComparisons.Controls.Add(this.btnRemoveComparison);
            this.tabComparisons.Controls.Add(this.grpLeft);
            this.tabComparisons.Controls.Add(this.grpRight);
            this.tabComparisons.Controls.Add(this.lblOperator);
            this.tabComparisons.Controls.Add(this.cboOperator);
            this.tabComparisons.Location = new System.Drawing.Point(4, 22);
            this.tabComparisons.Name = "tabComparisons";
            this.tabComparisons.Size = new System.Drawing.Size(496, 322);
            this.tabComparisons.TabIndex = 7;
            this.tabComparisons.Text = "Comparisons";
            this.tabComparisons.Padding = new System.Windows.Forms.Padding(3);
            this.tabComparisons.UseVisualStyleBackColor = true;
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(8, 11);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.TabIndex = 8;
            this.lblSubject.AutoSize = true;
            this.lblSubject.Text = "Subject:";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(90, 8);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(390, 20);
            this.txtSubject.TabIndex = 9;
            this.txtSubject.MaxLength = 100;
            // 
            // lblPriority
            // 
            this.lblPriority.Location = new System.Drawing.Point(8, 37);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.TabIndex = 10;
            this.lblPriority.AutoSize = true;
            this.lblPriority.Text = "Priority:";
            // 
            // cboPriority
            // 
            this.cboPriority.Location = new System.Drawing.Point(90, 34);
            this.cboPriority.Name = "cboPriority";
            this.cboPriority.Size = new System.Drawing.Size(90, 21);
            this.cboPriority.TabIndex = 11;
            this.cboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblFileStatus
            // 
            this.lblFileStatus.Location = new System.Drawing.Point(200, 37);
            this.lblFileStatus.Name = "lblFileStatus";
            this.lblFileStatus.TabIndex = 12;
            this.lblFileStatus.AutoSize = true;
            this.lblFileStatus.Text = "File status:";
            // 
            // txtFileStatus
            // 
            this.txtFileStatus.Location = new System.Drawing.Point(270, 34);
            this.txtFileStatus.Name = "txtFileStatus";
            this.txtFileStatus.Size = new System.Drawing.Size(210, 20);
            this.txtFileStatus.TabIndex = 13;
            this.txtFileStatus.MaxLength = 50;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(8, 63);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TabIndex = 14;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Text = "Description:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(90, 60);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(390, 56);
            this.txtDescription.TabIndex = 15;
            this.txtDescription.Multiline = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // chkPrivate
            // 
            this.chkPrivate.Location = new System.Drawing.Point(90, 122);
            this.chkPrivate.Name = "chkPrivate";
            this.chkPrivate.Size = new System.Drawing.Size(70, 17);
            this.chkPrivate.TabIndex = 16;
            this.chkPrivate.Text = "Private";
            // 
            // chkSilent
            // 
            this.chkSilent.Location = new System.Drawing.Point(165, 122);
            this.chkSilent.Name = "chkSilent";
            this.chkSilent.Size = new System.Drawing.Size(70, 17);
            this.chkSilent.TabIndex = 17;
            this.chkSilent.Text = "Silent";
            // 
            // chkShowInOutlook
            // 
            this.chkShowInOutlook.Location = new System.Drawing.Point(240, 122);
            this.chkShowInOutlook.Name = "chkShowInOutlook";
            this.chkShowInOutlook.Size = new System.Drawing.Size(110, 17);
            this.chkShowInOutlook.TabIndex = 18;
            this.chkShowInOutlook.Text = "Show in Outlook";
            this.chkShowInOutlook.CheckedChanged += new System.EventHandler(this.chkShowInOutlook_CheckedChanged);
            // 
            // lnkOutlookWarning
            // 
            this.lnkOutlookWarning.Location = new System.Drawing.Point(355, 123);
            this.lnkOutlookWarning.Name = "lnkOutlookWarning";
            this.lnkOutlookWarning.Size = new System.Drawing.Size(60, 13);
            this.lnkOutlookWarning.TabIndex = 19;
            this.lnkOutlookWarning.AutoSize = true;
            this.lnkOutlookWarning.WarningTitle = "Show in Outlook";
            this.lnkOutlookWarning.WarningMessage = "The task owner has no Outlook access, so the task cannot be shown in Outlook.";
            // 
            // ownerSelect
            // 
            this.ownerSelect.Location = new System.Drawing.Point(8, 148);
            this.ownerSelect.Name = "ownerSelect";
            this.ownerSelect.Size = new System.Drawing.Size(208, 73);
            this.ownerSelect.TabIndex = 20;
            // 
            // addWhenControl
            // 
            this.addWhenControl.Location = new System.Drawing.Point(228, 148);
            this.addWhenControl.Name = "addWhenControl";
            this.addWhenControl.Size = new System.Drawing.Size(211, 74);
            this.addWhenControl.TabIndex = 21;
            // 
            // billingOptionsControl
            // 
            this.billingOptionsControl.Location = new System.Drawing.Point(8, 228);
            this.billingOptionsControl.Name = "billingOptionsControl";
            this.billingOptionsControl.Size = new System.Drawing.Size(403, 71);
            this.billingOptionsControl.TabIndex = 22;
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(8, 12);
            this.lblStart.Name = "lblStart";
            this.lblStart.TabIndex = 23;
            this.lblStart.AutoSize = true;
            this.lblStart.Text = "Start:";
            // 
            // dsStart
            // 
            this.dsStart.Location = new System.Drawing.Point(90, 8);
            this.dsStart.Name = "dsStart";
            this.dsStart.Size = new System.Drawing.Size(398, 21);
            this.dsStart.TabIndex = 24;
            // 
            // lblDue
            // 
            this.lblDue.Location = new System.Drawing.Point(8, 40);
            this.lblDue.Name = "lblDue";
            this.lblDue.TabIndex = 25;
            this.lblDue.AutoSize = true;
            this.lblDue.Text = "Due:";
            // 
            // dsDue
            // 
            this.dsDue.Location = new System.Drawing.Point(90, 36);
            this.dsDue.Name = "dsDue";
            this.dsDue.Size = new System.Drawing.Size(398, 21);
            this.dsDue.TabIndex = 26;
            // 
            // lblReminder
            // 
            this.lblReminder.Location = new System.Drawing.Point(8, 68);
            this.lblReminder.Name = "lblReminder";
            this.lblReminder.TabIndex = 27;
            this.lblReminder.AutoSize = true;
            this.lblReminder.Text = "Reminder:";
            // 
            // dsReminder
            // 
            this.dsReminder.Location = new System.Drawing.Point(90, 64);
            this.dsReminder.Name = "dsReminder";
            this.dsReminder.Size = new System.Drawing.Size(398, 21);
            this.dsReminder.TabIndex = 28;
            // 
            // lblReminderTime
            // 
            this.lblReminderTime.Location = new System.Drawing.Point(8, 96);
            this.lblReminderTime.Name = "lblReminderTime";
            this.lblReminderTime.TabIndex = 29;
            this.lblReminderTime.AutoSize = true;
            this.lblReminderTime.Text = "Reminder time:";
            // 
            // txtReminderTime
            // 
            this.txtReminderTime.Location = new System.Drawing.Point(90, 92);
            this.txtReminderTime.Name = "txtReminderTime";
            this.txtReminderTime.Size = new System.Drawing.Size(60, 20);
            this.txtReminderTime.TabIndex = 30;
            this.txtReminderTime.MaxLength = 10;
            // 
            // lnkDatesInfo
            // 
            this.lnkDatesInfo.Location = new System.Drawing.Point(90, 122);
            this.lnkDatesInfo.Name = "lnkDatesInfo";
            this.lnkDatesInfo.Size = new System.Drawing.Size(80, 13);
            this.lnkDatesInfo.TabIndex = 31;
            this.lnkDatesInfo.AutoSize = true;
            this.lnkDatesInfo.Text = "About dates";
            this.lnkDatesInfo.InfoTitle = "Dates";
            this.lnkDatesInfo.InfoMessage = "Each date is counted from the date chosen in the list, plus the offset: 5 is five days, -3w three weeks before, 2m two months after. A Database Field date takes its value from the file's field.";
            // 
            // lblTaskStatus
            // 
            this.lblTaskStatus.Location = new System.Drawing.Point(8, 12);
            this.lblTaskStatus.Name = "lblTaskStatus";
            this.lblTaskStatus.TabIndex = 32;
            this.lblTaskStatus.AutoSize = true;
            this.lblTaskStatus.Text = "Status:";
            // 
            // cboTaskStatus
            // 
            this.cboTaskStatus.Location = new System.Drawing.Point(110, 8);
            this.cboTaskStatus.Name = "cboTaskStatus";
            this.cboTaskStatus.Size = new System.Drawing.Size(170, 21);
            this.cboTaskStatus.TabIndex = 33;
            this.cboTaskStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(8, 40);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.TabIndex = 34;
            this.lblPercent.AutoSize = true;
            this.lblPercent.Text = "% complete:";
            // 
            // numPercent
            // 
            this.numPercent.Location = new System.Drawing.Point(110, 37);
            this.numPercent.Name = "numPercent";
            this.numPercent.Size = new System.Drawing.Size(60, 20);
            this.numPercent.TabIndex = 35;
            // 
            // lblTaskStart
            // 
            this.lblTaskStart.Location = new System.Drawing.Point(8, 68);
            this.lblTaskStart.Name = "lblTaskStart";
            this.lblTaskStart.TabIndex = 36;
            this.lblTaskStart.AutoSize = true;
            this.lblTaskStart.Text = "Start date:";
            // 
            // dtpTaskStart
            // 
            this.dtpTaskStart.Location = new System.Drawing.Point(110, 64);
            this.dtpTaskStart.Name = "dtpTaskStart";
            this.dtpTaskStart.Size = new System.Drawing.Size(170, 20);
            this.dtpTaskStart.TabIndex = 37;
            this.dtpTaskStart.ShowCheckBox = true;
            this.dtpTaskStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTaskStart.CustomFormat = "dd/MM/yyyy HH:mm";
            // 
            // lblTaskDue
            // 
            this.lblTaskDue.Location = new System.Drawing.Point(8, 96);
            this.lblTaskDue.Name = "lblTaskDue";
            this.lblTaskDue.TabIndex = 38;
            this.lblTaskDue.AutoSize = true;
            this.lblTaskDue.Text = "Due date:";
            // 
            // dtpTaskDue
            // 
            this.dtpTaskDue.Location = new System.Drawing.Point(110, 92);
            this.dtpTaskDue.Name = "dtpTaskDue";
            this.dtpTaskDue.Size = new System.Drawing.Size(170, 20);
            this.dtpTaskDue.TabIndex = 39;
            this.dtpTaskDue.ShowCheckBox = true;
            this.dtpTaskDue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTaskDue.CustomFormat = "dd/MM/yyyy HH:mm";
            // 
            // lblTaskReminder
            // 
            this.lblTaskReminder.Location = new System.Drawing.Point(8, 124);
            this.lblTaskReminder.Name = "lblTaskReminder";
            this.lblTaskReminder.TabIndex = 40;
            this.lblTaskReminder.AutoSize = true;
            this.lblTaskReminder.Text = "Reminder:";
            // 
            // dtpTaskReminder
            // 
            this.dtpTaskReminder.Location = new System.Drawing.Point(110, 120);
            this.dtpTaskReminder.Name = "dtpTaskReminder";
            this.dtpTaskReminder.Size = new System.Drawing.Size(170, 20);
            this.dtpTaskReminder.TabIndex = 41;
            this.dtpTaskReminder.ShowCheckBox = true;
            this.dtpTaskReminder.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTaskReminder.CustomFormat = "dd/MM/yyyy HH:mm";
            // 
            // lstInputs
            // 
            this.lstInputs.Location = new System.Drawing.Point(8, 8);
            this.lstInputs.Name = "lstInputs";
            this.lstInputs.Size = new System.Drawing.Size(380, 95);
            this.lstInputs.TabIndex = 42;
            this.lstInputs.IntegralHeight = false;
            this.lstInputs.SelectedIndexChanged += new System.EventHandler(this.lstInputs_SelectedIndexChanged);
            // 
            // btnAddInput
            // 
            this.btnAddInput.Location = new System.Drawing.Point(396, 8);
            this.btnAddInput.Name = "btnAddInput";
            this.btnAddInput.Size = new System.Drawing.Size(90, 23);
            this.btnAddInput.TabIndex = 43;
            this.btnAddInput.Text = "Add";
            this.btnAddInput.Click += new System.EventHandler(this.btnAddInput_Click);
            // 
            // btnRemoveInput
            // 
            this.btnRemoveInput.Location = new System.Drawing.Point(396, 37);
            this.btnRemoveInput.Name = "btnRemoveInput";
            this.btnRemoveInput.Size = new System.Drawing.Size(90, 23);
            this.btnRemoveInput.TabIndex = 44;
            this.btnRemoveInput.Text = "Remove";
            this.btnRemoveInput.Click += new System.EventHandler(this.btnRemoveInput_Click);
            // 
            // lblInputField
            // 
            this.lblInputField.Location = new System.Drawing.Point(8, 116);
            this.lblInputField.Name = "lblInputField";
            this.lblInputField.TabIndex = 45;
            this.lblInputField.AutoSize = true;
            this.lblInputField.Text = "Field:";
            // 
            // fsInputField
            // 
            this.fsInputField.Location = new System.Drawing.Point(90, 112);
            this.fsInputField.Name = "fsInputField";
            this.fsInputField.Size = new System.Drawing.Size(300, 21);
            this.fsInputField.TabIndex = 46;
            this.fsInputField.FieldChanged += new WorkflowManager.Controls.ValueChangedEventHandler(this.fsInputField_FieldChanged);
            // 
            // lblInputLabel
            // 
            this.lblInputLabel.Location = new System.Drawing.Point(8, 144);
            this.lblInputLabel.Name = "lblInputLabel";
            this.lblInputLabel.TabIndex = 47;
            this.lblInputLabel.AutoSize = true;
            this.lblInputLabel.Text = "Label:";
            // 
            // txtInputLabel
            // 
            this.txtInputLabel.Location = new System.Drawing.Point(90, 140);
            this.txtInputLabel.Name = "txtInputLabel";
            this.txtInputLabel.Size = new System.Drawing.Size(300, 20);
            this.txtInputLabel.TabIndex = 48;
            this.txtInputLabel.MaxLength = 100;
            // 
            // chkInputRequired
            // 
            this.chkInputRequired.Location = new System.Drawing.Point(90, 168);
            this.chkInputRequired.Name = "chkInputRequired";
            this.chkInputRequired.Size = new System.Drawing.Size(100, 17);
            this.chkInputRequired.TabIndex = 49;
            this.chkInputRequired.Text = "Required";
            // 
            // lblInputDefault
            // 
            this.lblInputDefault.Location = new System.Drawing.Point(8, 196);
            this.lblInputDefault.Name = "lblInputDefault";
            this.lblInputDefault.TabIndex = 50;
            this.lblInputDefault.AutoSize = true;
            this.lblInputDefault.Text = "Default date:";
            // 
            // dsInputDefault
            // 
            this.dsInputDefault.Location = new System.Drawing.Point(90, 192);
            this.dsInputDefault.Name = "dsInputDefault";
            this.dsInputDefault.Size = new System.Drawing.Size(398, 21);
            this.dsInputDefault.TabIndex = 51;
            this.dsInputDefault.ListType = WorkflowManager.Controls.DateSelect.ListTypes.ItemDates;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Location = new System.Drawing.Point(8, 12);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.TabIndex = 52;
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Text = "Document template:";
            // 
            // cboTemplate
            // 
            this.cboTemplate.Location = new System.Drawing.Point(130, 8);
            this.cboTemplate.Name = "cboTemplate";
            this.cboTemplate.Size = new System.Drawing.Size(300, 21);
            this.cboTemplate.TabIndex = 53;
            this.cboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblReviewer
            // 
            this.lblReviewer.Location = new System.Drawing.Point(8, 40);
            this.lblReviewer.Name = "lblReviewer";
            this.lblReviewer.TabIndex = 54;
            this.lblReviewer.AutoSize = true;
            this.lblReviewer.Text = "Reviewer:";
            // 
            // cboReviewer
            // 
            this.cboReviewer.Location = new System.Drawing.Point(130, 36);
            this.cboReviewer.Name = "cboReviewer";
            this.cboReviewer.Size = new System.Drawing.Size(200, 21);
            this.cboReviewer.TabIndex = 55;
            this.cboReviewer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(8, 12);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.TabIndex = 56;
            this.lblCaption.AutoSize = true;
            this.lblCaption.Text = "Caption:";
            // 
            // txtCaption
            // 
            this.txtCaption.Location = new System.Drawing.Point(110, 8);
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(370, 20);
            this.txtCaption.TabIndex = 57;
            this.txtCaption.MaxLength = 100;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(8, 40);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TabIndex = 58;
            this.lblMessage.AutoSize = true;
            this.lblMessage.Text = "Message:";
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(110, 36);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(370, 60);
            this.txtMessage.TabIndex = 59;
            this.txtMessage.MaxLength = 255;
            this.txtMessage.Multiline = true;
            // 
            // lblTrue
            // 
            this.lblTrue.Location = new System.Drawing.Point(8, 106);
            this.lblTrue.Name = "lblTrue";
            this.lblTrue.TabIndex = 60;
            this.lblTrue.AutoSize = true;
            this.lblTrue.Text = "\"True\" answer:";
            // 
            // txtTrue
            // 
            this.txtTrue.Location = new System.Drawing.Point(110, 102);
            this.txtTrue.Name = "txtTrue";
            this.txtTrue.Size = new System.Drawing.Size(150, 20);
            this.txtTrue.TabIndex = 61;
            this.txtTrue.MaxLength = 50;
            // 
            // lblFalse
            // 
            this.lblFalse.Location = new System.Drawing.Point(8, 134);
            this.lblFalse.Name = "lblFalse";
            this.lblFalse.TabIndex = 62;
            this.lblFalse.AutoSize = true;
            this.lblFalse.Text = "\"False\" answer:";
            // 
            // txtFalse
            // 
            this.txtFalse.Location = new System.Drawing.Point(110, 130);
            this.txtFalse.Name = "txtFalse";
            this.txtFalse.Size = new System.Drawing.Size(150, 20);
            this.txtFalse.TabIndex = 63;
            this.txtFalse.MaxLength = 50;
            // 
            // lstComparisons
            // 
            this.lstComparisons.Location = new System.Drawing.Point(8, 8);
            this.lstComparisons.Name = "lstComparisons";
            this.lstComparisons.Size = new System.Drawing.Size(380, 60);
            this.lstComparisons.TabIndex = 64;
            this.lstComparisons.IntegralHeight = false;
            this.lstComparisons.SelectedIndexChanged += new System.EventHandler(this.lstComparisons_SelectedIndexChanged);
            // 
            // btnAddComparison
            // 
            this.btnAddComparison.Location = new System.Drawing.Point(396, 8);
            this.btnAddComparison.Name = "btnAddComparison";
            this.btnAddComparison.Size = new System.Drawing.Size(90, 23);
            this.btnAddComparison.TabIndex = 65;
            this.btnAddComparison.Text = "Add";
            this.btnAddComparison.Click += new System.EventHandler(this.btnAddComparison_Click);
            // 
            // btnRemoveComparison
            // 
            this.btnRemoveComparison.Location = new System.Drawing.Point(396, 37);
            this.btnRemoveComparison.Name = "btnRemoveComparison";
            this.btnRemoveComparison.Size = new System.Drawing.Size(90, 23);
            this.btnRemoveComparison.TabIndex = 66;
            this.btnRemoveComparison.Text = "Remove";
            this.btnRemoveComparison.Click += new System.EventHandler(this.btnRemoveComparison_Click);
            // 
            // grpLeft
            // 
            this.grpLeft.Controls.Add(this.chkLeftNeg1);
            this.grpLeft.Controls.Add(this.fsLeft1);
            this.grpLeft.Controls.Add(this.chkLeftNeg2);
            this.grpLeft.Controls.Add(this.fsLeft2);
            this.grpLeft.Controls.Add(this.lblLeftConst);
            this.grpLeft.Controls.Add(this.txtLeftConst);
            this.grpLeft.Location = new System.Drawing.Point(8, 72);
            this.grpLeft.Name = "grpLeft";
            this.grpLeft.Size = new System.Drawing.Size(480, 98);
            this.grpLeft.TabIndex = 67;
            this.grpLeft.Text = "Left term";
            // 
            // chkLeftNeg1
            // 
            this.chkLeftNeg1.Location = new System.Drawing.Point(8, 20);
            this.chkLeftNeg1.Name = "chkLeftNeg1";
            this.chkLeftNeg1.Size = new System.Drawing.Size(70, 17);
            this.chkLeftNeg1.TabIndex = 68;
            this.chkLeftNeg1.Text = "negative";
            // 
            // fsLeft1
            // 
            this.fsLeft1.Location = new System.Drawing.Point(80, 18);
            this.fsLeft1.Name = "fsLeft1";
            this.fsLeft1.Size = new System.Drawing.Size(300, 21);
            this.fsLeft1.TabIndex = 69;
            // 
            // chkLeftNeg2
            // 
            this.chkLeftNeg2.Location = new System.Drawing.Point(8, 46);
            this.chkLeftNeg2.Name = "chkLeftNeg2";
            this.chkLeftNeg2.Size = new System.Drawing.Size(70, 17);
            this.chkLeftNeg2.TabIndex = 70;
            this.chkLeftNeg2.Text = "negative";
            // 
            // fsLeft2
            // 
            this.fsLeft2.Location = new System.Drawing.Point(80, 44);
            this.fsLeft2.Name = "fsLeft2";
            this.fsLeft2.Size = new System.Drawing.Size(300, 21);
            this.fsLeft2.TabIndex = 71;
            // 
            // lblLeftConst
            // 
            this.lblLeftConst.Location = new System.Drawing.Point(8, 74);
            this.lblLeftConst.Name = "lblLeftConst";
            this.lblLeftConst.TabIndex = 72;
            this.lblLeftConst.AutoSize = true;
            this.lblLeftConst.Text = "Constant:";
            // 
            // txtLeftConst
            // 
            this.txtLeftConst.Location = new System.Drawing.Point(80, 71);
            this.txtLeftConst.Name = "txtLeftConst";
            this.txtLeftConst.Size = new System.Drawing.Size(150, 20);
            this.txtLeftConst.TabIndex = 73;
            // 
            // grpRight
            // 
            this.grpRight.Controls.Add(this.chkRightNeg1);
            this.grpRight.Controls.Add(this.fsRight1);
            this.grpRight.Controls.Add(this.chkRightNeg2);
            this.grpRight.Controls.Add(this.fsRight2);
            this.grpRight.Controls.Add(this.lblRightConst);
            this.grpRight.Controls.Add(this.txtRightConst);
            this.grpRight.Location = new System.Drawing.Point(8, 204);
            this.grpRight.Name = "grpRight";
            this.grpRight.Size = new System.Drawing.Size(480, 98);
            this.grpRight.TabIndex = 74;
            this.grpRight.Text = "Right term";
            // 
            // chkRightNeg1
            // 
            this.chkRightNeg1.Location = new System.Drawing.Point(8, 20);
            this.chkRightNeg1.Name = "chkRightNeg1";
            this.chkRightNeg1.Size = new System.Drawing.Size(70, 17);
            this.chkRightNeg1.TabIndex = 75;
            this.chkRightNeg1.Text = "negative";
            // 
            // fsRight1
            // 
            this.fsRight1.Location = new System.Drawing.Point(80, 18);
            this.fsRight1.Name = "fsRight1";
            this.fsRight1.Size = new System.Drawing.Size(300, 21);
            this.fsRight1.TabIndex = 76;
            // 
            // chkRightNeg2
            // 
            this.chkRightNeg2.Location = new System.Drawing.Point(8, 46);
            this.chkRightNeg2.Name = "chkRightNeg2";
            this.chkRightNeg2.Size = new System.Drawing.Size(70, 17);
            this.chkRightNeg2.TabIndex = 77;
            this.chkRightNeg2.Text = "negative";
            // 
            // fsRight2
            // 
            this.fsRight2.Location = new System.Drawing.Point(80, 44);
            this.fsRight2.Name = "fsRight2";
            this.fsRight2.Size = new System.Drawing.Size(300, 21);
            this.fsRight2.TabIndex = 78;
            // 
            // lblRightConst
            // 
            this.lblRightConst.Location = new System.Drawing.Point(8, 74);
            this.lblRightConst.Name = "lblRightConst";
            this.lblRightConst.TabIndex = 79;
            this.lblRightConst.AutoSize = true;
            this.lblRightConst.Text = "Constant:";
            // 
            // txtRightConst
            // 
            this.txtRightConst.Location = new System.Drawing.Point(80, 71);
            this.txtRightConst.Name = "txtRightConst";
            this.txtRightConst.Size = new System.Drawing.Size(150, 20);
            this.txtRightConst.TabIndex = 80;
            // 
            // lblOperator
            // 
            this.lblOperator.Location = new System.Drawing.Point(8, 180);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.TabIndex = 81;
            this.lblOperator.AutoSize = true;
            this.lblOperator.Text = "Operator:";
            // 
            // cboOperator
            // 
            this.cboOperator.Location = new System.Drawing.Point(80, 177);
            this.cboOperator.Name = "cboOperator";
            this.cboOperator.Size = new System.Drawing.Size(80, 21);
            this.cboOperator.TabIndex = 82;
            this.cboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(356, 364);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 83;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(437, 364);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 84;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // ItemPropertiesForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 395);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Item Properties";
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).EndInit();
            this.grpRight.ResumeLayout(false);
            this.grpRight.PerformLayout();
            this.grpLeft.ResumeLayout(false);
            this.grpLeft.PerformLayout();
            this.tabComparisons.ResumeLayout(false);
            this.tabComparisons.PerformLayout();
            this.tabQuestion.ResumeLayout(false);
            this.tabQuestion.PerformLayout();
            this.tabDocument.ResumeLayout(false);
            this.tabDocument.PerformLayout();
            this.tabInputs.ResumeLayout(false);
            this.tabInputs.PerformLayout();
            this.tabTask.ResumeLayout(false);
            this.tabTask.PerformLayout();
            this.tabDates.ResumeLayout(false);
            this.tabDates.PerformLayout();
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabDates;
        private System.Windows.Forms.TabPage tabTask;
        private System.Windows.Forms.TabPage tabInputs;
        private System.Windows.Forms.TabPage tabDocument;
        private System.Windows.Forms.TabPage tabQuestion;
        private System.Windows.Forms.TabPage tabComparisons;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblPriority;
        private System.Windows.Forms.ComboBox cboPriority;
        private System.Windows.Forms.Label lblFileStatus;
        private System.Windows.Forms.TextBox txtFileStatus;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.CheckBox chkPrivate;
        private System.Windows.Forms.CheckBox chkSilent;
        private System.Windows.Forms.CheckBox chkShowInOutlook;
        private WorkflowManager.Controls.WarningLink lnkOutlookWarning;
        private WorkflowManager.Controls.OwnerSelect ownerSelect;
        private WorkflowManager.Controls.AddWhenControl addWhenControl;
        private WorkflowManager.Controls.BillingOptionsControl billingOptionsControl;
        private System.Windows.Forms.Label lblStart;
        private WorkflowManager.Controls.DateSelect dsStart;
        private System.Windows.Forms.Label lblDue;
        private WorkflowManager.Controls.DateSelect dsDue;
        private System.Windows.Forms.Label lblReminder;
        private WorkflowManager.Controls.DateSelect dsReminder;
        private System.Windows.Forms.Label lblReminderTime;
        private System.Windows.Forms.TextBox txtReminderTime;
        private WorkflowManager.Controls.InfoLink lnkDatesInfo;
        private System.Windows.Forms.Label lblTaskStatus;
        private System.Windows.Forms.ComboBox cboTaskStatus;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.NumericUpDown numPercent;
        private System.Windows.Forms.Label lblTaskStart;
        private System.Windows.Forms.DateTimePicker dtpTaskStart;
        private System.Windows.Forms.Label lblTaskDue;
        private System.Windows.Forms.DateTimePicker dtpTaskDue;
        private System.Windows.Forms.Label lblTaskReminder;
        private System.Windows.Forms.DateTimePicker dtpTaskReminder;
        private System.Windows.Forms.ListBox lstInputs;
        private System.Windows.Forms.Button btnAddInput;
        private System.Windows.Forms.Button btnRemoveInput;
        private System.Windows.Forms.Label lblInputField;
        private WorkflowManager.Controls.InputFieldSelect fsInputField;
        private System.Windows.Forms.Label lblInputLabel;
        private System.Windows.Forms.TextBox txtInputLabel;
        private System.Windows.Forms.CheckBox chkInputRequired;
        private System.Windows.Forms.Label lblInputDefault;
        private WorkflowManager.Controls.DateSelect dsInputDefault;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.ComboBox cboTemplate;
        private System.Windows.Forms.Label lblReviewer;
        private System.Windows.Forms.ComboBox cboReviewer;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.TextBox txtCaption;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Label lblTrue;
        private System.Windows.Forms.TextBox txtTrue;
        private System.Windows.Forms.Label lblFalse;
        private System.Windows.Forms.TextBox txtFalse;
        private System.Windows.Forms.ListBox lstComparisons;
        private System.Windows.Forms.Button btnAddComparison;
        private System.Windows.Forms.Button btnRemoveComparison;
        private System.Windows.Forms.GroupBox grpLeft;
        private System.Windows.Forms.CheckBox chkLeftNeg1;
        private WorkflowManager.Controls.ReadOnlyFieldSelect fsLeft1;
        private System.Windows.Forms.CheckBox chkLeftNeg2;
        private WorkflowManager.Controls.ReadOnlyFieldSelect fsLeft2;
        private System.Windows.Forms.Label lblLeftConst;
        private System.Windows.Forms.TextBox txtLeftConst;
        private System.Windows.Forms.GroupBox grpRight;
        private System.Windows.Forms.CheckBox chkRightNeg1;
        private WorkflowManager.Controls.ReadOnlyFieldSelect fsRight1;
        private System.Windows.Forms.CheckBox chkRightNeg2;
        private WorkflowManager.Controls.ReadOnlyFieldSelect fsRight2;
        private System.Windows.Forms.Label lblRightConst;
        private System.Windows.Forms.TextBox txtRightConst;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.ComboBox cboOperator;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

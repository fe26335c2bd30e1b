using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkflowManager.Controls
{
	/// <summary>
	/// Event handler for <see cref="TextBoxButton"/> button click events
	/// </summary>
	public delegate void ButtonClickEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Control which combines a textbox and a button neatly together into a single control.
	/// </summary>
	public class TextBoxButton : UserControl
	{
		private const int EC_LEFTMARGIN = 0x1;
		private const int EC_RIGHTMARGIN = 0x2;
		private const int EM_SETMARGINS = 0xd3;

		[System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		private System.ComponentModel.IContainer components;
		private DropButton dbDrop;

		/// <summary>
		/// The inner textbox
		/// </summary>
		public TextBox txtText;

		/// <summary>
		/// Provides access to the textbox Text property
		/// </summary>
		public override string Text
		{
			get { return txtText.Text; }
			set { txtText.Text = value; }
		}

		/// <summary>
		/// Provides access to the textbox ReadOnly property
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnly
		{
			get { return txtText.ReadOnly; }
			set { txtText.ReadOnly = value; }
		}

		private Color _backColour = Color.White;

		/// <summary>
		/// Provides access to the textbox BackColor property
		/// </summary>
		public override Color BackColor
		{
			get { return _backColour; }
			set { _backColour = value; txtText.BackColor = value; }
		}

		/// <summary>
		/// Event raised when the button is clicked
		/// </summary>
		public event ButtonClickEventHandler ButtonClick;

		/// <summary>
		/// Event raised when the text has changed
		/// </summary>
		public new event EventHandler TextChanged;

		/// <summary>
		/// Initializes this <see cref="TextBoxButton"/>
		/// </summary>
		public TextBoxButton()
		{
			InitializeComponent();
			// Reserves a right margin in the textbox equal to the button width, so typed text
			// never runs under the button. The width goes in the high word: with a 17 pixel
			// button, 17 * 0x10000 = 0x110000.
			SendMessage(txtText.Handle, EM_SETMARGINS, EC_RIGHTMARGIN, dbDrop.Width * 0x10000);
			// Without visual styles the button is moved down one pixel and shrunk by one pixel
			// wide and two high, so it sits inside the textbox border.
			if (!ComboBoxRenderer.IsSupported)
			{
				dbDrop.Location = new Point(dbDrop.Location.X, dbDrop.Location.Y + 1);
				dbDrop.Size = new Size(dbDrop.Width - 1, dbDrop.Height - 2);
			}
			// Pushes the initial colour to the inner textbox, because the getter returns the field
			// and not the textbox's own colour.
			if (txtText.BackColor != _backColour)
				txtText.BackColor = _backColour;
		}

		private void dropButton1_Click(object sender, EventArgs e)
		{
			OnButtonClicked(e);
			// Focus goes back to the textbox after the click, so the button (TabStop false) never
			// keeps focus.
			txtText.Focus();
		}

		/// <summary>
		/// Causes the button click action to occur
		/// </summary>
		public void ClickButton()
		{
			OnButtonClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Raises the <see cref="ButtonClick"/> event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnButtonClicked(EventArgs e)
		{
			// The passed arguments are not forwarded; handlers always receive EventArgs.Empty.
			if (ButtonClick != null)
				ButtonClick(this, EventArgs.Empty);
		}

		/// <summary>
		/// Handles the <see cref="TextBox.TextChanged"/> event
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		public void txtText_TextChanged(object sender, EventArgs e)
		{
			if (TextChanged != null)
				TextChanged(this, EventArgs.Empty);
		}

		private void TextBoxButton_Resize(object sender, EventArgs e)
		{
			// Keeps the button at the right edge, one pixel in from the border, whenever the
			// control resizes.
			dbDrop.Location = new Point(this.ClientSize.Width - dbDrop.Width - 1, 1);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dbDrop = new DropButton(this.components);
			this.txtText = new TextBox();
			this.SuspendLayout();
			// 
			// dbDrop
			// 
			this.dbDrop.Dock = DockStyle.Right;
			this.dbDrop.Location = new Point(83, 0);
			this.dbDrop.Name = "dbDrop";
			this.dbDrop.Size = new Size(17, 20);
			this.dbDrop.TabIndex = 1;
			this.dbDrop.TabStop = false;
			this.dbDrop.Text = "dropButton1";
			this.dbDrop.Click += new EventHandler(this.dropButton1_Click);
			// 
			// txtText
			// 
			this.txtText.Dock = DockStyle.Fill;
			this.txtText.Location = new Point(0, 0);
			this.txtText.Name = "txtText";
			this.txtText.Size = new Size(100, 20);
			this.txtText.TabIndex = 0;
			this.txtText.TextChanged += new EventHandler(this.txtText_TextChanged);
			// 
			// TextBoxButton
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.dbDrop);
			this.Controls.Add(this.txtText);
			this.Name = "TextBoxButton";
			this.Size = new Size(100, 20);
			this.Resize += new EventHandler(this.TextBoxButton_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

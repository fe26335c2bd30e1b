using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace WorkflowManager.Controls
{

	/// <summary>
	///		This is the standard infomation link. Click on this 'link' to display info
	///		such as scanning requirements.
	/// </summary>
	public class InfoLink : LinkLabel
	{
		public string InfoTitle { get; set; }

		/// <summary>
		/// The designer shows a multi-line editor for this message.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		public string InfoMessage { get; set; }

		public InfoLink()
			: base()
		{
			LinkColor = Color.Blue;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			DisplayMessage();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Space and Return let keyboard users open the message as a click would.
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
			{
				DisplayMessage();
			}
			base.OnKeyDown(e);
		}

		private void DisplayMessage()
		{
			// With no message set, clicking does nothing.
			if (!string.IsNullOrEmpty(InfoMessage))
			{
				MessageBox.Show(InfoMessage, this.InfoTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}


	/// <summary>
	///		This is the standard warning link. Click on this 'link' to display info
	///		such as scanning requirements.
	/// </summary>
	public class WarningLink : LinkLabel
	{
		public string WarningTitle { get; set; }

		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		public string WarningMessage { get; set; }


		public WarningLink()
			: base()
		{
			this.Text = "Warning";
			LinkColor = Color.Red;
			// Starts hidden; code must set Visible for the warning to appear.
			Visible = false;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// With no message set, clicking shows nothing.
			if (!string.IsNullOrEmpty(WarningMessage))
			{
				MessageBox.Show(WarningMessage, this.WarningTitle, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}
	}
}

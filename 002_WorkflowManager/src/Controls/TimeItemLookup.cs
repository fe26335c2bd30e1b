using System;
using WorkflowManager.Forms;
using WorkflowManager.Items;

namespace WorkflowManager.Controls
{
	/// <summary>
	/// A <see cref="TextBoxButton"/> implementation used for entering a Time Code Item lookup.
	/// </summary>
	public class TimeItemLookup : TextBoxButton
	{
		/// <summary>
		/// An event that is raised when the <see cref="TimeItem"/> has changed.
		/// </summary>
		public event EventHandler TimeItemChanged;

		private string _entryValue;
		private TimeItem _timeItem;

		/// <summary>
		/// The currently entered <see cref="TimeItem"/> that is entered. This 
		/// property will be read as an empty <see cref="TimeItem"/> if no item
		/// is currently in the <see cref="TextBoxButton"/>.
		/// </summary>
		public TimeItem TimeItem
		{
			get
			{
				return _timeItem;
			}

			set
			{
				// Compares by reference, so assigning an equal but separate TimeItem still updates
				// the text and raises TimeItemChanged.
				if (!object.ReferenceEquals(_timeItem, value))
				{
					_timeItem = value;
					// A null item clears the text; otherwise the text shows the item's billing
					// code.
					Text = value == null ? "" : value.BillingCode;
					OnTimeItemChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Constructors a new empty <see cref="TimeItemLookup"/>
		/// </summary>
		public TimeItemLookup() : base()
		{
			_timeItem = null;
		}

		protected override void OnButtonClicked(EventArgs e)
		{
			// The lookup dialog opens with the current text; the item is replaced only when the
			// dialog returns OK.
			TimeCodeLookup _lookup = new TimeCodeLookup(this.Text, false, true);
			if (_lookup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				TimeItem = new TimeItem(_lookup.TimeCode);
			}
			_lookup.Dispose();
		}

		protected virtual void OnTimeItemChanged(EventArgs e)
		{
			if (TimeItemChanged != null)
				TimeItemChanged(this, e);
		}

		protected override void OnEnter(EventArgs e)
		{
			// Remembers the text on entry so leaving can tell whether the user typed a new code.
			_entryValue = Text;
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			// Only a changed text builds a new TimeItem, so tabbing through without edits keeps
			// the current item and raises no event.
			if (Text != _entryValue)
			{
				TimeItem = new TimeItem(Text);
			}
			base.OnLeave(e);
		}


	}
}

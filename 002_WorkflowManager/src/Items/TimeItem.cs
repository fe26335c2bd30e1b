using System;

namespace WorkflowManager.Items {
	public class TimeItem {
		/// <summary>
		/// Built with a null code through the same lookup as any other item.
		/// </summary>
		public static readonly TimeItem NONE = new TimeItem(null);

		public TimeScaleType TimeScaleType { get; private set; }

		public string ScaleCode { get; private set; }

		public string BillingCode { get; private set; }

		public TimeItem(string BillingCode) {
			Tuple<string, string> result = SQLClient.GetTimeItemInfo(BillingCode);
			this.BillingCode = result.Item1;
			this.ScaleCode = result.Item2;

			// No billing code found means None. A scale code of "TIME" means Time, and any other
			// value, null included, means Other.
			if (result.Item1 == null)
				this.TimeScaleType = Items.TimeScaleType.None;
			else
				this.TimeScaleType = result.Item2 == "TIME" ? Items.TimeScaleType.Time : Items.TimeScaleType.Other;
		}
	}
}

using System.Collections.Generic;
using System.Drawing;

namespace WorkflowManager.Items {
	public class LinkLineCollection : List<LinkLine> {

		// get first item of orientation
		public LinkLine GetFirst(LinkLine.LineOrientation Orientation, int Skip = 0) {
			int sk = 0;
			for (int i = 0; i < Count; i++) {
				if (this[i].Orientation == Orientation) {
					if (sk >= Skip)
						return this[i];
					sk++;
				}
			}
			return null;
		}

		// get last item of orientation
		public LinkLine GetLast(LinkLine.LineOrientation Orientation, int Skip = 0) {
			int sk = 0;
			for (int i = Count - 1; i >= 0; i--) {
				if (this[i].Orientation == Orientation) {
					if (sk >= Skip)
						return this[i];
					sk++;
				}
			}
			return null;
		}

		// get total width of lines
		public Size GetSize() {
			// Signed lengths are summed, so the result is the net offset: "v50;h200;v250" gives
			// width 200 and height 300.
			Size total = new Size();

			foreach (LinkLine line in this) {
				if (line.Orientation == LinkLine.LineOrientation.Vertical)
					total.Height += line.Length;
				else
					total.Width += line.Length;
			}

			return total;
		}

		// used when moving lines around
		public void SetStartLengths() {
			foreach (LinkLine line in this) {
				line.StartLength = line.Length;
			}
		}

		// when moving lines around, a line might reach a length of 0
		// at the end of movement, this function should be called 
		// to remove lines that aren't needed
		public void RemoveZeros() {
			// Lines are collected first because removing from a List inside a foreach over it
			// throws.
			LinkLineCollection deleteList = new LinkLineCollection();

			//go through each line, removing ones with a length of zero
			foreach (LinkLine line in this) {
				if(line.Length == 0)
					line.Remove(deleteList);
			}

			// clear delete list now so we don't mess up the loop above
			foreach(LinkLine line in deleteList) 
				Remove(line);
		}

	}
}

/*
 * Each line is one horizontal or vertical segment of a link's path, held in the link's Lines list
 * and chained to its neighbours. Segments are parsed from tokens such as "v50", laid out from the
 * parent item, reshaped by Resize and Move during drags, and dropped by Remove once their length
 * reaches zero.
 */
using System;
using System.Drawing;

namespace WorkflowManager.Items {
	public class LinkLine {
		public Link _link;

		private LinkLine _prevLine;
		private LinkLine _nextLine;

		public LinkLine.LineOrientation Orientation;
		private int _length;

		public int StartLength;
		public bool bNoDelete;
		/// <summary>
		/// The test reads the old length, so protection from deletion ends only if the line was
		/// already above the canvas minimum before this assignment.
		/// </summary>
		public int Length { get { return _length; } set { if (_length > Canvas.MIN_LINE_LENGTH) bNoDelete = false; _length = value; } }

		public enum LineOrientation { Vertical, Horizontal }

		// constructor, next and prev can be null, depending on line
		public LinkLine(Link LineLink, string LineString, LinkLine Prev, LinkLine Next, bool NoDelete = false) {
			bNoDelete = NoDelete;
			_link = LineLink;

			// Any first character other than 'v' means horizontal, and the rest must parse as an
			// integer, so "h-100" gives -100.
			if (LineString[0] == 'v')
				Orientation = LineOrientation.Vertical;
			else
				Orientation = LineOrientation.Horizontal;

			Length = Int32.Parse(LineString.Substring(1));
			StartLength = Length;

			_nextLine = Next;

			if (Prev != null) {
				_prevLine = Prev;
				Prev.SetNext(this);
			}
			if (Next != null) {
				_nextLine = Next;
				Next.SetPrev(this);
			}

			// The line goes right after Prev, else just before Next, else at the front, so
			// LineLink.Lines must already exist.
			int index = 0;
			if (Prev != null)
				index = LineLink.Lines.IndexOf(Prev) + 1;
			else if (Next != null)
				index = LineLink.Lines.IndexOf(Next);

			LineLink.Lines.Insert(index, this);
		}

		// set previous link that this line should never remove
		public void SetPrev(LinkLine Prev) {
			_prevLine = Prev;
			if (Prev != null)
				Prev._nextLine = this;
		}

		// set next link that this line should never remove
		public void SetNext(LinkLine Next) {
			_nextLine = Next;
			if (Next != null)
				Next._prevLine = this;
		}

		// used when user drags end line
		public void Resize(int amount) {
			// Working from StartLength makes amount a total since the drag began: StartLength 40
			// and amount 15 give 55 on every call.
			Length = StartLength + amount;
		}

		// used when user drags middle line
		public void Move(int offset) {
			string name = Orientation == LineOrientation.Vertical ? "h0" : "v0";

			// An end line has no neighbour to take the shift, so a protected zero-length
			// perpendicular line is inserted to absorb it.
			if (_prevLine == null) {
				LinkLine l1 = new LinkLine(_link, name, _prevLine, this, true);
			}
			else
				_prevLine.Resize(offset);

			if (_nextLine == null) {
				LinkLine l1 = new LinkLine(_link, name, this, _nextLine, true);
			}
			else
				_nextLine.Resize(-offset);
		}

		// delete this line (when it's length is set to 0, only happens in LinkLineCollection.RemoveZeros)
		public void Remove(LinkLineCollection deleteList) {
			if (Length == 0) {

				// The neighbours merge into the previous line: h30, v0, h20 becomes h50, and both
				// the zero line and the old next line are queued.
				if (_prevLine != null && _nextLine != null) {
					_prevLine.Length += _nextLine.Length;
					_prevLine.SetNext(_nextLine._nextLine);
					deleteList.Add(_nextLine);
				}
				else if (_prevLine != null)
					_prevLine.SetNext(null);
				else if (_nextLine != null)
					_nextLine.SetPrev(null);

				deleteList.Add(this);
			}
		}

		// position of start of this line
		public Point Position(bool fromChild = false) {
			if (fromChild) {
				LinkLineCollection reverse = new LinkLineCollection();
				foreach (LinkLine line in _link.Lines)
					reverse.Insert(0, line);

				Point Start = _link.Child.Location;
				foreach (LinkLine line in reverse) {
					if (line == this)
						break;

					if (line.Orientation == LinkLine.LineOrientation.Vertical)
						Start.Offset(0, -line.Length);
					else
						Start.Offset(-line.Length, 0);
				}

				return Start;
			}
			else {
				Point Start = _link.Parent.Location;
				foreach (LinkLine line in _link.Lines) {
					if (line == this)
						break;

					if (line.Orientation == LinkLine.LineOrientation.Vertical)
						Start.Offset(0, line.Length);
					else
						Start.Offset(line.Length, 0);
				}

				return Start;
			}
		}
	}
}

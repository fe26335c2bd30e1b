using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;

namespace WorkflowManager.Items {
	/// <summary>
	/// A drawn connection from Parent to Child. IDSeq 0 means the row is not in the database yet;
	/// the save methods insert while it is 0 and update after that.
	/// </summary>
	public class Link {

		// database
		public int IDSeq;						// table primary key (1-n)

		public Canvas LinkCanvas;				// canvas that contains link
		public LinkType Type;					// true, false, or regular link
		public Item Parent;						// item where link originates
		public Item Child;						// item where link ends
		public bool Loop;						// link causes a loop back

		public LinkLineCollection Lines;        // list of lines that represent link path
		public Size LinesFixed;					// used when editing lines or setting control lines

		// large constructor
		public Link(Canvas canvas) {
			// Parent, Child and Lines stay null here, so the caller must set them before saving or
			// drawing.
			IDSeq = 0; // temp link, constructed from canvas				
			LinkCanvas = canvas;
		}

		// general constructor, makes local object that represents our database entry in t-sql
		public Link(int ID, Canvas canvas) {
			IDSeq = ID;			
			LinkCanvas = canvas;
			LoadLink();
		}

		// create new link in database
		public Link(LinkType Type, Item Parent, Item Child, bool Loop = false) {
			IDSeq = 0; // intialize to a temp value until we save to database

			this.Type = Type;
			this.Parent = Parent;
			this.Child = Child;
			LinkCanvas = this.Parent.ItemCanvas;
			this.Loop = Loop;			

			// ResetControlPoints ends with SaveLink, which inserts the row and sets IDSeq. The
			// call below then runs an UPDATE on that same row rather than inserting a second one.
			ResetControlPoints(); // this also saves the link to the database
			SaveLink();
		}

		// load from database
		public void LoadLink() {
			SQLClient.LoadLink(this, LinkCanvas);
		}

		// load from template
		public void LoadLinkFromTemplate(int TempCode) {
			SQLClient.LoadLink(this, LinkCanvas, TempCode);
		}

		// save to database (update or create)
		public void SaveLink(bool SavingTemplate = false) {
			// create sql command for saving this link
			SqlCommand command = new SqlCommand();
			// The shared connection is opened and closed around each command, so it must be closed
			// when this is called, since SqlConnection.Open throws if it is already open.
			command.Connection = SQLClient.Connection;

			// assign parameter values
			command.Parameters.Add("@StartID", SqlDbType.Int).Value = Parent.IDSeq;
			command.Parameters.Add("@EndID", SqlDbType.Int).Value = Child.IDSeq;			
			command.Parameters.Add("@LinkType", SqlDbType.Int).Value = (int) Type;
			command.Parameters.Add("@ControlPts", SqlDbType.VarChar, 255).Value = GetControlString();
			command.Parameters.Add("@Loopback", SqlDbType.Int).Value = Loop ? 1 : 0;

			// SqlClient does not send a parameter whose Value is null, so nulls become DBNull to
			// store SQL NULL.
			foreach (SqlParameter param in command.Parameters)
				if (param.Value == null)
					param.Value = DBNull.Value;

			// columns to be saved and respective properties of the link
			string dbColumns = "[START_IDSEQ], [END_IDSEQ], [LINK_TYPE], [CONTROL_PTS], [LOOPBACK] ";
			string dbParams = "@StartID, @EndID, @LinkType, @ControlPts, @Loopback ";
			string dbUpdate = "[START_IDSEQ]=@StartID, [END_IDSEQ]=@EndID, [LINK_TYPE]=@LinkType, [CONTROL_PTS]=@ControlPts, [LOOPBACK]=@Loopback ";

			if (SavingTemplate) {
				// we are saving a template, use template ID codes for items, always new (dont update), dont update control pts
				command.Parameters["@StartID"].Value = Parent.TempItemID;
				command.Parameters["@EndID"].Value = Child.TempItemID;

                command.CommandText = "INSERT INTO [WorkflowTemplateLinks]( " + dbColumns + ") VALUES ( " + dbParams + ")";
                command.Connection.Open();
				command.ExecuteNonQuery();
				command.Connection.Close();
				command.Dispose();
			} else {
				switch (LinkCanvas.wfType) {
					case Canvas.WorkflowType.File:
						if (IDSeq == 0) {
                            command.CommandText = "INSERT INTO [WorkflowFileLinks]( " + dbColumns + ") VALUES ( " + dbParams + "); SELECT SCOPE_IDENTITY()";
                        }
						else {
							command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
							command.CommandText = "UPDATE [WorkflowFileLinks] SET " + dbUpdate + "WHERE IDSEQ = @IDSeq";
                        }
						break;
					case Canvas.WorkflowType.Profile:
                        if (IDSeq == 0) {
                            command.CommandText = "INSERT INTO [WorkflowProfileLinks]( " + dbColumns + ") VALUES ( " + dbParams + "); SELECT SCOPE_IDENTITY()";
                        }
                        else {
							command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
							command.CommandText = "UPDATE [WorkflowProfileLinks] SET " + dbUpdate + "WHERE IDSEQ = @IDSeq";
                        }
						break;
                    case Canvas.WorkflowType.Template:
                        if (IDSeq == 0) {
                            command.CommandText = "INSERT INTO [WorkflowTemplateLinks]( " + dbColumns + ") VALUES ( " + dbParams + "); SELECT SCOPE_IDENTITY()";
                        }
                        else {
							command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
                            command.CommandText = "UPDATE [WorkflowTemplateLinks] SET " + dbUpdate + "WHERE IDSEQ = @IDSeq";
                        }
                        break;
				}

                command.Connection.Open();
                // An UPDATE returns no result set, so ExecuteScalar gives null and IDSeq is kept.
                object seqNum = command.ExecuteScalar();
                if (seqNum != null) {
                    // SCOPE_IDENTITY() returns a numeric value that arrives as a boxed decimal,
                    // and unboxing it straight to int would throw InvalidCastException.
                    IDSeq = (int)(decimal)seqNum; // cast object to decimal, then to int... don't ask
                }
                command.Connection.Close();
				command.Dispose();
			}
		}

		// save control pt string to database (no other properties can change, e.g. start/end)
		public void SaveLinkLocation() {
			// Zero-length segments are merged away first so the stored string holds only the real
			// route.
			Lines.RemoveZeros();

			// create sql command
			SqlCommand command = new SqlCommand();
			command.Connection = SQLClient.Connection;

			// assign parameter values
			command.Parameters.Add("@ControlPts", SqlDbType.VarChar, 255).Value = GetControlString();

			foreach (SqlParameter param in command.Parameters)
				if (param.Value == null)
					param.Value = DBNull.Value;

			// This method only updates, so the row must already exist, with IDSeq set by an
			// earlier SaveLink.
			switch (LinkCanvas.wfType) {
				case Canvas.WorkflowType.File:
					command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
					command.CommandText = "UPDATE [WorkflowFileLinks] SET [CONTROL_PTS]=@ControlPts WHERE IDSEQ = @IDSeq";
					break;
				case Canvas.WorkflowType.Profile:
					command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
					command.CommandText = "UPDATE [WorkflowProfileLinks] SET [CONTROL_PTS]=@ControlPts WHERE IDSEQ = @IDSeq";
                    break;
				case Canvas.WorkflowType.Template:
					command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;
					command.CommandText = "UPDATE [WorkflowTemplateLinks] SET [CONTROL_PTS]=@ControlPts WHERE IDSEQ = @IDSeq";
                    break;
			}

			command.Connection.Open();
			command.ExecuteNonQuery();
			command.Connection.Close();
			command.Dispose();
		}

		// delete from database
		public void DeleteLink() {
			// create sql command
			SqlCommand command = new SqlCommand();
			command.Connection = SQLClient.Connection;

			// assign parameter values
			command.Parameters.Add("@IDSeq", SqlDbType.Int).Value = IDSeq;

			switch (LinkCanvas.wfType) {
				case Canvas.WorkflowType.File:
					command.CommandText = "DELETE [WorkflowFileLinks] WHERE IDSEQ = @IDSeq";
					break;
				case Canvas.WorkflowType.Profile:
					command.CommandText = "DELETE [WorkflowProfileLinks] WHERE IDSEQ = @IDSeq";
					break;
				case Canvas.WorkflowType.Template:
					command.CommandText = "DELETE [WorkflowTemplateLinks] WHERE IDSEQ = @IDSeq";
					break;
			}

			command.Connection.Open();
			command.ExecuteNonQuery();
			command.Connection.Close();
			command.Dispose();
		}

		// building the control string
		public void ResetControlPoints() {
			// delete extra lines to start off
			Lines = new LinkLineCollection();

			// set things flowing
			//
			//             v---+
			//             |   v
			//             0   a
			//             |   |
			//             |   0
			//             |   |   
			//             |   v
			//             +-->b

			// find starting point
			int hLength, vLength;
			// True and False routes start from the parent shifted by offset.Width to opposite
			// sides and by offset.Height vertically, and the lengths below cover only the rest of
			// the way to the child.
			Size offset = Canvas.GetLinkOffset(Parent.Type);

			if (Type == LinkType.True) {
				hLength = Child.Location.X - Parent.Location.X + offset.Width;
				vLength = Child.Location.Y - Parent.Location.Y - offset.Height;
			}
			else if (Type == LinkType.False) {
				hLength = Child.Location.X - Parent.Location.X - offset.Width;
				vLength = Child.Location.Y - Parent.Location.Y - offset.Height;
			}
			else {
				hLength = Child.Location.X - Parent.Location.X;
				vLength = Child.Location.Y - Parent.Location.Y;
			}

			if (Loop) {
				//        +-d-+
				//   v    |   ^
				//   |    c   |
				//   0    ^   0
				//   |    |   |
				//   |    0   b
				//   |    |   ^
				//   v    2   |
				//        ^   1
				//        +-0-+
				LinkLine a = new LinkLine(this, "v" + "50", null, null, false);
				LinkLine b = new LinkLine(this, "h" + "-100", a, null, false);
				LinkLine c = new LinkLine(this, "v" + (vLength - 100), b, null, false);
				LinkLine d = new LinkLine(this, "h" + (hLength + 100), c, null, false);
				LinkLine e = new LinkLine(this, "v" + "50", d, null, false);
				
			} else {
				//                     v
				//   v                 |
				//   0           a     0
				//   |           ^     |
				//   + - - - - - + - - +
				//               |     |
				//               b     |
				//               ^     |
				//               |     0
				//               |     |
				//               |     v
				LinkLine a = new LinkLine(this, "v" + "50", null, null, false);
				LinkLine b = new LinkLine(this, "h" + hLength, a, null, false);
				LinkLine c = new LinkLine(this, "v" + (vLength - 50), b, null, false);
			}

			SaveLink();
		}

		// set up lines acording to control string
		public void ReadControlString(string ControlString) {
			// LinesFixed is cleared along with the lines. An empty or blank string falls back to
			// the default route, which also writes it to the database.
			Lines = new LinkLineCollection();
			LinesFixed = new Size(0, 0);

			if (ControlString != null && ControlString.Trim() != "") {
				string[] total = ControlString.Split(';');

				// Each segment is 'v' or 'h' plus an integer. Anything not starting with 'v' is
				// read as horizontal, and a bad number makes Int32.Parse throw, so the string must
				// not end in ';'. Passing the previous line keeps the string's order.
				for (int i = 0; i < total.Length; i++) {
					string curr = total[i];
					LinkLine l = new LinkLine(this, curr, i == 0 ? null : Lines[i - 1], null, false);
				}
			} else
				ResetControlPoints();
		}

		// get control string from Lines collection
		public string GetControlString() {
			// Segments are joined with ';' and the trailing one trimmed, the same format
			// ReadControlString splits. Null Lines gives "".
			string controlPts = "";

			if (Lines != null) {

				foreach (LinkLine line in Lines) {
					if (line.Orientation == LinkLine.LineOrientation.Vertical)
						controlPts += "v" + line.Length + ";";
					else
						controlPts += "h" + line.Length + ";";
				}

				controlPts = controlPts.TrimEnd(';');
			}

			return controlPts;
		}

		// needed so we can insert in a list of links without duplicates
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		// needed so we can insert in a list of links without duplicates
		public override bool Equals(object obj) {
			// Links are equal when the database ID and both endpoints match. Unsaved links all
			// have IDSeq 0, so they compare by endpoints alone.
			if (obj.GetType() == typeof(Link)) {
				Link link = (Link)obj;
				if (this.IDSeq == link.IDSeq && this.Parent == link.Parent && this.Child == link.Child)
					return true;
				else
					return false;
			} else
				return base.Equals(obj);
		}
	}
}

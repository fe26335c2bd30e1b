namespace WorkflowManager.Definitions
{
	/// <summary>
	/// Class describing a database column that can be shared with the <see cref="Controls.ItemGrid"/>
	/// </summary>
	public class ColumnDefinition
	{
		private string _displayName;
		private string _label;

		/// <summary>
		/// The database column name.
		/// </summary>
		public string FieldName { get; private set; }

		/// <summary>
		/// This is the description of the <see cref="ColumnDefinition"/>. If a label has
		/// been added, the label will be inlcuded with brackets.
		/// </summary>
		public string DisplayName
		{
			get
			{
				// With a label the name reads as label then display name in brackets, e.g. label
				// "Client" and display name "Surname" give "Client (Surname)".
				if (_label != null) return _label + " (" + _displayName + ")";
				else return _displayName;
			}
		}

		/// <summary>
		/// The database column's data type.
		/// </summary>
		public string DataType { get; private set; }

		/// <summary>
		///  Indicates whether this field should be available for data input.
		/// </summary>
		public bool Input { get; private set; }

		/// <summary>
		/// Indicates whether this field can be query-ed as a date.
		/// </summary>
		public bool DateCompatible { get; private set; }

		/// <summary>
		/// An additional label that can be used to describe the <see cref="ColumnDefinition"/>.
		/// This value is added onto the <see cref="DisplayName"/> to create the final description.
		/// </summary>
		public string Label
		{
			get { return _label; }
		}

		/// <summary>
		/// Creates a new <see cref="ColumnDefinition"/>.
		/// </summary>
		/// <param name="fieldName">The database column name</param>
		/// <param name="displayName">A plain-english description of the database column</param>
		/// <param name="dataType">The database column data type</param>
		/// <param name="input">Indicates whether this column should be available for data entry</param>
		/// <param name="dateCompatible">Indicates whether this column can be queried as a date</param>
		public ColumnDefinition(string fieldName, string displayName, string dataType, bool input, bool dateCompatible=false)
		{
			FieldName = fieldName;
			_displayName = displayName;
			DataType = dataType;
			Input = input;
			DateCompatible = dateCompatible;
			// No label until SetLabel is called, so DisplayName starts as the plain display name.
			_label = null;
		}

		/// <summary>
		/// Adds an additonal label onto the current <see cref="ColumnDefinition"/>.
		/// </summary>
		/// <param name="label"></param>
		public void SetLabel(string label)
		{
			// Passing null removes the label and DisplayName goes back to the plain name; an empty
			// string still adds " ()" with an empty label.
			_label = label;
		}
	}
}

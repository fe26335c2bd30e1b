using System.Collections.Generic;
using System;
using System.Linq;

namespace WorkflowManager.Definitions
{
	/// <summary>
	/// Class describing a database table that can be shared with various components.
	/// <para>This class is a collection class .</para>
	/// </summary>
	public class TableDefinition : List<ColumnDefinition>
	{
		/// <summary>
		/// Creates a new empty <see cref="TableDefinition"/>.
		/// </summary>
		public TableDefinition() : base()
		{
		}

		/// <summary>
		/// Creates a copy <see cref="TableDefinition"/> based on the provided
		/// baseTable.
		/// <para>The provided predicate can be used to filter out unnecessary columns 
		/// which are unneeded specifically for this class.</para>
		/// </summary>
		/// <param name="baseTable">The parent <see cref="TableDefinition"/>.</param>
		/// <param name="pred">The filter.</param>
		public TableDefinition(TableDefinition baseTable, Predicate<ColumnDefinition> pred) : base()
		{
			// The same column objects are shared with the base table, not copied, so SetLabel on
			// one shows in both. The predicate runs once per column, in base order.
			AddRange(from c in baseTable where pred(c) == true select c);
		}
	}
}

/*
 * Narrows the table-and-field picker to date values. It wraps each of the same six tables in a
 * filter that keeps only columns whose DataType is "datetime" or that are marked DateCompatible.
 * It can also report whether the chosen column is stored as varchar.
 */
using System;
using System.Linq;
using WorkflowManager.Definitions;

namespace WorkflowManager.Controls
{
    public class DateFieldSelect : FieldSelect
    {
        public DateFieldSelect() : base() { }

        protected override void InitializeDataTables()
        {
            // Include date compatible fields
            Predicate<ColumnDefinition> dateFilter = p => p.DataType == "datetime" || p.DateCompatible;
            DataTables.Add("Files", new TableDefinition(StandardTables.Files, dateFilter));
            DataTables.Add("FileCalc", new TableDefinition(StandardTables.FileCalc, dateFilter));
            DataTables.Add("FamLaw", new TableDefinition(StandardTables.FamLaw, dateFilter));
            DataTables.Add("Probate", new TableDefinition(StandardTables.ProbateSummary, dateFilter));
            DataTables.Add("Court", new TableDefinition(StandardTables.Court, dateFilter));
            DataTables.Add("ConvDetails", new TableDefinition(StandardTables.ConvDetails, dateFilter));
        }

        /// <summary>
        /// Returns false when no field is chosen. Otherwise it looks up the chosen column's
        /// DataType in the current table, so callers can tell a text column from a datetime one.
        /// </summary>
        public bool VarCharFieldSelected()
        {
            if (Field == "")
                return false;

            TableDefinition table = DataTables[Table];
            string type = table.Where(a => a.FieldName == Field).Select(a => a.DataType).First();
            return type == "varchar";
        }
    }
}

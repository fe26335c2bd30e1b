/*
 * A kind of ItemDate used for input defaults: it holds the same data, but ToString names the dates
 * from an input's point of view, such as "Current Date" or "Item Start". The first constructor
 * copies any ItemDate into this type.
 */
using System;

namespace WorkflowManager.Items
{
    public class InputDate:ItemDate
    {
        /// <summary>
        /// new hides ItemDate.NONE so that InputDate.NONE is typed as InputDate; it is a separate
        /// instance with the same values.
        /// </summary>
        public static readonly new InputDate NONE = new InputDate(DateType.None, 0, OffsetType.Days);

        public InputDate(ItemDate date) : base(date.Type, date.Offset, date.OffsetType, date.Table, date.Field) { }

        public InputDate(DateType type, int offset, OffsetType offsetType, string table = null, string field = null) : base(type, offset, offsetType, table, field) { }
        
        public override string ToString()
        {
            string date;
            switch (Type)
            {
                case DateType.None:
                    return "None";
                case DateType.Added:
                    date = "Current Date"; break;
                case DateType.Parent_Start:
                    date = "Item Start"; break;
                case DateType.Parent_Due:
                    date = "Item Due"; break;
                case DateType.Parent_Complete:
                    date = "Item Complete"; break;
                case DateType.Field:
                    date = string.Format("Database ({0}: {1})", Table, Field); break;
                default:
                    // A DateType value not listed above throws rather than producing a label.
                    throw new ArgumentException();
            }

            // E.g. Parent_Due with Offset -2 in Days gives "Item Due - 2 Days". The negative
            // format section supplies its own sign, and zero uses the first section, giving "+ 0".
            return string.Format("{0} {1:+ 0;- 0} {2}", date, Offset, OffsetType);
        }
    }
}

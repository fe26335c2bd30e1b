/*
 * Describes a date relative to an anchor (the added date, the parent's start, due or completion
 * date, or a database field) plus a signed offset in some unit. Only Type is fixed after
 * construction; the offset, unit, table and field can be changed later. ToString builds the
 * display text.
 */
using System;

namespace WorkflowManager.Items
{
    public class ItemDate
    {
        /// <summary>
        /// An anchorless date with a zero offset; the unit falls back to Days.
        /// </summary>
        public static readonly ItemDate NONE = new ItemDate(DateType.None, 0);
        
        public DateType Type { get; private set; }
        public int Offset { get; set; }
        public OffsetType OffsetType { get; set; }
        public string Table { get; set; }
        public string Field { get; set; }

        /// <summary>
        /// Table and Field are only read when Type is Field, where ToString shows them.
        /// </summary>
        public ItemDate(DateType type, int offset, OffsetType offsetType = OffsetType.Days, string table = null, string field = null)
        {
            this.Type = type;
            this.Offset = offset;
            this.OffsetType = offsetType;
            this.Table = table;
            this.Field = field;
        }

        public override string ToString()
        {
            string date;
            switch (Type)
            {
                case DateType.None:
                    return "None";
                case DateType.Added:
                    date = "Added Date"; break;
                case DateType.Parent_Start:
                    date = "Parent Start"; break;
                case DateType.Parent_Due:
                    date = "Parent Due"; break;
                case DateType.Parent_Complete:
                    date = "Parent Complete"; break;
                case DateType.Field:
                    date = string.Format("Database ({0}: {1})", Table, Field); break;
                default:
                    // A DateType value not listed above throws instead of producing text.
                    throw new ArgumentException();
            }

            // E.g. Added with Offset 3 in Days gives "Added Date + 3 Days", and Offset -3 gives
            // "Added Date - 3 Days". The unit prints as its enum member name.
            return string.Format("{0} {1:+ 0;- 0} {2}", date, Offset, OffsetType);
        }
    }
}

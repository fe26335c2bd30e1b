/*
 * A plain list of workflow items with no extra members.
 */
using System.Collections.Generic;

namespace WorkflowManager.Items
{
    public class ItemCollection : List<Item>
    {
        public ItemCollection()
            : base() { }
    }
}

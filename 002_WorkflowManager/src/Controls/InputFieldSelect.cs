/*
 * Field picker that offers only columns flagged as input, through the fixed filter INPUT = true.
 */
using System.Windows.Forms;
using WorkflowManager.Definitions;

namespace WorkflowManager.Controls
{
    class InputFieldSelect: FieldSelect
    {
        public InputFieldSelect() : base() { }

        protected override string ConstWhere
        {
            get { return "INPUT = true"; }
        }
    }
}

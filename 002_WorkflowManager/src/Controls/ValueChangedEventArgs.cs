/*
 * Delegate and arguments that carry one string, the new table or field value, for FieldSelect's
 * change events.
 */
using System;

namespace WorkflowManager.Controls
{
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    public class ValueChangedEventArgs: EventArgs
    {
        public string Value;

        public ValueChangedEventArgs(string _value)
        {
            Value = _value;
        }
    }
}

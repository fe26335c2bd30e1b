using System;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;

namespace WorkflowManager.Controls
{
    public class DropButton : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBoxState _state = ComboBoxState.Normal;

        public DropButton() 
        {
            this.InitializeComponent();
        }

        public DropButton(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            this.InitializeComponent();
        }
        
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _state = ComboBoxState.Hot;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _state = ComboBoxState.Normal;
            this.Invalidate();
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _state = ComboBoxState.Pressed;
            this.Invalidate();
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _state = ComboBoxState.Normal;
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (!this.Enabled)
                _state = ComboBoxState.Disabled;
            else
                _state = ComboBoxState.Normal;

            this.Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (System.Windows.Forms.ComboBoxRenderer.IsSupported)
            {
                System.Windows.Forms.ComboBoxRenderer.DrawDropDownButton(e.Graphics, new System.Drawing.Rectangle(0, 0, this.Width, this.Height), _state);
            }
            else
            {
                System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;
                switch (_state)
                {
                    case ComboBoxState.Normal:
                    case ComboBoxState.Hot:
                        state = System.Windows.Forms.ButtonState.Normal;
                        break;

                    case ComboBoxState.Pressed:
                        state = System.Windows.Forms.ButtonState.Pushed;
                        break;

                    case ComboBoxState.Disabled:
                        state = System.Windows.Forms.ButtonState.Inactive;
                        break;
                }

                System.Windows.Forms.ControlPaint.DrawComboButton(e.Graphics, new System.Drawing.Rectangle(0, 0, this.Width, this.Height), state);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(21, 21);
            this.ResumeLayout(false);
        }
    }
}

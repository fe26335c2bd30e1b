using System;
using System.Runtime.InteropServices;

namespace WorkflowManager
{
    /// <summary>
    /// The link to Dradevo: messages go both ways as WM_COPYDATA with an ANSI string of fields
    /// joined by '|'. Dradevo's window handle comes from the command line, ours is sent to it as
    /// WORKFLOW|WFHANDLE|handle.
    /// </summary>
    public static class MessageComm
    {
        public const int WM_COPYDATA = 0x004A;

        private static readonly IntPtr HWND_TOP = IntPtr.Zero;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        private static IntPtr DradeVoHandle = IntPtr.Zero;
        private static IntPtr WorkflowHandle = IntPtr.Zero;

        public static void SetDradeVoHandle(int handle)
        {
            DradeVoHandle = new IntPtr(handle);
        }

        public static void SetWorkflowHandle(IntPtr handle)
        {
            WorkflowHandle = handle;
        }

        /// <summary>
        /// Sends the fields joined with '|' to Dradevo's window. bringToFront brings Dradevo to
        /// the front before sending: true for EXECUTE_ITEM, where Dradevo goes on to show the
        /// task to the user; false for the WFHANDLE and WFCLOSED notices.
        /// </summary>
        public static void SendToDradeVo(string[] fields, bool bringToFront)
        {
            if (bringToFront)
                BringDradeVoToFront();
            string data = string.Join("|", fields);
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.dwData = IntPtr.Zero;
            cds.cbData = System.Text.Encoding.Default.GetByteCount(data) + 1;
            cds.lpData = data;
            // wParam names the sending window, as WM_COPYDATA expects.
            SendMessage(DradeVoHandle, WM_COPYDATA, WorkflowHandle, ref cds);
        }

        /// <summary>
        /// Puts Dradevo's window on top of the others without moving or sizing it.
        /// </summary>
        public static void BringDradeVoToFront()
        {
            SetWindowPos(DradeVoHandle, HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
        }
    }
}

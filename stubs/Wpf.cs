// Stand-in for the two WPF members the code calls (System.Windows.MessageBox.Show and
// System.Windows.SystemParameters.WorkArea); WPF is not part of Mono. They hand on to WinForms'
// MessageBox and the primary screen's working area. Compiled into each assembly that needs them
// (internal there).
namespace System.Windows
{
    internal static class MessageBox
    {
        /// <summary>
        /// A worker task's box is shown on the thread of the program's windows, and the task waits
        /// until it is closed, as with WPF: Mono's window system hangs when a box that a worker
        /// thread shows is closed while the window thread handles its own events.
        /// </summary>
        public static void Show(string text, string caption)
        {
            System.Windows.Forms.Form window = null;
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.IsHandleCreated)
                    window = form;
            }
            if (window != null && window.InvokeRequired)
                window.Invoke(new Action(() => System.Windows.Forms.MessageBox.Show(text, caption)));
            else
                System.Windows.Forms.MessageBox.Show(text, caption);
        }
    }

    internal static class SystemParameters
    {
        public static System.Drawing.Rectangle WorkArea
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.WorkingArea; }
        }
    }
}

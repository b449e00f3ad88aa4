// Stand-in for the two WPF members the code calls (System.Windows.MessageBox.Show and
// System.Windows.SystemParameters.WorkArea); WPF is not part of Mono. They hand on to WinForms'
// MessageBox and the primary screen's working area. Compiled into each assembly that needs them
// (internal there).
namespace System.Windows
{
    internal static class MessageBox
    {
        public static void Show(string text, string caption)
        {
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

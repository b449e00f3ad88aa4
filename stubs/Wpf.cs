// Stand-in (skeleton): see README.
namespace System.Windows
{
    internal static class MessageBox
    {
        public static void Show(string text, string caption) { throw new NotImplementedException(); }
    }
    internal static class SystemParameters
    {
        public static System.Drawing.Rectangle WorkArea { get { throw new NotImplementedException(); } }
    }
}

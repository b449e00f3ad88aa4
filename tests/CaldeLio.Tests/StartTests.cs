/*
 * Tests the program's start-up, its registration window and the main window through xUnit, sharing
 * the RootNodeSingle singleton and the Role.SelfRole role list, which the constructor resets
 * before every test. Windows that a click opens are caught by Opened, which polls
 * Application.OpenForms from a WinForms timer and closes the first match, so a call blocked on a
 * modal window can return. The start test copies the build output to a temporary folder and runs
 * CaldeLio.exe twice under mono. The nested X11 class then works those processes' windows from
 * outside: it finds top-level windows by title, sends them synthetic left clicks and asks them to
 * close with WM_DELETE_WINDOW.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using DrawTools;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Start-up (the exe without a licence), the registration window, and the main window behind
    /// the licence.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// One process-wide instance that every test in the class shares, which is why the
        /// constructor clears it each time.
        /// </summary>
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();

        public StartTests()
        {
            // Behind the licence: the role list a valid licence gives, then what Main does next.
            Role.SelfRole.getInstance().RoleString = "2/3/4/5/6/7/8/9";
            // Clears the meetings and current meeting a previous test left, such as the M1 meeting
            // the main-form test registers, so a new MainForm starts from an empty tree.
            root.ListNodes.Clear();
            root.CurMeet = null;
            // Lets what earlier tests closed finish, so the first modal loop here is not ended by it.
            Application.DoEvents();
        }

        /// <summary>
        /// Runs open() and returns the first window of type T it shows, closing it again.
        /// </summary>
        private static Form Opened<T>(Action open) where T : Form
        {
            // Matches with the is operator, so a window of a subclass of T also counts.
            return Opened(f => f is T, open);
        }

        /// <summary>
        /// The timer ticks on the UI thread every 50 ms. When open() shows a modal window, that
        /// window's own loop keeps pumping messages, so a tick still fires, closes the window, ends
        /// ShowDialog and lets open() return. For a non-modal window the loop below pumps messages
        /// instead. Returns null when nothing matched.
        /// </summary>
        private static Form Opened(Func<Form, bool> match, Action open)
        {
            Form seen = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                seen = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (seen == null) return;
                // Stops the timer before closing, so later ticks do not search again. seen keeps
                // the closed form for the caller's assertion.
                timer.Stop();
                seen.Close();
            };
            timer.Start();
            open();
            // Runs only while nothing has been found, at most 40 rounds of 25 ms plus event
            // handling. After a modal window the loop usually ends at once, because the tick has
            // already set seen.
            for (int i = 0; i < 40 && seen == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            // Disposing the timer in every case keeps it from closing a window that belongs to a
            // later step or test.
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void MainForm_OpensWithExplorerToolbarAndMenus_EachMenuEntryOpensItsScreen()
        {
            MeetNode meet = new MeetNode { TitleName = "M1" };
            root.ListNodeAdd(meet);
            root.CurMeet = meet;
            MainForm main = new MainForm();
            try
            {
                main.Show();
                // Showing the form is expected to register it as root.MainFrm, which the other
                // screens reach through the singleton.
                Assert.Same(main, root.MainFrm);
                Assert.Equal(DockState.DockLeft, main.SolutionExplorer.DockState);
                // MenuStrip and StatusStrip both derive from ToolStrip, so OfType<ToolStrip> would
                // return them too. Excluding them leaves the first plain toolbar.
                ToolStrip toolStrip = main.Controls.OfType<ToolStrip>()
                    .First(t => !(t is MenuStrip) && !(t is StatusStrip));
                Assert.True(toolStrip.Items.OfType<ToolStripButton>().Count() >= 29);
                Assert.All(toolStrip.Items.OfType<ToolStripButton>(), b => Assert.NotNull(b.Image));

                // Flattens only one level: the direct drop-down entries of each top-level menu.
                // Deeper submenus are not searched.
                ToolStripMenuItem[] items = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                    .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).ToArray();
                // Looks each entry up by the text LanguageHelper gives for the key in the current
                // language. Single throws when no entry has that text or when two entries share
                // it.
                Func<string, ToolStripMenuItem> item = key => items.Single(i => i.Text == LanguageHelper.get(key));
                // PerformClick is passed as the open action. Opened clicks the entry, catches the
                // window it shows, closes it and returns it.
                Assert.NotNull(Opened<SetProjectWindow>(item("main_form_set_project_window").PerformClick));
                Assert.NotNull(Opened<SignListFrm>(item("main_form_sign_list").PerformClick));
                Assert.NotNull(Opened<SpeakingGroup>(item("main_form_speaking_group").PerformClick));
                Assert.NotNull(Opened<UnitManagement>(item("main_form_unit_management").PerformClick));
                Assert.NotNull(Opened<UnitRegistrationUpgrade>(item("main_form_unit_registration").PerformClick));
                Assert.NotNull(Opened<UserAuthentication>(item("main_form_user_login").PerformClick));
            }
            finally
            {
                // Closing in finally, then pumping messages, lets the close finish before the next
                // test builds its own MainForm.
                main.Close();
                Application.DoEvents();
            }
        }

        [Fact]
        public void ShownPage_IsDockedAsDocument_AndIsTheActiveMdiChild()
        {
            MainForm main = new MainForm();
            try
            {
                main.Show();
                BDigForm page = new BDigForm(main) { TitleName = "P1" };
                // OnShowBDigFrm docks the page. DoEvents then lets the activation be processed
                // before DockState and ActiveMdiChild are read.
                main.OnShowBDigFrm(page);
                Application.DoEvents();
                Assert.Equal(DockState.Document, page.DockState);
                Assert.Same(page, main.ActiveMdiChild);
            }
            finally
            {
                main.Close();
                Application.DoEvents();
            }
        }

        [Fact]
        public void Register_EmptyAndWrongCodesAreRefusedWithAMessage_AndTheWindowStays()
        {
            RegisterWindow win = new RegisterWindow();
            try
            {
                win.Show();
                // The window has exactly one read-only text box, holding the machine code, and one
                // editable box for the entered code. Single fails if that ever changes.
                TextBox machineCode = win.Controls.OfType<TextBox>().Single(t => t.ReadOnly);
                Assert.Equal(RegisterUtil.CreateMachineCode(), machineCode.Text);
                Assert.NotEqual(string.Empty, machineCode.Text);
                TextBox code = win.Controls.OfType<TextBox>().Single(t => !t.ReadOnly);
                // Two entries are tried: an empty one and a code in four-group form. For each, a
                // click must show a message box, found by the type name MessageBoxForm. The window
                // must stay visible with DialogResult None.
                foreach (string entered in new[] { "", "1234-ABCD-5678-EF90" })
                {
                    code.Text = entered;
                    // AcceptButton is the register button. Opened closes the message box it
                    // raises, so PerformClick can return.
                    Assert.NotNull(Opened(f => f.GetType().Name == "MessageBoxForm", ((Button)win.AcceptButton).PerformClick));
                    Assert.Equal(DialogResult.None, win.DialogResult);
                    Assert.True(win.Visible);
                }
            }
            finally
            {
                win.Close();
            }
        }

        [Fact]
        public void Start_WithoutLicence_ShowsRegistration_RefusedCodeThenCancelEnds_SecondCopyIsRefused()
        {
            // A copy of the program's folder: the start rewrites its scratch folders and DLLs.
            string dir = Path.Combine(Path.GetTempPath(), "caldelio-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Copies only the files directly in the test's base folder, not its subfolders.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            Process first = null, second = null;
            try
            {
                // The copied folder holds no licence, so the first instance must show the
                // registration window. WaitForWindow waits up to about 30 s for its title.
                first = Run(dir);
                IntPtr registration = X11.WaitForWindow(LanguageHelper.get("register_window_title"));
                Assert.NotEqual(IntPtr.Zero, registration);
                // The second instance runs from the same folder while the first is still up. It
                // must raise a window titled Warning and exit with code 0 once that window is
                // closed, while the first instance keeps running.
                second = Run(dir);
                IntPtr warning = X11.WaitForWindow("Warning");
                Assert.NotEqual(IntPtr.Zero, warning);
                X11.Close(warning);
                Assert.True(second.WaitForExit(15000));
                Assert.Equal(0, second.ExitCode);
                Assert.False(first.HasExited);
                // An empty code is refused; the finalizer of that message box must not end the program.
                System.Drawing.Rectangle register;
                // The click point is taken from a RegisterWindow built in this process, relying on
                // the other process laying out the same form. The click lands 5 pixels inside the
                // button's corner.
                using (RegisterWindow win = new RegisterWindow()) register = ((Button)win.AcceptButton).Bounds;
                X11.Click(registration, register.X + 5, register.Y + 5);
                // The refusal message box carries the same title as the registration window, so
                // the search skips the registration window's handle to reach the new one.
                IntPtr refused = X11.WaitForWindow(LanguageHelper.get("register_window_title"), registration);
                Assert.NotEqual(IntPtr.Zero, refused);
                X11.Close(refused);
                // Closing the registration window is the cancel. The first process must then end
                // with code 0 within 15 s.
                X11.Close(registration);
                Assert.True(first.WaitForExit(15000));
                Assert.Equal(0, first.ExitCode);
            }
            finally
            {
                foreach (Process p in new[] { first, second })
                {
                    // Kills only processes still running, so an assertion that failed midway
                    // leaves no mono process behind before the folder is deleted.
                    if (p != null && !p.HasExited) p.Kill();
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Starts CaldeLio.exe from dir under mono, with dir as working directory. MONO_IOMAP=all
        /// makes Mono tolerate case differences and backslashes in file paths.
        /// </summary>
        private static Process Run(string dir)
        {
            // Quotes the path, so a temporary folder containing spaces still reaches mono as one
            // argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "CaldeLio.exe") + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = dir;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        /// <summary>
        /// Finds another process's top-level window by its title on the test's X display and asks
        /// it to close (WM_DELETE_WINDOW, as a window manager's close button does).
        /// </summary>
        private static class X11
        {
            /// <summary>
            /// Size = 192 pads the struct to the size of Xlib's XEvent union, which XSendEvent
            /// copies in full. IntPtr stands for the C long-sized fields: serial, Display*, Window
            /// and Time.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 192)]
            private struct XButtonEvent
            {
                public int type;
                public IntPtr serial;
                public int send_event;
                public IntPtr display;
                public IntPtr window, root, subwindow, time;
                public int x, y, x_root, y_root;
                public uint state, button;
                public int same_screen;
            }

            /// <summary>
            /// Padded to the XEvent size in the same way. l0 to l4 are the five longs of data.l
            /// that format 32 selects.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 192)]
            private struct XClientMessageEvent
            {
                public int type;
                public IntPtr serial;
                public int send_event;
                public IntPtr display;
                public IntPtr window;
                public IntPtr message_type;
                public int format;
                public IntPtr l0, l1, l2, l3, l4;
            }

            [DllImport("libX11")] private static extern IntPtr XOpenDisplay(string name);
            [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);
            [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
            /// <summary>
            /// Xlib allocates the children array, which is released with XFree.
            /// </summary>
            [DllImport("libX11")] private static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);
            [DllImport("libX11")] private static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
            [DllImport("libX11")] private static extern int XFree(IntPtr data);
            [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
            [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, ref XClientMessageEvent e);
            [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, ref XButtonEvent e);
            [DllImport("libX11")] private static extern bool XTranslateCoordinates(IntPtr display, IntPtr src, IntPtr dest, int x, int y, out int destX, out int destY, out IntPtr child);

            /// <summary>
            /// Polls Find every 100 ms up to 300 times, about 30 s, and returns IntPtr.Zero on
            /// timeout. other lets a caller skip one known window so a second window with the same
            /// title can be found.
            /// </summary>
            public static IntPtr WaitForWindow(string title, IntPtr other = default(IntPtr))
            {
                for (int i = 0; i < 300; i++)
                {
                    IntPtr found = Find(title, other);
                    if (found != IntPtr.Zero) return found;
                    Thread.Sleep(100);
                }
                return IntPtr.Zero;
            }

            /// <summary>
            /// Opens its own display connection for each search (null means the DISPLAY variable)
            /// and looks only at direct children of the root window. The title must equal WM_NAME
            /// exactly, as XFetchName returns it.
            /// </summary>
            private static IntPtr Find(string title, IntPtr other)
            {
                IntPtr display = XOpenDisplay(null);
                try
                {
                    IntPtr root, parent, children;
                    uint count;
                    XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                    for (int i = 0; i < count; i++)
                    {
                        // children is an array of X Window ids, which are C longs and therefore
                        // pointer-sized here, so element i sits at i * IntPtr.Size.
                        IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                        IntPtr name;
                        // Skips windows that have no name set.
                        if (XFetchName(display, w, out name) == 0 || name == IntPtr.Zero) continue;
                        string text = Marshal.PtrToStringAnsi(name);
                        XFree(name);
                        if (text == title && w != other) return w;
                    }
                    if (children != IntPtr.Zero) XFree(children);
                    return IntPtr.Zero;
                }
                finally
                {
                    XCloseDisplay(display);
                }
            }

            /// <summary>
            /// Clicks the left button at a point of the window, in the control's own X window there.
            /// </summary>
            public static void Click(IntPtr window, int x, int y)
            {
                // Walks down from the given window: XTranslateCoordinates with the same source and
                // destination reports the child under the point, then the point is translated into
                // that child. This repeats until no child remains, so the events reach the
                // innermost X window.
                IntPtr display = XOpenDisplay(null);
                IntPtr child;
                while (XTranslateCoordinates(display, window, window, x, y, out _, out _, out child) && child != IntPtr.Zero)
                {
                    XTranslateCoordinates(display, window, child, x, y, out x, out y, out _);
                    window = child;
                }
                // Sends a press and then a release. The mask is 1 << (type - 2): 4 gives 1 << 2,
                // ButtonPressMask, and 5 gives 1 << 3, ButtonReleaseMask.
                foreach (int type in new[] { 4, 5 }) // ButtonPress, ButtonRelease (event masks 1 << 2, 1 << 3)
                {
                    XButtonEvent e = new XButtonEvent { type = type, window = window, root = XDefaultRootWindow(display), x = x, y = y, button = 1, same_screen = 1 };
                    if (type == 5) e.state = 0x100; // Button1Mask: the button was down
                    // With propagate false, only clients that selected this mask on that window
                    // receive the event.
                    XSendEvent(display, window, false, (IntPtr)(1 << (type - 2)), ref e);
                }
                XCloseDisplay(display);
            }

            /// <summary>
            /// Sends a ClientMessage of type WM_PROTOCOLS with WM_DELETE_WINDOW in data.l[0]. With
            /// an empty event mask, XSendEvent delivers it to the client that created the window,
            /// here the other process.
            /// </summary>
            public static void Close(IntPtr window)
            {
                IntPtr display = XOpenDisplay(null);
                XClientMessageEvent e = new XClientMessageEvent();
                e.type = 33; // ClientMessage
                e.window = window;
                e.message_type = XInternAtom(display, "WM_PROTOCOLS", false);
                e.format = 32;
                e.l0 = XInternAtom(display, "WM_DELETE_WINDOW", false);
                XSendEvent(display, window, false, IntPtr.Zero, ref e);
                XCloseDisplay(display);
            }
        }
    }
}

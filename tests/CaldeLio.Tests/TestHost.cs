using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Sdk;

[assembly: CaldeLio.Tests.TestHost]

namespace CaldeLio.Tests
{
    /// <summary>
    /// Around every test. Before the first, whatever test runs first: the art the code reads from beside
    /// the program is put in Application.StartupPath (under the test runner, the runner's own folder), and
    /// the desktop folder is made (Mono's file dialog opens in the folder it was last shown in, remembered
    /// for every program of this user, and when that is gone, in the desktop folder, which must exist).
    /// While a test runs: a modal window left unanswered for StaleSeconds is closed, so a missed window
    /// fails its test instead of holding the run. After each test: answers still waiting are dropped and
    /// message boxes that worker threads still show are closed (neither may meet the next test's windows),
    /// and a failure inside an answer fails the test.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class TestHost : BeforeAfterTestAttribute
    {
        const int StaleSeconds = 30;

        static readonly Dictionary<Form, DateTime> openSince = new Dictionary<Form, DateTime>();
        static readonly List<string> closed = new List<string>();
        static readonly System.Threading.Timer watchdog;

        static TestHost()
        {
            foreach (string file in new[] { "CloneStampToolCursor.cur", Path.Combine("Picture", "Host.emf") })
            {
                string target = Path.Combine(Application.StartupPath, file);
                if (!File.Exists(target))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), target);
                }
            }
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            watchdog = new System.Threading.Timer(CloseStale, null, 1000, 1000);
        }

        static void CloseStale(object state)
        {
            Form[] modal;
            try
            {
                modal = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !f.IsDisposed).ToArray();
            }
            catch (InvalidOperationException)
            {
                return; // the list changed while it was read: next second
            }
            lock (openSince)
            {
                foreach (Form gone in openSince.Keys.Except(modal).ToList())
                    openSince.Remove(gone);
                foreach (Form form in modal)
                {
                    DateTime since;
                    if (!openSince.TryGetValue(form, out since))
                        openSince[form] = DateTime.Now;
                    else if ((DateTime.Now - since).TotalSeconds > StaleSeconds && form.IsHandleCreated)
                    {
                        openSince[form] = DateTime.Now;
                        closed.Add(form.GetType().Name + " \"" + form.Text + "\"");
                        form.BeginInvoke(new Action(form.Close));
                    }
                }
            }
        }

        public override void After(MethodInfo methodUnderTest)
        {
            Exception failed = Modal.Reset();
            // The test's own thread waits on no window now: a modal one still open belongs to a worker thread.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.IsHandleCreated).ToList())
                form.BeginInvoke(new Action(form.Close));
            string[] stale;
            lock (openSince)
            {
                stale = closed.ToArray();
                closed.Clear();
            }
            if (failed != null)
                throw new Exception("An answer to a window failed", failed);
            if (stale.Length > 0)
                throw new Exception("Windows left unanswered (closed after " + StaleSeconds + " s): " + string.Join(", ", stale));
        }
    }

    /// <summary>
    /// Answers the windows that the code under test opens itself and waits on.
    /// </summary>
    public static class Modal
    {
        static readonly List<Timer> waiting = new List<Timer>();
        static Exception failed;

        /// <summary>
        /// Does act in each visible window that which picks, up to count of them, each window once. The
        /// answer is done with before act runs (act may open the next window and wait on it). When act
        /// throws, the window is closed and the test fails. Disposing the result stops waiting; so does
        /// the end of the test.
        /// </summary>
        public static IDisposable Answer(Func<Form, bool> which, Action<Form> act, int count = 1)
        {
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !f.IsDisposed && !answered.Contains(f) && which(f));
                if (form == null)
                    return;
                answered.Add(form);
                if (--count == 0)
                    Stop(timer);
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    failed = failed ?? ex;
                    form.Close();
                }
            };
            lock (waiting)
                waiting.Add(timer);
            timer.Start();
            return timer;
        }

        static void Stop(Timer timer)
        {
            lock (waiting)
                waiting.Remove(timer);
            timer.Dispose();
        }

        /// <summary>
        /// Drops the answers still waiting; returns what failed inside one.
        /// </summary>
        internal static Exception Reset()
        {
            lock (waiting)
            {
                waiting.ForEach(t => t.Dispose());
                waiting.Clear();
            }
            Exception ex = failed;
            failed = null;
            return ex;
        }
    }
}

/*
 * Lets tests drive the real PropertiesForm by reflection, using private field and handler names
 * such as m_SysCtrl, BtnApply_Click and SvcManMenuItem6_Click. Calls go either through Form.Invoke
 * on the window's thread or directly on the caller's thread. The constructor blocks until the
 * window is shown and then starts a background watcher that polls open forms every 50 ms. Dispose
 * exits through the tray menu and then stops the watcher.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ServiceManagerApp.Tests
{
    /// <summary>
    /// Runs the program's window on a thread of its own, as Program.Main runs it, and answers each
    /// dialog it opens: with the next of Answers, else Yes; the dialogs' texts go to Seen.
    /// </summary>
    public sealed class Desktop : IDisposable
    {
        /// <summary>
        /// NonPublic is included so that private fields and event handlers can be reached.
        /// </summary>
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly Thread ui;
        private readonly Thread watcher;
        /// <summary>
        /// Volatile so that the watcher's loop sees the write made in Dispose on another thread.
        /// </summary>
        private volatile bool done;
        internal PropertiesForm Form;
        public readonly List<string> Seen = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        public Desktop()
        {
            // Set on Shown or on failure, so that a crash while building the window does not make
            // the wait run the full 60 s.
            ManualResetEvent shown = new ManualResetEvent(false);
            Exception failure = null;
            ui = new Thread(() =>
            {
                try
                {
                    Form = new PropertiesForm();
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    shown.Set();
                }
            });
            // Windows Forms needs a single-threaded apartment for the thread that runs the message
            // loop.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(60000), "the window never came up");
            Assert.Null(failure);
            // Background, so a watcher still running cannot keep the test process alive.
            watcher = new Thread(AnswerDialogs) { IsBackground = true };
            watcher.Start();
        }

        internal SystemControl Control
        {
            get { return Get<SystemControl>("m_SysCtrl"); }
        }

        public bool Ended
        {
            get { return !ui.IsAlive; }
        }

        public T Get<T>(string field)
        {
            // A field name that does not exist gives a null FieldInfo, so GetValue throws
            // NullReferenceException.
            return (T)typeof(PropertiesForm).GetField(field, Members).GetValue(Form);
        }

        /// <summary>Calls one of the window's methods on its own thread.</summary>
        public object Call(string method, params object[] args)
        {
            return OnWindow(() => CallHere(method, args));
        }

        /// <summary>Calls one of the window's methods on this thread, as the program's worker threads do.</summary>
        public object CallHere(string method, params object[] args)
        {
            return typeof(PropertiesForm).GetMethod(method, Members).Invoke(Form, args);
        }

        public T OnWindow<T>(Func<T> action)
        {
            return (T)Form.Invoke(action);
        }

        public void OnWindow(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>Opens the tab, which loads it, lets the user edit it, then presses Apply.</summary>
        public void Apply(string tab, Action edit)
        {
            // The tab is selected in its own Invoke, so its loading finishes before the edit runs.
            OnWindow(() => Get<TabControl>("MainTabCtrl").SelectedTab = Get<TabPage>(tab));
            OnWindow(edit);
            // Passes a null sender and EventArgs.Empty, as a click handler receives them, and runs
            // on the window's thread.
            Call("BtnApply_Click", null, EventArgs.Empty);
        }

        public List<string> TakeSeen()
        {
            // Locked because the watcher adds to Seen under the same lock.
            lock (Seen)
            {
                List<string> seen = new List<string>(Seen);
                Seen.Clear();
                return seen;
            }
        }

        private void AnswerDialogs()
        {
            HashSet<Form> answered = new HashSet<Form>();
            while (!done)
            {
                Thread.Sleep(50);
                List<Form> open = new List<Form>();
                try
                {
                    // OpenForms can change while the UI thread opens or closes a dialog, which
                    // makes enumeration throw; that pass is skipped and retried after the next
                    // sleep.
                    foreach (Form form in Application.OpenForms)
                        open.Add(form);
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                foreach (Form form in open)
                {
                    // The main window, DownloadForm and ChangePasswordForm are left for the test
                    // to handle. The answered set makes sure each dialog is answered once, and a
                    // dialog without a handle or not yet visible waits for a later pass, since
                    // BeginInvoke needs a handle.
                    if (form is PropertiesForm || form is DownloadForm || form is ChangePasswordForm || answered.Contains(form)
                        || !form.IsHandleCreated || !form.Visible)
                        continue;
                    // A form with a msgbox_text field reports that text; any other form reports
                    // its title.
                    FieldInfo message = form.GetType().GetField("msgbox_text", Members);
                    DialogResult answer;
                    // When no answer is queued, the dialog gets Yes.
                    lock (Answers)
                        answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
                    lock (Seen)
                        Seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    answered.Add(form);
                    // Posted without waiting; setting DialogResult on a modal form closes it.
                    form.BeginInvoke(new Action(() => form.DialogResult = answer));
                }
            }
        }

        /// <summary>Exit on the tray menu.</summary>
        public void Exit()
        {
            // The menu handler is called only while the UI thread is alive; Join then waits up to
            // 10 s and returns either way.
            if (!Ended)
                Call("SvcManMenuItem6_Click", null, EventArgs.Empty);
            ui.Join(10000);
        }

        public void Dispose()
        {
            // Exit runs before done is set, so the watcher still answers any dialog that appears
            // while exiting.
            Exit();
            done = true;
        }
    }
}

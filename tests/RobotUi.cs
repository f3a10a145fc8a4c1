using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    // One STA thread with a message loop for the tests' forms, as RobotForm.Main runs them: Run waits
    // for a call on that thread, Post leaves it running (a modal dialog), Until polls on that thread.
    public static class RobotUi
    {
        private static readonly Form marshal;

        static RobotUi()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Form f = null;
            Thread t = new Thread(delegate()
            {
                Control.CheckForIllegalCrossThreadCalls = false;   // as RobotForm.Main
                f = new Form();
                f.ShowInTaskbar = false;
                IntPtr h = f.Handle;
                ready.Set();
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Name = "RobotUi";
            t.Start();
            ready.WaitOne();
            marshal = f;
        }

        public static T Run<T>(Func<T> f, int timeoutMs = 60000)
        {
            IAsyncResult ar = marshal.BeginInvoke(f);
            if (!ar.AsyncWaitHandle.WaitOne(timeoutMs)) throw new TimeoutException("UI call");
            return (T)marshal.EndInvoke(ar);
        }

        public static void Run(Action a, int timeoutMs = 60000)
        {
            Run<object>(delegate { a(); return null; }, timeoutMs);
        }

        public static void Post(Action a)
        {
            marshal.BeginInvoke(a);
        }

        // Polls f on the UI thread until it gives a value other than null/false.
        public static T Until<T>(Func<T> f, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                T v = Run(f);
                if (v != null && !(v is bool && !(bool)(object)v)) return v;
                if (DateTime.Now > end) throw new TimeoutException("waited " + timeoutMs + " ms");
                Thread.Sleep(100);
            }
        }

        public static Form OpenForm(Func<Form, bool> match, int timeoutMs = 30000)
        {
            return Until(() => Application.OpenForms.Cast<Form>().FirstOrDefault(match), timeoutMs);
        }

        // The text of Mono's MessageBox (MessageBoxForm.msgbox_text), then the box is closed.
        public static string CloseMessageBox(int timeoutMs = 30000)
        {
            Form box = OpenForm(f => f.GetType().FullName.EndsWith("MessageBoxForm"), timeoutMs);
            return Run(delegate
            {
                FieldInfo fi = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                string text = fi == null ? box.Text : (string)fi.GetValue(box);
                box.Close();
                return text;
            });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        // A private member of the product's code, for the few steps with no public way in.
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Single(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }
}

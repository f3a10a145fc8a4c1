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

        // Exceptions a window's event handler let out. .NET offers to go on (its ThreadException
        // dialog) where Mono would end the program (Application.Exit); here they are kept and the
        // loop goes on.
        public static readonly System.Collections.Concurrent.ConcurrentQueue<Exception> Errors = new System.Collections.Concurrent.ConcurrentQueue<Exception>();

        static RobotUi()
        {
            // the run folder as working folder; the settings read through ConfigurationManager first
            // (Mono's ConfigurationSettings, which the code uses, then finds the same file)
            string uri = Broker.LoginServerURI;
            settings = SettingsSystem.GetValue(null);
            ManualResetEvent ready = new ManualResetEvent(false);
            Form f = null;
            Thread t = new Thread(delegate()
            {
                Control.CheckForIllegalCrossThreadCalls = false;   // as RobotForm.Main
                Application.ThreadException += (s, e) => Errors.Enqueue(e.Exception);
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

        // Under the test host, Mono's ApplicationSettingsBase (Robot.Properties.Settings, read each
        // time a Robot.TradeList.StockList client is made) points the configuration system at the
        // host exe's .config, after which the program's appSettings read null (in Robot.exe both
        // are the same file). KeepSettings puts the Tests.dll.config system back.
        private static readonly FieldInfo SettingsSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly object settings;

        public static void KeepSettings()
        {
            SettingsSystem.SetValue(null, settings);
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
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        // The first control of type T in c and its children, depth first.
        public static T Descendant<T>(Control c) where T : Control
        {
            if (c is T) return (T)c;
            return c.Controls.Cast<Control>().Select(x => Descendant<T>(x)).FirstOrDefault(x => x != null);
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// One thread with a message loop that creates and drives every window of the tests, as the program's own
    /// thread does. A modal window is answered by the test itself: <see cref="Answer{T}"/> waits for it on
    /// that thread, inside the modal loop, and acts on it.
    /// </summary>
    public static class Ui
    {
        private static readonly Lazy<Control> s_Marshal = new Lazy<Control>(() =>
        {
            Control l_Marshal = null;
            ManualResetEvent l_Ready = new ManualResetEvent(false);
            Thread l_Thread = new Thread(() =>
            {
                l_Marshal = new Control();
                IntPtr l_Handle = l_Marshal.Handle;
                l_Ready.Set();
                Application.Run();
            });
            l_Thread.SetApartmentState(ApartmentState.STA);
            l_Thread.IsBackground = true;
            l_Thread.Start();
            l_Ready.WaitOne();
            return l_Marshal;
        });

        /// <summary>Run on the window thread and give back the result (exceptions pass through)</summary>
        public static T Run<T>(Func<T> x_Func)
        {
            T l_Result = default(T);
            ExceptionDispatchInfo l_Error = null;
            s_Marshal.Value.Invoke((Action)(() =>
            {
                try { l_Result = x_Func(); }
                catch (Exception l_ex) { l_Error = ExceptionDispatchInfo.Capture(l_ex); }
            }));
            l_Error?.Throw();
            return l_Result;
        }

        public static void Run(Action x_Action) => Run(() => { x_Action(); return 0; });

        /// <summary>
        /// Answer the next window of type T that opens (call it on the window thread, before the action that
        /// opens the window). The answer runs on the window thread, inside the window's own loop.
        /// </summary>
        public static void Answer<T>(Action<T> x_Answer, Func<T, bool> x_Which = null) where T : Form
        {
            System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 };
            l_Timer.Tick += (s, e) =>
            {
                T l_Form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (x_Which == null || x_Which(f)));
                if (l_Form == null) return;
                l_Timer.Stop();
                l_Timer.Dispose();
                x_Answer(l_Form);
            };
            l_Timer.Start();
        }

        /// <summary>
        /// Answer the next x_iCount message boxes by their button (e.g. "Yes", "OK"); each one's caption and text go to
        /// x_Seen (Mono's message box draws its text itself, so the text is read from the window's own string fields)
        /// </summary>
        public static void AnswerMessageBox(string x_strButton, Action<string> x_Seen = null, int x_iCount = 1, Form x_Answered = null)
        {
            Answer<Form>(f =>
            {
                x_Seen?.Invoke(f.Text + "\n" + string.Join("\n", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(i => i.FieldType == typeof(string)).Select(i => i.GetValue(f))));
                if (x_iCount > 1) AnswerMessageBox(x_strButton, x_Seen, x_iCount - 1, f);
                Controls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == x_strButton).PerformClick();
            }, f => f != x_Answered && f.GetType().Name.Contains("MessageBox") && Controls(f).OfType<Button>().Any(b => b.Text.Replace("&", "") == x_strButton));
        }

        /// <summary>Click the button of that text in the window</summary>
        public static void Click(Control x_Parent, string x_strText)
            => Controls(x_Parent).OfType<Button>().First(b => b.Text.Replace("&&", "&") == x_strText).PerformClick();

        /// <summary>The control of that name in the window</summary>
        public static T Find<T>(Control x_Parent, string x_strName) where T : Control
            => (T)x_Parent.Controls.Find(x_strName, true).First();

        public static System.Collections.Generic.IEnumerable<Control> Controls(Control x_Parent)
            => x_Parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Tools.CustomMessage;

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

        /// <summary>One answer: the windows it takes and what it does on one</summary>
        public class Step
        {
            public Func<Form, bool> m_Which;
            public Action<Form> m_Act;
        }

        /// <summary>The windows answered and still shown, by any answering</summary>
        private static readonly HashSet<Form> s_Answered = new HashSet<Form>();

        /// <summary>
        /// Answer the windows as they open (call it on the window thread, before the action that opens them): the newest window
        /// goes to the first step left that takes it, which is then used up; a window no step takes goes to x_Else (when given)
        /// if no other answering took it meanwhile. The answer runs on the window thread, inside the window's own loop; x_Seen
        /// gets the texts of each window answered. The answering ends when no step is left and there is no x_Else, or on Dispose.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(Action<string> x_Seen, Step x_Else, params Step[] x_Steps)
        {
            List<Step> l_Steps = x_Steps.ToList();
            HashSet<Form> l_Waiting = new HashSet<Form>();
            System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 };
            l_Timer.Tick += (s, e) =>
            {
                // A window hidden since (Mono shows its folder dialog again) can be answered anew
                s_Answered.RemoveWhere(f => !f.Visible);
                foreach (Form l_Form in Application.OpenForms.Cast<Form>().Reverse().Where(f => f.Visible && !s_Answered.Contains(f)).ToList())
                {
                    Step l_Step = l_Steps.FirstOrDefault(x => x.m_Which(l_Form)) ?? (l_Waiting.Contains(l_Form) ? x_Else : null);
                    if (l_Step == null)
                    {
                        if (x_Else?.m_Which(l_Form) == true)
                        {
                            l_Waiting.Add(l_Form);
                        }
                        continue;
                    }
                    l_Steps.Remove(l_Step);
                    s_Answered.Add(l_Form);
                    x_Seen?.Invoke(Texts(l_Form));
                    l_Form.BeginInvoke(l_Step.m_Act, l_Form);
                }
                if (l_Steps.Count == 0 && x_Else == null) l_Timer.Dispose();
            };
            l_Timer.Start();
            return l_Timer;
        }

        /// <summary>
        /// Run x_Action on the window thread and answer the windows it opens: each answer (a Step; or for the next modal window,
        /// a button text or an Action&lt;Form&gt;) once, in turn; any other message or details box gets its safest button
        /// (No, Cancel, OK). Gives the texts of each window answered.
        /// </summary>
        public static List<string> Dialogs(Action x_Action, params object[] x_aAnswers)
        {
            List<string> l_Seen = new List<string>();
            Step[] l_Steps = x_aAnswers.Select(a => a as Step ?? new Step { m_Which = f => f.Modal, m_Act = a as Action<Form> ?? (f => Press(f, (string)a)) }).ToArray();
            Step l_Else = new Step { m_Which = IsBox, m_Act = f => Press(f, new[] { "No", "Cancel", "OK" }.First(t => Button(f, t) != null)) };
            Run(() =>
            {
                using (Answer(l_Seen.Add, l_Else, l_Steps))
                {
                    x_Action();
                }
            });
            return l_Seen;
        }

        /// <summary>Answer the next window of type T that opens (call it on the window thread, before the action that opens the window)</summary>
        public static void Answer<T>(Action<T> x_Answer, Func<T, bool> x_Which = null) where T : Form
            => Answer(null, null, Of<T>(x_Answer, x_Which));

        /// <summary>Answer the next x_iCount message boxes by their button (e.g. "Yes", "OK"); the texts of each go to x_Seen</summary>
        public static void AnswerMessageBox(string x_strButton, Action<string> x_Seen = null, int x_iCount = 1)
            => Answer(x_Seen, null, Enumerable.Range(0, x_iCount).Select(i => Box(x_strButton)).ToArray());

        /// <summary>The window of type T (that x_Which takes)</summary>
        public static Step Of<T>(Action<T> x_Act, Func<T, bool> x_Which = null) where T : Form
            => new Step { m_Which = f => f is T && (x_Which == null || x_Which((T)f)), m_Act = f => x_Act((T)f) };

        /// <summary>A message box that has that button: press it; its texts go to x_Seen</summary>
        public static Step Box(string x_strButton, List<string> x_Seen = null) => new Step
        {
            m_Which = f => f.GetType().Name.Contains("MessageBox") && Button(f, x_strButton) != null,
            m_Act = f =>
            {
                x_Seen?.Add(Texts(f));
                Press(f, x_strButton);
            }
        };

        /// <summary>A message or details box whose texts hold x_strText: press x_strButton</summary>
        public static Step When(string x_strText, string x_strButton)
            => new Step { m_Which = f => IsBox(f) && Texts(f).Contains(x_strText), m_Act = f => Press(f, x_strButton) };

        /// <summary>A MessageDetails closed by "Ok"; its texts go to x_Seen</summary>
        public static Step Details(List<string> x_Seen) => Of<MessageDetails>(f =>
        {
            x_Seen.Add(Texts(f));
            Click(f, "Ok");
        });

        /// <summary>A ListMessage: choose the item (null = Cancel)</summary>
        public static Step List(string x_strItem) => Of<ListMessage>(f =>
        {
            ListBox l_List = Find<ListBox>(f, "m_LBItems");
            if (x_strItem == null)
            {
                Click(f, "Cancel");
                return;
            }
            l_List.SelectedIndex = l_List.Items.IndexOf(x_strItem);
            Click(f, "Ok");
        });

        /// <summary>An InputMessage: type the value (null = Cancel)</summary>
        public static Step Input(string x_strValue) => Of<InputMessage>(f =>
        {
            if (x_strValue == null)
            {
                Click(f, "Cancel");
                return;
            }
            Find<TextBox>(f, "m_TBValue").Text = x_strValue;
            Click(f, "Ok");
        });

        /// <summary>A CheckListMessage: tick exactly these items (null = Cancel)</summary>
        public static Step CheckList(params string[] x_strItems) => Of<CheckListMessage>(f =>
        {
            if (x_strItems == null)
            {
                Click(f, "Cancel");
                return;
            }
            CheckedListBox l_List = Find<CheckedListBox>(f, "m_CLBItems");
            for (int i = 0; i < l_List.Items.Count; i++)
            {
                l_List.SetItemChecked(i, x_strItems.Contains(l_List.Items[i].ToString()));
            }
            Click(f, "Ok");
        });

        /// <summary>The folder dialog of Mono (a Form that holds its FolderBrowserDialog as "owner"): choose the folder</summary>
        public static Step Folder(string x_strPath) => new Step
        {
            m_Which = f => Field(f, f.GetType(), "owner") is FolderBrowserDialog,
            m_Act = f =>
            {
                ((FolderBrowserDialog)Field(f, f.GetType(), "owner")).SelectedPath = x_strPath;
                f.DialogResult = DialogResult.OK;
            }
        };

        /// <summary>The file dialog of Mono: type the file name and press its Open button</summary>
        public static Step File(string x_strPath) => new Step
        {
            m_Which = f => Field(f, f.GetType(), "owner") is FileDialog,
            m_Act = f =>
            {
                object l_Dialog = Field(f, f.GetType(), "owner");
                ((ComboBox)Field(l_Dialog, typeof(FileDialog), "fileNameComboBox")).Text = x_strPath;
                ((Button)Field(l_Dialog, typeof(FileDialog), "openSaveButton")).PerformClick();
            }
        };

        /// <summary>The caption and texts of a window (Mono's message box draws its text itself: it is read from its string fields)</summary>
        public static string Texts(Form x_Form)
            => string.Join("\n", new[] { x_Form.Text }.Concat(x_Form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(i => i.FieldType == typeof(string)).Select(i => (string)i.GetValue(x_Form))).Concat(Controls(x_Form).Select(c => c.Text)));

        private static bool IsBox(Form x_Form) => x_Form.GetType().Name.Contains("MessageBox") || x_Form is MessageDetails;

        private static Button Button(Form x_Form, string x_strText)
            => Controls(x_Form).OfType<Button>().FirstOrDefault(b => string.Equals(b.Text.Replace("&", ""), x_strText, StringComparison.OrdinalIgnoreCase));

        /// <summary>Press the button of that text (case aside); a window without it is closed</summary>
        private static void Press(Form x_Form, string x_strButton)
        {
            Button l_Button = Button(x_Form, x_strButton);
            if (l_Button != null)
            {
                l_Button.PerformClick();
            }
            else
            {
                x_Form.Close();
            }
        }

        private static object Field(object x_Object, Type x_Type, string x_strName)
            => x_Type.GetField(x_strName, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(x_Object);

        /// <summary>Click the button of that text in the window</summary>
        public static void Click(Control x_Parent, string x_strText)
            => Controls(x_Parent).OfType<Button>().First(b => b.Text.Replace("&&", "&") == x_strText).PerformClick();

        /// <summary>The control of that name in the window</summary>
        public static T Find<T>(Control x_Parent, string x_strName) where T : Control
            => (T)x_Parent.Controls.Find(x_strName, true).First();

        public static IEnumerable<Control> Controls(Control x_Parent)
            => x_Parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}

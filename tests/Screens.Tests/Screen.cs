using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Screens.Tests
{
    // Drives a window as a user would: clicks its buttons and answers the modal dialogs the click
    // opens, in order (each answer gets the dialog; message boxes are answered with a result).
    // With SCREENS_DIR set, each window and dialog is saved there as a picture of the screen.
    static class Screen
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
        }

        // The text a dialog shows: a message box's message, else the captions of its controls.
        public static string Text(Form f)
        {
            FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return f.Text + ": " + (msg != null ? (string)msg.GetValue(f) : string.Join(" | ", Controls(f).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t))));
        }

        static IEnumerable<Control> Controls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Controls(x))
                    yield return y;
            }
        }

        public static Action<Form> Result(DialogResult r)
        {
            return f => f.DialogResult = r;
        }

        public static List<string> Click(Button button, params Action<Form>[] answers)
        {
            return Do(button.PerformClick, answers);
        }

        // Runs the action and answers the dialogs that open; returns what each dialog showed.
        public static List<string> Do(Action action, params Action<Form>[] answers)
        {
            var shown = new List<string>();
            Exception failed = null;
            var done = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    // the busy dialog of a running action closes itself
                    if (f.Modal && f.Visible && f.GetType().Name != "DlgBusyAction" && done.Add(f))
                    {
                        Action<Form> answer = shown.Count < answers.Length ? answers[shown.Count] : Result(DialogResult.Cancel);
                        shown.Add(Text(f));
                        f.BeginInvoke(new MethodInvoker(() =>
                        {
                            Pump();
                            Shot(f, f.GetType().Name);
                            try { answer(f); }
                            catch (Exception ex) { failed = ex; f.DialogResult = DialogResult.Cancel; }
                        }));
                    }
            };
            timer.Start();
            try
            {
                action();
                Pump();
            }
            finally
            {
                timer.Dispose();
            }
            if (failed != null)
                throw new InvalidOperationException("answering " + string.Join(", ", shown), failed);
            return shown;
        }

        public static void Shot(Control c, string name)
        {
            string dir = Environment.GetEnvironmentVariable("SCREENS_DIR");
            if (string.IsNullOrEmpty(dir))
                return;
            Rectangle r = Rectangle.Intersect(c.RectangleToScreen(c.ClientRectangle), System.Windows.Forms.Screen.PrimaryScreen.Bounds);
            using (var b = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height)))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                b.Save(System.IO.Path.Combine(dir, name + ".png"));
            }
        }
    }
}

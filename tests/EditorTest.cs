using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualLogic.Tests
{
    /// <summary>
    /// Drives an Editor as Main creates it: its menus, toolbar and text box, and the Result
    /// windows it opens. Every form still open when a test ends is disposed.
    /// </summary>
    public abstract class EditorTest : IDisposable
    {
        public const string Example = "Domains\nperson={ann,bob,cat}.\nPredicates\nparent=(person,person).\nanc=(person,person).\nGoals\n?anc(ann,X).\n?~anc(cat,ann).\nClauses\nparent(ann,bob).\nparent(bob,cat).\nanc(X,Y):-parent(X,Y).\nanc(X,Z):-parent(X,Y);anc(Y,Z).\n";

        protected readonly Editor editor = new Editor();
        protected readonly string file = Path.GetTempFileName();

        protected EditorTest()
        {
            editor.Show();
        }

        protected RichTextBox Box
        {
            get { return editor.Controls.OfType<RichTextBox>().Single(); }
        }

        protected StatusBar Status
        {
            get { return editor.Controls.OfType<StatusBar>().Single(); }
        }

        /// <summary>
        /// Puts the program into the text box and names its file, so that the save that every
        /// translation starts with writes there instead of asking for a name.
        /// </summary>
        protected void Load(string program)
        {
            Box.Text = program;
            editor.Text = file;
        }

        protected void Click(string caption)
        {
            editor.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).First(m => m.Text == caption).PerformClick();
        }

        protected static string[] ResultLines()
        {
            return Application.OpenForms.OfType<Result>().Last().Controls.OfType<TextBox>().Single().Lines;
        }

        /// <summary>
        /// Puts the text in with the caret at its start and opens the Find or Replace dialog,
        /// its search set to go down.
        /// </summary>
        protected Form OpenSearch(string caption, string text)
        {
            Box.Text = text;
            Box.Select(0, 0);
            Click(caption + "...");
            Form dialog = Dialog(caption);
            Direction(dialog, "&Down");
            return dialog;
        }

        /// <summary>
        /// The last opened dialog with the caption.
        /// </summary>
        protected static Form Dialog(string caption)
        {
            return Application.OpenForms.Cast<Form>().Last(f => f.Text == caption);
        }

        /// <summary>
        /// The dialog's Up and Down buttons, in that order.
        /// </summary>
        protected static IEnumerable<RadioButton> Directions(Form dialog)
        {
            return dialog.Controls.OfType<GroupBox>().Single().Controls.OfType<RadioButton>();
        }

        protected static void Direction(Form dialog, string caption)
        {
            Directions(dialog).First(r => r.Text == caption).PerformClick();
        }

        protected static void Press(Form dialog, string caption)
        {
            dialog.Controls.OfType<Button>().First(b => b.Text == caption).PerformClick();
        }

        /// <summary>
        /// Runs the action and answers each modal dialog it opens, in turn, with one of the
        /// answers: "Cancel" clicks that button; "text|OK" first picks text in the dialog's list
        /// that holds it, or else types it into its first text box, or its first editable combo
        /// box when it has none. Returns each dialog's message, or its title when it has none.
        /// </summary>
        protected static List<string> Answer(Action action, params string[] answers)
        {
            List<string> seen = new List<string>();
            Form shown = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // A dialog is answered on the tick after the one that first sees it, once it has
                // finished setting itself up.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                bool ready = dialog != null && dialog == shown;
                shown = dialog;
                if (!ready || seen.Count == answers.Length)
                    return;
                shown = null;
                FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                string[] parts = answers[seen.Count - 1].Split('|');
                if (parts.Length > 1)
                {
                    ListBox list = dialog.Controls.OfType<ListBox>().FirstOrDefault(l => l.Items.Contains(parts[0]));
                    if (list != null)
                        list.SelectedItem = parts[0];
                    else
                        (dialog.Controls.OfType<TextBox>().FirstOrDefault() ?? (Control)dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList)).Text = parts[0];
                }
                Press(dialog, parts.Last());
            };
            timer.Start();
            action();
            timer.Dispose();
            return seen;
        }

        public void Dispose()
        {
            // The Editor's clock outlives the Editor; stopped here so that it can't tick into the
            // next test.
            ((Timer)typeof(Editor).GetField("tmrEditor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).Stop();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            File.Delete(file);
        }
    }
}

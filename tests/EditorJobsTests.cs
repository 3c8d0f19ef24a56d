/*
 * Exercises the editor's file, edit, search, go-to, status-bar and format commands and checks what
 * the user would see. Answer runs an action and replies to each dialog it raises in turn,
 * returning one entry per dialog, so a count shows how many prompts appeared. The handler indices
 * used here act as 0 New, 1 Open, 2 Save As, 4 Cut, 6 Paste, 8 Undo and 9 Delete.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VisualLogic.Tests
{
    public class EditorJobsTests : EditorTest
    {
        [Fact]
        public void StartShowsMenusToolbarAndATickingClock()
        {
            Assert.Equal(new[] { "&File", "&Edit", "F&ormat", "&Deduction", "&Neural Network", "&Help" }, editor.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            ToolBar toolbar = editor.Controls.OfType<ToolBar>().Single();
            Assert.Equal(8, toolbar.Buttons.Cast<ToolBarButton>().Count(b => b.Style != ToolBarButtonStyle.Separator));
            // Before any caret move the panels read with no space after the colon, unlike the
            // "Line: 3" form seen once the caret moves.
            Assert.Equal(new[] { "Line:1", "Col:1", "" }, Status.Panels.Cast<StatusBarPanel>().Take(3).Select(p => p.Text));
            string time = Status.Panels[3].Text;
            Assert.Matches(@"^\d\d:\d\d:\d\d$", time);
            // The clock shows seconds, so it must change within three seconds; DoEvents pumps
            // messages so its timer can fire while the test waits.
            DateTime until = DateTime.Now.AddSeconds(3);
            while (Status.Panels[3].Text == time && DateTime.Now < until)
                Application.DoEvents();
            Assert.NotEqual(time, Status.Panels[3].Text);
        }

        [Fact]
        public void OpenSaveAndSaveAsKeepTheTitleAsThePath()
        {
            File.WriteAllText(file, "a\r\nb");
            Answer(() => editor.MenuToolBarEventHandler(1), file + "|Open");
            // Loading turns CRLF into LF and ends the text with a newline: "a\r\nb" becomes
            // "a\nb\n".
            Assert.Equal("a\nb\n", Box.Text);
            Assert.Equal(file, editor.Text);

            Box.Text = "saved";
            Click("&Save");
            Assert.Equal("saved", File.ReadAllText(file));

            string other = file + ".txt";
            Answer(() => editor.MenuToolBarEventHandler(2), other + "|Save");
            Assert.Equal("saved", File.ReadAllText(other));
            Assert.Equal(other, editor.Text);
            File.Delete(other);
        }

        [Fact]
        public void NewAndClosingAskToSaveOnlyChangedText()
        {
            Load("kept");
            Click("&Save");
            // Right after a save the text counts as unchanged, so New raises no prompt and the
            // title resets to Untitled.
            Assert.Empty(Answer(() => editor.MenuToolBarEventHandler(0), "No"));
            Assert.Equal("Untitled", editor.Text);

            Box.Text = "changed";
            // Changed text brings one prompt, and Cancel stops New and keeps the text.
            Assert.Single(Answer(() => Click("&New"), "Cancel"));
            Assert.Equal("changed", Box.Text);
            Assert.Single(Answer(() => editor.Close(), "Cancel"));
            Assert.True(editor.Visible);
            // Yes, then Cancel in the Save As dialog, keeps the text, and it still counts as changed.
            Assert.Equal(2, Answer(() => Click("&New"), "Yes", "Cancel").Count);
            Assert.Equal("changed", Box.Text);
            Assert.Equal(2, Answer(() => editor.Close(), "Yes", "Cancel").Count);
            Assert.True(editor.Visible);
            // The title is Untitled here, so Save asks for a path; cancelling it leaves the text
            // changed, and Close still prompts.
            Assert.Single(Answer(() => Click("&Save"), "Cancel"));
            Assert.Single(Answer(() => editor.Close(), "Cancel"));
            Assert.True(editor.Visible);
            Answer(() => Click("&New"), "No");
            Assert.Equal("", Box.Text);
        }

        [Fact]
        public void ExitKeepsTheProgramAndItsTextOnCancel()
        {
            Box.Text = "changed";
            // Exit goes through the same save prompt, and Cancel leaves the form undisposed with
            // its text intact.
            Assert.Single(Answer(() => Click("E&xit"), "Cancel"));
            Assert.False(editor.IsDisposed);
            Assert.Equal("changed", Box.Text);
        }

        [Fact]
        public void EditCommandsCutPasteUndoDeleteAndStamp()
        {
            Box.Text = "abc";
            // Setting Text leaves the caret at 0, so Delete removes the "a" after it.
            Click("Delete");
            Assert.Equal("bc", Box.Text);
            Click("Undo");
            Assert.Equal("abc", Box.Text);
            editor.MenuToolBarEventHandler(9);
            Assert.Equal("bc", Box.Text);
            editor.MenuToolBarEventHandler(8);
            Assert.Equal("abc", Box.Text);
            // A paste under Mono brings the rich text's closing newline along; TrimEnd drops it.
            Click("Select All");
            Assert.Equal(3, Box.SelectionLength);
            // Handler 4 cuts all three selected characters, and handler 6 then pastes them twice.
            editor.MenuToolBarEventHandler(4);
            Assert.Equal("", Box.Text);
            editor.MenuToolBarEventHandler(6);
            editor.MenuToolBarEventHandler(6);
            Assert.Equal("abcabc", Box.Text.TrimEnd());
            Box.Text = "abc";
            // Copy takes "ab" (start 0, length 2), and pasting at 3, the end, gives "abcab".
            Box.Select(0, 2);
            Click("Copy");
            Box.Select(3, 0);
            Click("Paste");
            Assert.Equal("abcab", Box.Text.TrimEnd());
            Click("Time/Date");
            Assert.Contains(DateTime.Now.Year.ToString(), Box.Text);
        }

        [Fact]
        public void FindGoesDownThenUpAndReportsAMiss()
        {
            Form find = OpenSearch("Find", "p q p q p");
            find.Controls.OfType<TextBox>().Single().Text = "p";
            // In "p q p q p" the p's sit at 0, 4 and 8; the first search selects 0, and FindNext
            // moves past that selection to 4.
            Press(find, "Find Next");
            Assert.Equal(0, Box.SelectionStart);
            Click("FindNext");
            Assert.Equal(4, Box.SelectionStart);
            Assert.Equal(1, Box.SelectionLength);
            // Searching up from 4 finds 0, and one more search up has nothing left, so a message
            // names the missing text.
            Direction(find, "&Up");
            Click("FindNext");
            Assert.Equal(0, Box.SelectionStart);
            Assert.Equal(new[] { "Cannot Find: \"p\"" }, Answer(() => Click("FindNext"), "OK"));
        }

        [Fact]
        public void ReplaceTakesTheNextMatchAndReplaceAllTakesEvery()
        {
            Form replace = OpenSearch("Replace", "aa b aa");
            TextBox[] boxes = replace.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = "a";
            boxes[1].Text = "x";
            // Each press replaces one match, so after two presses "aa b aa" reads "xx b aa", and
            // Replace All takes the rest.
            Press(replace, "Replace");
            Press(replace, "Replace");
            Assert.Equal("xx b aa", Box.Text);
            Press(replace, "Replace All");
            Assert.Equal("xx b xx", Box.Text);
        }

        [Fact]
        public void SearchDialogsShowTheDirectionTheNextSearchTakes()
        {
            Form find = OpenSearch("Find", "X p( X");
            Direction(find, "&Up");
            Press(find, "Cancel");
            Click("Replace...");
            Assert.Equal(new[] { true, false }, Directions(Dialog("Replace")).Select(r => r.Checked));
        }

        [Fact]
        public void GoToMovesToALineAndReportsBadNumbers()
        {
            Box.Text = "one\n\nthree";
            editor.MoveToLine(2);
            Assert.Equal(4, Box.SelectionStart);
            editor.MoveToLine(3);
            Assert.Equal(Box.Text.Length, Box.SelectionStart);
            Assert.Equal(new[] { "Line Number Out of Range" }, Answer(() => editor.MoveToLine(4), "OK"));
            // A non-number gives two dialogs, the Go to Line prompt and then the error, while a
            // valid 1 gives just the prompt.
            Assert.Equal(new[] { "Go to Line", "Invalid Line Number." }, Answer(() => Click("Go To..."), "x|OK", "OK"));
            Assert.Equal(new[] { "Go to Line" }, Answer(() => Click("Go To..."), "1|OK"));
            Assert.Equal(3, Box.SelectionStart);
        }

        [Fact]
        public void StatusBarFollowsTheCaret()
        {
            Box.Text = "\nab\ncd";
            Box.SelectionStart = 5;
            Assert.Equal("Line: 3", Status.Panels[0].Text);
            Assert.Equal("Col: 2", Status.Panels[1].Text);
            Box.SelectionStart = 3;
            Assert.Equal("Line: 2", Status.Panels[0].Text);
            Assert.Equal("Col: 3", Status.Panels[1].Text);
            Box.SelectionStart = 0;
            Assert.Equal("Line: 1", Status.Panels[0].Text);
            Assert.Equal("Col: 1", Status.Panels[1].Text);
        }

        [Fact]
        public void FormatTogglesWordWrapAndSetsTheFont()
        {
            Click("WordWrap");
            Assert.False(Box.WordWrap);
            Click("WordWrap");
            Assert.True(Box.WordWrap);
            Answer(() => Click("Font..."), "20|OK");
            Assert.Equal(20, Box.Font.Size);
        }

        [Fact]
        public void AboutNamesTheSystems()
        {
            Assert.Contains("Neural-Symbolic Systems", Answer(() => Click("About"), "OK").Single());
        }
    }
}

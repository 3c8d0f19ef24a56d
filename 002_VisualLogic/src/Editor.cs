/*
 * A Windows Forms text editor that can also turn the logic program in it into network weights and
 * answer its goals. Menu items reach Menu_Click by caption and toolbar buttons reach
 * MenuToolBarEventHandler by position. File commands keep the current path in the form title and
 * track unsaved edits in a static flag that WarnSave checks before text is discarded. Translate
 * and AdvancedTranslate parse the Domains, Predicates, Goals and Clauses sections into two weight
 * matrices. The deduction methods load these into a network, run it, and pass its output to
 * showResults or AdvancedshowResults, which rebuild the same literal layout to read the answers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
namespace VisualLogic
{
    /// <summary>
    /// The editor's only window. Its controls, menus and dialogs are built in code. The
    /// modification flag and the search state are static fields, so every Editor instance in the
    /// process shares them.
    /// </summary>
    public class Editor : Form
    {
        #region "Intialization"
        /// <summary>
        /// Toolbar whose buttons are told apart by their position, not their caption.
        /// MenuToolBarEventHandler switches on that position, so button order and handler cases
        /// must change together.
        /// </summary>
        private ToolBar tbEditor;
        /// <summary>
        /// Status bar with four panels in a fixed order: line, column, a wide spacer, then the
        /// clock. ShowInform writes panels 0 and 1, Timer_Tick writes the last panel, and Go To
        /// reads panel 0. Reordering the panels breaks all three.
        /// </summary>
        private StatusBar sbEditor;
        /// <summary>
        /// Holds the toolbar bitmaps. Each non-separator button stores the index of the image it
        /// added here.
        /// </summary>
        private ImageList imlEditor;
        /// <summary>
        /// The document itself. The file, edit, search and translation code all read or write its
        /// Text, and the translators read its Lines.
        /// </summary>
        private RichTextBox txtEditor;
        /// <summary>
        /// Windows Forms timer that refreshes the clock panel once per second on the UI thread.
        /// </summary>
        private Timer tmrEditor;
        private MainMenu mnuMain;
        /// <summary>
        /// Top-level menus. LoadMainMenu must create them before the other Load*Menu methods,
        /// because those methods add items to these objects.
        /// </summary>
        private MenuItem mnuFile, mnuEdit, mnuFormat, mnuDeduction, mnuNetworks, mnuHelp;
        /// <summary>
        /// Set by every TextChanged event and cleared only by a successful DoSave. WarnSave and
        /// DoNew prompt only while it is true.
        /// </summary>
        private static bool IsContentModified = false;
        /// <summary>
        /// Search direction shared by the Find and Replace dialogs and by Find_Click. True searches
        /// forward from the selection, false searches backward.
        /// </summary>
        private static bool IsDirectionDownward = true;
        /// <summary>
        /// Last search and replacement strings, updated on every keystroke in the dialogs. They
        /// outlive the dialogs. A newly opened Find or Replace window starts with the previous
        /// text, and FindNext still works after the dialog is closed.
        /// </summary>
        private static string TextToFind = "", TextToReplace = "";
        /// <summary>
        /// Designer component container. Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the window in a fixed order. The image list is attached before the toolbar
        /// buttons add images to it, the text box exists before LoadFormatMenu sets its WordWrap,
        /// and LoadMainMenu runs before the submenu loaders. The text box geometry is computed from
        /// the form size at this moment, before maximizing. The four-sided anchor then keeps the
        /// box filling the window.
        /// </summary>
        public Editor()
        {
            InitializeComponent();
            //Construct Tools
            tbEditor = new ToolBar(); tbEditor.ButtonClick += new ToolBarButtonClickEventHandler(ToolBarButton_Click);
            sbEditor = new StatusBar(); sbEditor.ShowPanels = true;
            // The image list is attached first, so the indices LoadToolBarButton stores in each
            // button resolve against this list.
            imlEditor = new ImageList(); tbEditor.ImageList = imlEditor;
            LoadToolBarButton(); LoadStatusBarPanel();

            txtEditor = new RichTextBox();
            // Sits two pixels below the toolbar. The size subtracts the toolbar and status bar
            // heights plus a fixed 30 pixels from the form height, and 10 pixels from its width.
            txtEditor.Location = new Point(0, tbEditor.Top + tbEditor.Height + 2);
            txtEditor.Size = new Size(this.Width - 10, this.Height - tbEditor.Height - sbEditor.Height - 30);
            txtEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Keeps the default font family and style but uses 12 points. The Font... command can
            // later replace the whole font.
            txtEditor.Font = new Font(txtEditor.Font.FontFamily, 12, txtEditor.Font.Style);
            txtEditor.Multiline = true;
            txtEditor.AcceptsTab = true;
            // Keeps the selection highlighted while focus is in the Find or Replace window, so a
            // found match stays visible.
            txtEditor.HideSelection = false;
            txtEditor.ScrollBars = RichTextBoxScrollBars.Both;
            // TextChanged marks the document as modified. SelectionChanged refreshes the line and
            // column panels on every caret move.
            txtEditor.TextChanged += new EventHandler(TextBox_Change);
            txtEditor.SelectionChanged += new EventHandler(TextBox_SelectionChanged);
            txtEditor.WordWrap = true;
            txtEditor.AutoSize = false;
            mnuMain = new MainMenu(); LoadMainMenu();
            LoadFileMenu(); LoadEditMenu(); LoadFormatMenu(); LoadDeductionMenu(); LoadNetworkMenu(); LoadHelpMenu();
            this.Controls.Add(tbEditor);
            this.Controls.Add(sbEditor);
            this.Controls.Add(txtEditor);
            // "Untitled" is the value DoSave tests to choose between the Save As dialog and a
            // direct write to the path held in the title.
            this.Text = "Untitled";
            this.Menu = mnuMain;
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(Form_Load);
            // Closing is cancelled whenever WarnSave returns false, that is, when the user cancels
            // or the requested save does not happen.
            this.Closing += new System.ComponentModel.CancelEventHandler(Form_Closing);
        }

        private void Form_Load(object sender, EventArgs eArgs)
        {
            // Moves keyboard focus to the text box once the form is shown, so typing can start at
            // once.
            txtEditor.Focus();
        }

        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs cArgs)
        {
            // WarnSave may show a prompt and then a Save As dialog before it returns.
            if (!WarnSave())
                cArgs.Cancel = true;
        }

        /// <summary>
        /// Any change to the text box contents sets the shared modified flag.
        /// </summary>
        private void TextBox_Change(object sender, EventArgs eArgs)
        {
            IsContentModified = true;
        }

        /// <summary>
        /// Keeps the line and column panels in step with the caret.
        /// </summary>
        private void TextBox_SelectionChanged(object sender, EventArgs eArgs)
        {
            ShowInform();
        }
        //Main Menu
        private void LoadMainMenu()
        {
            // The ampersand in each caption marks its Alt-key mnemonic. Items are added to the
            // menu bar in the order listed below.
            this.mnuFile = new MenuItem(); this.mnuFile.Text = "&File";
            this.mnuEdit = new MenuItem(); this.mnuEdit.Text = "&Edit";
            this.mnuFormat = new MenuItem(); this.mnuFormat.Text = "F&ormat";
            this.mnuHelp = new MenuItem(); this.mnuHelp.Text = "&Help";
            this.mnuDeduction = new MenuItem(); this.mnuDeduction.Text = "&Deduction";
            this.mnuNetworks = new MenuItem(); this.mnuNetworks.Text = "&Neural Network";
            this.mnuMain.MenuItems.Add(mnuFile);
            this.mnuMain.MenuItems.Add(mnuEdit);
            this.mnuMain.MenuItems.Add(mnuFormat);
            this.mnuMain.MenuItems.Add(mnuDeduction);
            this.mnuMain.MenuItems.Add(mnuNetworks);
            this.mnuMain.MenuItems.Add(mnuHelp);
        }

        //Load File Menu
        private void LoadFileMenu()
        {
            // These captions are also the keys Menu_Click dispatches on, ampersands and dots
            // included, so renaming an item here needs the same change there. The "-" entry
            // becomes a separator line.
            string[] File = { "&New", "&Open...", "&Save", "Save &As...", "-", "E&xit" };
            foreach (string fl in File)
            {
                MenuItem mt = new MenuItem();
                mt.Text = fl;
                // Every item, the separator included, is wired to the one shared click handler.
                mt.Click += new EventHandler(Menu_Click);
                // Only captions named in this switch get a shortcut; the others keep the default
                // of none.
                switch (fl)
                {
                    case "&New":
                        mt.Shortcut = Shortcut.CtrlN;
                        break;
                    case "&Open...":
                        mt.Shortcut = Shortcut.CtrlO;
                        break;
                    case "&Save":
                        mt.Shortcut = Shortcut.CtrlS;
                        break;
                    case "&Print":
                        mt.Shortcut = Shortcut.CtrlP;
                        break;
                }
                this.mnuFile.MenuItems.Add(mt);
            }
        }

        //Load Edit Menu
        private void LoadEditMenu()
        {
            // The two arrays are parallel: sh[i] is the shortcut of Edit[i], with Shortcut.None on
            // the separators. Both must keep the same length and order.
            string[] Edit = { "Undo", "-", "Cut", "Copy", "Paste", "Delete", "-", "Find...", "FindNext", "Replace...", "Go To...", "-", "Select All", "Time/Date" };
            Shortcut[] sh = { Shortcut.CtrlZ, Shortcut.None, Shortcut.CtrlX, Shortcut.CtrlC, Shortcut.CtrlV, Shortcut.Del, Shortcut.None, Shortcut.CtrlF, Shortcut.F3, Shortcut.CtrlH, Shortcut.CtrlG, Shortcut.None, Shortcut.CtrlA, Shortcut.F5 };
            for (int i = 0; i < Edit.Length; i++)
            {
                MenuItem mt = new MenuItem();
                mt.Text = Edit[i];
                mt.Click += new EventHandler(Menu_Click);
                mt.Shortcut = sh[i];
                this.mnuEdit.MenuItems.Add(mt);
            }
        }

        //Load Format Menu
        private void LoadFormatMenu()
        {
            // WordWrap starts checked to match the text box. After that, Menu_Click flips the
            // check mark and the text box setting together.
            string[] Format = { "WordWrap", "Font..." };
            for (int i = 0; i < Format.Length; i++)
            {
                MenuItem mt = new MenuItem();
                mt.Text = Format[i];
                if (i == 0)
                {
                    mt.Checked = true;
                    txtEditor.WordWrap = true;
                }
                mt.Click += new EventHandler(Menu_Click);
                this.mnuFormat.MenuItems.Add(mt);
            }
        }

        private void LoadDeductionMenu()
        {
            // Menu_Click maps these captions to TpNNDeduction, CILPNNDeduction and
            // AdvancedTPNNDeduction.
            string[] Deductions = { "TpNN", "CILPNN", "TPNNWithNegation" };
            foreach (string D in Deductions)
            {
                MenuItem mt = new MenuItem();
                mt.Text = D;
                mt.Click += new EventHandler(Menu_Click);
                this.mnuDeduction.MenuItems.Add(mt);
            }
        }

        private void LoadNetworkMenu()
        {
            // Menu_Click maps these captions to GenerateTP, GenerateCILP and GenerateNewTP. Those
            // methods build a network and list its parameters without running it.
            string[] NeuralN = { "Generate Tp", "Generate CILP", "Generate TP with Negation" };
            foreach (string N in NeuralN)
            {
                MenuItem mt = new MenuItem();
                mt.Text = N;
                mt.Click += new EventHandler(Menu_Click);
                this.mnuNetworks.MenuItems.Add(mt);
            }
        }
        //Lead Help Menu
        private void LoadHelpMenu()
        {
            // The help menu holds a single item that shows a message box.
            string[] Help = { "About" };
            foreach (string hp in Help)
            {
                MenuItem mt = new MenuItem();
                mt.Text = hp;
                mt.Click += new EventHandler(Menu_Click);
                this.mnuHelp.MenuItems.Add(mt);
            }
        }
        //Load Tool Bar
        private void LoadToolBarButton()
        {
            // Button order defines the indices MenuToolBarEventHandler switches on: 0 New, 1 Open,
            // 2 Save, 4 Cut, 5 Copy, 6 Paste, 8 Undo, 9 Redo. Empty strings become separators at
            // positions 3 and 7 and load no image.
            string[] ToolBar = { "New", "Open", "Save", "", "Cut", "Copy", "Paste", "", "Undo", "Redo" };
            ToolBarButton[] Buttons = new ToolBarButton[ToolBar.Length];
            for (int i = 0; i < ToolBar.Length; i++)
            {
                Buttons[i] = new ToolBarButton();
                if (ToolBar[i].Length > 0)
                {
                    // Loads images/<name>.bmp relative to the process's current directory.
                    // Image.FromFile throws when the file is absent, which aborts the constructor.
                    Image img = Bitmap.FromFile("images/" + ToolBar[i] + ".bmp");
                    imlEditor.Images.Add(img);
                    // Images are appended in button order, skipping separators, so the newest
                    // image has index Count - 1. For example, Cut is the fifth button but only the
                    // fourth image, so it gets index 3.
                    Buttons[i].ImageIndex = imlEditor.Images.Count - 1;
                    Buttons[i].ToolTipText = ToolBar[i];
                }
                else
                    Buttons[i].Style = ToolBarButtonStyle.Separator;
                tbEditor.Buttons.Add(Buttons[i]);
            }
        }

        //Load Status Bar
        private void LoadStatusBarPanel()
        {
            // The panel texts set both the initial display and the layout. An empty entry becomes
            // a 500-pixel spacer. The "Time" entry is overwritten at once by a direct Timer_Tick
            // call, so the clock never reads "Time" for its first second.
            string[] StatusBar = { "Line:1", "Col:1", "", "Time" };
            for (int j = 0; j < StatusBar.Length; j++)
            {
                StatusBarPanel panel = new StatusBarPanel();
                panel.Text = StatusBar[j];
                panel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
                if (StatusBar[j].Length == 0)
                    panel.Width = 500;
                sbEditor.Panels.Add(panel);
                if (StatusBar[j] == "Time")
                    this.Timer_Tick(null, null);
            }
            //TImer
            tmrEditor = new Timer();
            // Ticks every 1000 ms. Each tick redraws the whole time string.
            tmrEditor.Interval = 1000;
            tmrEditor.Tick += new EventHandler(Timer_Tick);
            tmrEditor.Start();
        }

        //Display Time
        private void Timer_Tick(object sender, EventArgs eArgs)
        {
            // Builds an HH:MM:SS string on the 24-hour clock, padding any field below 10 with a
            // leading zero. For example, 9 h 5 min 7 s gives "09:05:07". The text goes to the last
            // panel, so the clock must remain the final panel.
            DateTime DT = System.DateTime.Now;
            int Hours = DT.Hour, Minutes = DT.Minute, Seconds = DT.Second;
            string Time;
            Time = (Hours > 9 ? Hours.ToString() : "0" + Hours.ToString()) + ":";
            Time += (Minutes > 9 ? Minutes.ToString() : "0" + Minutes.ToString()) + ":";
            Time += Seconds > 9 ? Seconds.ToString() : "0" + Seconds.ToString();
            sbEditor.Panels[sbEditor.Panels.Count - 1].Text = Time;
        }

        /// <summary>
        /// Turns the clicked button into its position among all toolbar buttons, separators
        /// counted, and passes that number on. Reordering the buttons changes which command each
        /// one runs.
        /// </summary>
        private void ToolBarButton_Click(object sender, ToolBarButtonClickEventArgs tbArgs)
        {
            MenuToolBarEventHandler(((ToolBar)sender).Buttons.IndexOf(tbArgs.Button));
        }

        //Event Handlers for Mnue and ToolBar
        public void Menu_Click(object sender, EventArgs eArgs)
        {
            // Dispatches on the clicked item's caption. Each case label must equal the caption
            // string from the Load*Menu methods exactly, ampersands and dots included.
            switch (((MenuItem)sender).Text)
            {
                case "&New": DoNew(); break; case "&Open...": DoOpen(); break;
                case "&Save": DoSave(); break;
                case "Save &As...": DoSaveAs(true); break;
                case "Print": break; case "PageSetup": break;
                // Exit stops only when WarnSave allows it. Otherwise the break leaves the editor
                // open with its text unchanged.
                case "E&xit":
                    if (!this.WarnSave())
                        break;
                    this.Dispose();
                    Application.Exit();
                    break;
                case "Undo": DoUndo(); break;
                case "Cut": DoCut(); break; case "Copy": DoCopy(); break;
                case "Paste": DoPaste(); break;
                // With nothing selected, Delete widens the selection to the one character after
                // the caret, so clearing SelectedText removes that character.
                case "Delete":
                    if (txtEditor.SelectionLength == 0)
                        txtEditor.SelectionLength = 1;
                    txtEditor.SelectedText = "";
                    break;
                case "Find...": ShowFind(); break;
                // FindNext reuses the remembered search text and direction. The null sender tells
                // Find_Click not to move focus.
                case "FindNext": this.Find_Click(null, null); break;
                case "Replace...": ShowReplace(); break;
                // Prefills the prompt with whatever follows the first six characters of panel 0.
                // "Line: 12" gives "12". The initial text "Line:1" is exactly six characters long,
                // so it gives an empty string, which GoTo turns into 0.
                case "Go To...":
                    int iLineNumber = GoTo(sbEditor.Panels[0].Text.Substring(6).Trim());
                    // GoTo returns 0 after Cancel, so nothing moves. A negative value comes from
                    // text that doesn't parse or from a typed negative number, and produces the
                    // message below.
                    if (iLineNumber > 0)
                        this.MoveToLine(iLineNumber);
                    else if (iLineNumber < 0)
                        MessageBox.Show("Invalid Line Number.");
                    break;
                case "Select All":
                    // Select All spans the text from index 0 to its full length.
                    txtEditor.SelectionStart = 0; txtEditor.SelectionLength = txtEditor.Text.Length;
                    break;
                // Inserts the current date and time in the default format, replacing any
                // selection.
                case "Time/Date": txtEditor.SelectedText = DateTime.Now.ToString(); break;
                // Flips the item's check mark and copies the new state into the text box, so the
                // two stay in agreement.
                case "WordWrap":
                    ((MenuItem)sender).Checked = !((MenuItem)sender).Checked;
                    txtEditor.WordWrap = ((MenuItem)sender).Checked;
                    break;
                case "Font...": SetFont(); break;
                case "About": MessageBox.Show("C# Editor By J.Doe\nMany Thanks to his open code\nNeural-Symbolic Systems by Sam"); break;
                // The deduction and network items translate the current text. Each one saves
                // first, through the DoSave call at the start of the translator it uses.
                case "TpNN": TpNNDeduction(); break;
                case "CILPNN": CILPNNDeduction(); break;
                case "TPNNWithNegation": AdvancedTPNNDeduction(); break;
                case "Generate Tp":GenerateTP(); break;
                case "Generate CILP": GenerateCILP();break;
                case "Generate TP with Negation": GenerateNewTP();break;
            }
        }

        /// <summary>
        /// Maps toolbar positions to commands; separator positions do nothing. The Save button
        /// calls DoSaveAs(true), so it always shows the Save As dialog. The Save menu item instead
        /// writes straight to a document that already has a path.
        /// </summary>
        public void MenuToolBarEventHandler(int OperationIndex)
        {
            switch (OperationIndex)
            {
                case 0:
                    DoNew(); break;
                case 1:
                    DoOpen(); break;
                case 2:
                    DoSaveAs(true); break;
                case 3: break;
                case 4:
                    DoCut(); break;
                case 5:
                    DoCopy(); break;
                case 6:
                    DoPaste(); break;
                case 7: break;
                case 8:
                    DoUndo(); break;
                case 9:
                    DoRedo(); break;
                case 10: break;
                case 11: break;
                case 13: break;
            }
        }

        //Codes for Edit menu
        public void MoveToLine(int LineNumber)
        {
            // Line numbers are 1-based and lines are counted by '\n'. For a line N that ends in a
            // newline, the caret goes just before that newline. The line after the last
            // newline sends the caret to the end of the text. Any higher number shows an
            // out-of-range message.
            int iIndex = txtEditor.Text.IndexOf("\n");
            int shCounter = 0;
            bool isFound = false;
            while (iIndex > -1 && !isFound)
            {
                shCounter++;
                if (LineNumber == shCounter)
                {
                    txtEditor.SelectionStart = iIndex;
                    isFound = true;
                }
                // Searching again from iIndex + 1 steps past the newline just found, so each
                // newline is counted once.
                iIndex = txtEditor.Text.IndexOf("\n", iIndex + 1);
            }
            if (!isFound)
            {
                if (LineNumber == shCounter + 1)
                    txtEditor.SelectionStart = txtEditor.Text.Length;
                else
                    MessageBox.Show("Line Number Out of Range");
            }
        }

        //Codes For Edit menu
        private void DoCut()
        {
            // Cut and Copy act only on a non-empty selection, leaving the clipboard alone
            // otherwise, and then refresh the caret panels.
            if (txtEditor.SelectedText != "")
            {
                txtEditor.Cut();
                ShowInform();
            }
        }

        private void DoCopy()
        {
            if (txtEditor.SelectedText != "")
            {
                txtEditor.Copy();
                ShowInform();
            }
        }

        private void DoPaste()
        {
            // Pastes only when the clipboard offers data in the "System.String" format, so images
            // and other non-text formats are ignored.
            if (Clipboard.GetDataObject().GetDataPresent("System.String"))
            {
                txtEditor.Paste();
                ShowInform();
            }
        }

        private void DoUndo()
        {
            // Undo and Redo run only when the text box reports something to undo or redo.
            if (txtEditor.CanUndo)
            {
                txtEditor.Undo();
                ShowInform();
            }
        }

        private void DoRedo()
        {
            if (txtEditor.CanRedo)
            {
                txtEditor.Redo();
                ShowInform();
            }
        }
        //Codes for File menu
        public bool DoSaveAs(bool ShowDialog)
        {
            // With ShowDialog false the form title is used as the path. The title is therefore the
            // only record of the current file and holds a full path whenever it isn't "Untitled".
            // The title is updated only after a successful write; on failure the exception text is
            // shown and the old title remains. Returns whether the text was written.
            bool HasSaved = false;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The filter has three entries. FilterIndex counts from 1, so 1 preselects Text Files.
            saveFileDialog1.Filter = "Text Files (*.txt)|*.txt|C# Files(*.cs)|*.cs|All Files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            // RestoreDirectory resets the process's current directory after the dialog closes, so
            // relative paths such as images/ keep resolving as before.
            saveFileDialog1.RestoreDirectory = true;
            string txtFileName = "";
            if (ShowDialog)
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtFileName = saveFileDialog1.FileName;
                    HasSaved = true;
                }
            }
            else
            {
                txtFileName = this.Text;
                HasSaved = true;
            }
            if (HasSaved)
            {
                // Any failure here, such as an invalid path or denied access, is shown with its
                // full exception text and falls through to return false.
                try
                {
                    // File.CreateText creates or truncates the file and writes UTF-8 text. The
                    // title takes the new path only after the write and Close have succeeded.
                    StreamWriter textWriter = File.CreateText(txtFileName);
                    textWriter.Write(txtEditor.Text);
                    textWriter.Flush();
                    textWriter.Close();
                    this.Text = txtFileName;
                    return true;
                }
                catch (Exception e) { MessageBox.Show(e.ToString()); }
            }
            return false;
        }

        public bool DoSave()
        {
            // "Untitled" marks a document that has never been saved; the constructor and DoNew set
            // it. The text counts as unchanged only when it was written.
            bool HasSaved;
            if (this.Text == "Untitled")
            {
                HasSaved = DoSaveAs(true); //Show Save As Dialog
            }
            else
                HasSaved = DoSaveAs(false); //Do Direct Save
            if (HasSaved)
                IsContentModified = false;
            return HasSaved;
        }

        private void DoNew()
        {
            // Asks before discarding only when the text changed since the last save. Cancel, or Yes
            // without a save, leaves both text and title untouched.
            if (IsContentModified)
            {
                string Query = "The text in the " + this.Text + " has been changed.\n Do you want to Save Changes?";
                switch (MessageBox.Show(Query, "SuperPad", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        if (DoSave()) { txtEditor.Text = ""; this.Text = "Untitled"; }
                        break;
                    case DialogResult.No:
                        txtEditor.Text = ""; this.Text = "Untitled";
                        break;
                    case DialogResult.Cancel: break;
                }
            }
            else
            {
                txtEditor.Text = ""; this.Text = "Untitled";
            }
        }

        private void DoOpen()
        {
            // Reads the chosen file line by line and rebuilds the text with "\n" after every line.
            // CRLF or CR endings therefore come back as "\n", and a non-empty file always ends
            // with one newline. The caret returns to the start, and the title becomes the path
            // that later direct saves write to.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt|C# Files|*.cs|All Files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            string txtFileName = "";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The wait cursor is shown while reading and reset to the default once the
                    // reader is closed.
                    Cursor.Current = Cursors.WaitCursor;
                    txtFileName = openFileDialog1.FileName;
                    // File.OpenText decodes the file as UTF-8.
                    StreamReader textReader = File.OpenText(txtFileName);
                    // The box is emptied first so the lines read below are appended to an empty
                    // text.
                    txtEditor.Text = "";
                    String content;
                    while ((content = textReader.ReadLine()) != null)
                        txtEditor.Text += content + "\n";
                    txtEditor.SelectionStart = 0; txtEditor.SelectionLength = 0;
                    this.Text = txtFileName;
                    textReader.Close();
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Error Occurred:\n" + e.ToString());
                }
            }
        }
        //Codes for Format Menu
        public void SetFont()
        {
            // Prefills the dialog with the current font and text color, and applies both only when
            // the user confirms with OK.
            FontDialog fontDialog1 = new FontDialog();
            fontDialog1.Font = txtEditor.Font;
            fontDialog1.ShowColor = true;
            fontDialog1.Color = txtEditor.ForeColor;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                txtEditor.Font = fontDialog1.Font;
                txtEditor.ForeColor = fontDialog1.Color;
            }
        }
        //Go to Line no
        public int GoTo(string LineNumber)
        {
            // Shows a modal prompt for a line number. It returns the parsed number after OK, -1
            // when the entry isn't an integer, and 0 after Cancel. Menu_Click moves the caret only
            // for positive results, so entering 0 behaves like Cancel.
            Form frmGoTo = new Form();
            TextBox txtGoTo = new TextBox();
            Button cmdOK = new Button();
            Button cmdCancel = new Button();
            // Giving each button a DialogResult lets it close the modal prompt and set the form's
            // result, without any click handler.
            cmdOK.Text = "OK"; cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Click -= new EventHandler(this.Find_Click);
            cmdCancel.Text = "Cancel"; cmdCancel.DialogResult = DialogResult.Cancel;
            txtGoTo.Text = LineNumber;
            // An empty prefill is shown as 0 rather than a blank box.
            if (txtGoTo.Text.Length == 0)
                txtGoTo.Text = "0";
            frmGoTo.Size = new Size(230, 100);
            frmGoTo.Text = "Go to Line";
            // AcceptButton and CancelButton make Enter press OK and Escape press Cancel.
            frmGoTo.AcceptButton = cmdOK;
            frmGoTo.CancelButton = cmdCancel;
            frmGoTo.MaximizeBox = false;
            frmGoTo.MinimizeBox = false;
            frmGoTo.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Centers the prompt horizontally over the editor, 100 pixels below the editor's top
            // edge. Math.Abs keeps the horizontal offset non-negative when the prompt is the wider
            // of the two.
            frmGoTo.Location = new Point(this.Left + Math.Abs(this.Width - frmGoTo.Width) / 2, this.Top + 100);
            txtGoTo.Location = new Point(10, 10);
            cmdOK.Location = new Point(txtGoTo.Left + txtGoTo.Width + 20, 10);
            cmdCancel.Location = new Point(cmdOK.Left, cmdOK.Top + cmdOK.Height + 10);
            frmGoTo.Controls.Add(txtGoTo);
            frmGoTo.Controls.Add(cmdOK);
            frmGoTo.Controls.Add(cmdCancel);
            // Blocks until OK or Cancel closes the prompt, with this editor as its owner.
            frmGoTo.ShowDialog(this);
            if (frmGoTo.DialogResult == DialogResult.OK)
            {
                try
                {
                    frmGoTo.Dispose();
                    // The prompt is disposed before parsing. int.Parse throws on text that isn't a
                    // whole number in range, and the catch turns that into -1.
                    return int.Parse(txtGoTo.Text);
                }
                catch (Exception) { return -1; }
            }
            else return 0;
        }
        //Find Text
        private void ShowFind()
        {
            // Builds a new modeless Find window on each call. The window stays on top, has no
            // taskbar entry, and starts from the shared search text and direction. Its buttons act
            // on txtEditor directly, so the document stays editable while the window is open.
            TextBox txtFind = new TextBox();
            Label lblFind = new Label();
            CheckBox chkMatchCase = new CheckBox();
            GroupBox grpDirection = new GroupBox();
            RadioButton optUp = new RadioButton();
            RadioButton optDown = new RadioButton();
            Button cmdFindNext = new Button();
            Button cmdCancel = new Button();
            cmdFindNext.Text = "Find Next";
            cmdFindNext.DialogResult = DialogResult.OK;
            // Find Next searches from the current selection. Find_Click receives this button as
            // its sender and gives focus back to it after a match.
            cmdFindNext.Click += new EventHandler(this.Find_Click);
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            // Cancel closes the dialog through the button's parent form.
            cmdCancel.Click += new EventHandler(this.Cancel_Click);
            Form frmFind = new Form();
            frmFind.Size = new Size(380, 150);
            frmFind.Text = "Find";
            frmFind.MaximizeBox = false;
            frmFind.MinimizeBox = false;
            frmFind.FormBorderStyle = FormBorderStyle.FixedDialog;
            lblFind.Location = new Point(5, 15);
            lblFind.Text = "Fi&nd what:";
            lblFind.AutoSize = true;
            // Each control is positioned from the one before it: the text box from the label's
            // width, then the buttons from the text box. Changing an earlier Location shifts
            // everything after it.
            txtFind.Location = new Point(lblFind.Left + lblFind.Width + 5, lblFind.Top);
            txtFind.Size = new Size(200, txtFind.Height);
            txtFind.Text = TextToFind;
            // Each edit updates the shared search text and the enabled state of Find Next.
            txtFind.TextChanged += new EventHandler(txtFind_Change);
            cmdFindNext.Location = new Point(txtFind.Left + txtFind.Width + 5, lblFind.Top - 2);
            cmdCancel.Location = new Point(cmdFindNext.Left, cmdFindNext.Top + cmdFindNext.Height + 5);
            grpDirection.Location = new Point(lblFind.Left, cmdCancel.Top + cmdCancel.Height);
            grpDirection.Size = new Size(120, 45);
            grpDirection.Text = "Match Direction";
            optUp.Location = new Point(10, 15);
            optUp.Click += new EventHandler(Direction_Click);
            optUp.Text = "&Up";
            optUp.Width = 45;
            optDown.Text = "&Down";
            optDown.Width = 55;
            optDown.Click += new EventHandler(Direction_Click);
            // The radio buttons mirror the shared direction, so a reopened dialog shows the last
            // choice.
            optDown.Checked = IsDirectionDownward;
            optUp.Checked = !IsDirectionDownward;
            optDown.Location = new Point(optUp.Left + optUp.Width, optUp.Top);
            grpDirection.Controls.Add(optUp);
            grpDirection.Controls.Add(optDown);
            chkMatchCase.Location = new Point(grpDirection.Left + grpDirection.Width + 5, grpDirection.Top + (grpDirection.Height - chkMatchCase.Height) / 2);
            chkMatchCase.Text = "Match Case";
            // Find Next starts disabled when the remembered search text is empty or only
            // whitespace.
            if (txtFind.Text.Trim().Length == 0)
                cmdFindNext.Enabled = false;
            frmFind.Controls.Add(txtFind);
            frmFind.Controls.Add(lblFind);
            frmFind.Controls.Add(grpDirection);
            frmFind.Controls.Add(cmdFindNext);
            frmFind.Controls.Add(cmdCancel);
            frmFind.ShowInTaskbar = false;
            frmFind.TopMost = true;
            frmFind.Show();
        }
        //FIND AND REPLACE
        private void ShowReplace()
        {
            // Builds a new modeless Replace window with the same layout rules as ShowFind plus a
            // replacement field. Replace and Replace All use the shared TextToFind and
            // TextToReplace, which the two text boxes keep current on every keystroke.
            TextBox txtFind = new TextBox();
            TextBox txtReplace = new TextBox();
            Label lblFind = new Label();
            Label lblReplace = new Label();
            CheckBox chkMatchCase = new CheckBox();
            GroupBox grpDirection = new GroupBox();
            RadioButton optUp = new RadioButton();
            RadioButton optDown = new RadioButton();
            Button cmdReplace = new Button();
            Button cmdReplaceAll = new Button();
            Button cmdCancel = new Button();
            cmdReplace.Text = "Replace"; cmdReplace.DialogResult = DialogResult.OK;
            cmdReplace.Click += new EventHandler(this.Replace_Click);
            cmdReplaceAll.Text = "Replace All"; cmdReplaceAll.DialogResult = DialogResult.OK;
            cmdReplaceAll.Click += new EventHandler(this.ReplaceALL_Click);
            cmdCancel.Text = "Cancel"; cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Click += new EventHandler(this.Cancel_Click);
            Form frmReplace = new Form();
            frmReplace.Size = new Size(380, 200); frmReplace.Text = "Replace";
            frmReplace.MaximizeBox = false; frmReplace.MinimizeBox = false;
            frmReplace.FormBorderStyle = FormBorderStyle.FixedDialog;
            lblFind.Location = new Point(5, 15); lblFind.Text = "Find:"; lblFind.AutoSize = true;
            txtFind.Location = new Point(lblFind.Left + lblFind.Width + 5, lblFind.Top);
            txtFind.Size = new Size(200, txtFind.Height); txtFind.Text = TextToFind;
            txtFind.TextChanged += new EventHandler(txtFind_Change);
            lblReplace.Location = new Point(lblFind.Left, lblFind.Top + lblFind.Height + 15);
            lblReplace.Text = "Replace:"; lblReplace.AutoSize = true;
            txtReplace.Location = new Point(lblReplace.Left + lblReplace.Width + 5, lblReplace.Top);
            // The "Replace:" label is wider than "Find:", so the find box is moved to the replace
            // box's left edge to line up the two fields. The buttons below are positioned from
            // this adjusted edge.
            txtReplace.Size = new Size(200, txtFind.Height); txtFind.Left = txtReplace.Left;
            txtReplace.Text = TextToReplace;
            txtReplace.TextChanged += new EventHandler(txtReplace_Change);

            cmdReplace.Location = new Point(txtFind.Left + txtFind.Width + 5, lblFind.Top - 2);
            cmdReplaceAll.Location = new Point(cmdReplace.Left, cmdReplace.Top + cmdReplace.Height + 5);
            cmdCancel.Location = new Point(cmdReplaceAll.Left, cmdReplaceAll.Top + cmdReplaceAll.Height + 5);
            grpDirection.Location = new Point(lblFind.Left, cmdCancel.Top + cmdCancel.Height);
            grpDirection.Size = new Size(120, 45);
            grpDirection.Text = "Match Direction";
            optUp.Location = new Point(10, 15);
            optUp.Click += new EventHandler(Direction_Click);
            optUp.Text = "&Up";
            optUp.Width = 45;
            optDown.Text = "&Down";
            optDown.Width = 55;
            optDown.Click += new EventHandler(Direction_Click);
            optDown.Checked = IsDirectionDownward;
            optUp.Checked = !IsDirectionDownward;
            optDown.Location = new Point(optUp.Left + optUp.Width, optUp.Top);
            grpDirection.Controls.Add(optUp);
            grpDirection.Controls.Add(optDown);
            chkMatchCase.Location = new Point(grpDirection.Left + grpDirection.Width + 5, grpDirection.Top + (grpDirection.Height - chkMatchCase.Height) / 2);
            chkMatchCase.Text = "Match Case";
            // Both action buttons start disabled when the remembered search text is empty or only
            // whitespace.
            if (txtFind.Text.Trim().Length == 0)
            {
                cmdReplace.Enabled = false; cmdReplaceAll.Enabled = false;
            }
            frmReplace.Controls.Add(txtFind);
            frmReplace.Controls.Add(lblFind);
            frmReplace.Controls.Add(txtReplace);
            frmReplace.Controls.Add(lblReplace);
            frmReplace.Controls.Add(grpDirection);
            frmReplace.Controls.Add(cmdReplace);
            frmReplace.Controls.Add(cmdReplaceAll);
            frmReplace.Controls.Add(cmdCancel);
            frmReplace.ShowInTaskbar = false;
            frmReplace.TopMost = true;
            frmReplace.Show();
        }
        //Replace Code
        private void txtFind_Change(object sender, EventArgs eArgs)
        {
            // Stores the new search text, then enables every Button on the dialog except the one
            // captioned Cancel whenever the text is non-empty. This relies on the text box sitting
            // directly on the dialog form, which both ShowFind and ShowReplace arrange. Here any
            // character, a space included, enables the buttons.
            TextToFind = ((TextBox)sender).Text;
            Form me = (Form)((Control)sender).Parent;
            for (int i = 0; i < me.Controls.Count; i++)
            {
                if (me.Controls[i].GetType() == typeof(Button) && me.Controls[i].Text != "Cancel")
                {
                    me.Controls[i].Enabled = ((TextBox)sender).Text.Length > 0;
                }
            }
        }

        private void txtReplace_Change(object sender, EventArgs eArgs)
        {
            // Keeps TextToReplace in step with the Replace field. An empty replacement is accepted
            // and removes the matches.
            TextToReplace = ((TextBox)sender).Text;
        }

        private void Direction_Click(object sender, EventArgs eArgs)
        {
            // The direction is taken from the radio caption. Only the exact text "&Up" selects
            // upward search; anything else selects downward.
            string DirectionText = ((RadioButton)sender).Text;
            if (DirectionText == "&Up")
                IsDirectionDownward = false;
            else
                IsDirectionDownward = true;
        }

        private void Find_Click(object sender, EventArgs eArgs)
        {
            // Searches txtEditor for TextToFind in the shared direction and selects the match,
            // using a case-sensitive comparison. Searching down past a selection makes repeated
            // clicks advance: in "ab ab" with the first "ab" selected, the search starts at index
            // 2 and finds index 3. Searching up starts one character before the selection start,
            // so the current match isn't found again. With the caret at 0, no upward search is
            // made.
            int findPosition = -1;
            if (IsDirectionDownward)
            {
                if (txtEditor.SelectionLength == 0)
                    findPosition = txtEditor.Text.IndexOf(TextToFind, txtEditor.SelectionStart);
                else
                    findPosition = txtEditor.Text.IndexOf(TextToFind, txtEditor.SelectionStart + txtEditor.SelectionLength);
            }
            else//UP
            {
                if (txtEditor.SelectionStart > 0)
                    findPosition = txtEditor.Text.LastIndexOf(TextToFind, txtEditor.SelectionStart - 1);
            }
            if (findPosition != -1)
            {
                txtEditor.SelectionStart = findPosition;
                txtEditor.SelectionLength = TextToFind.Length;
                // Focus returns to the dialog button only when that button raised the call; menu
                // and Replace calls pass null.
                if (sender != null)
                    ((Control)sender).Focus();
            }
            else
            {
                // A failed search leaves the selection unchanged and reports the text that was
                // sought.
                MessageBox.Show("Cannot Find: \"" + TextToFind + "\"");
            }
        }

        private void Replace_Click(object sender, EventArgs eArgs)
        {
            // Finds the next match first. The replacement happens only when the selection
            // afterwards is a match.
            Find_Click(null, null);
            if (txtEditor.SelectionLength > 0 && txtEditor.SelectedText == TextToFind)
            {
                txtEditor.SelectedText = TextToReplace;
            }
        }

        private void ReplaceALL_Click(object sender, EventArgs eArgs)
        {
            // Replaces every occurrence in a single pass from the start of the text, whatever the
            // direction setting, and assigns the result back as the whole text.
            txtEditor.Text = Replace(txtEditor.Text, TextToFind, TextToReplace);
        }
        //Replace String?
        private string Replace(string StrSource, string StrFind, string StrReplace)
        {
            // Builds the result by cutting StrSource at each match. The part before the match plus
            // StrReplace goes into result, and scanning resumes after the match, so replacement
            // text is never searched again. For example, "aXbXc" with "X" replaced by "--" gives
            // "a--", then "a--b--", and the tail "c" completes "a--b--c".
            int findIndex = StrSource.IndexOf(StrFind);
            string result = "";
            while (findIndex != -1)
            {
                result += StrSource.Substring(0, findIndex) + StrReplace;
                StrSource = StrSource.Substring(findIndex + StrFind.Length);
                findIndex = StrSource.IndexOf(StrFind);
            }
            // The unmatched tail goes last. When there was no match at all, this is the whole
            // input.
            if (StrSource.Length > 0)
                result += StrSource;
            return result;
        }

        /// <summary>
        /// Closes the dialog that directly contains the clicked button.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs eArgs)
        {
            ((Form)((Control)sender).Parent).Close();
        }
        //SHow information about the line and column nu,ber
        private void ShowInform()
        {
            try
            {
                int iCol = 1;
                int iLine = 1;
                if (txtEditor.SelectionStart > -1)//Contains some text
                {
                    int iIndex = txtEditor.Text.LastIndexOf("\n", txtEditor.SelectionStart);
                    if (iIndex > -1)
                    {
                        if (iIndex != txtEditor.SelectionStart)
                            iCol = txtEditor.SelectionStart - iIndex;
                        else
                        {
                            iIndex = txtEditor.SelectionStart > 0 ? txtEditor.Text.LastIndexOf("\n", txtEditor.SelectionStart - 1) : -1;
                            iCol = txtEditor.SelectionStart - iIndex;
                        }
                    }
                    else
                    {
                        iCol = txtEditor.SelectionStart + 1;
                    }
                    // Each further newline found going backward adds one line. Searching from
                    // iIndex - 1 skips the newline just counted, and a newline at index 0 is
                    // counted and then ends the walk.
                    while (iIndex > -1)
                    {
                        iLine++;
                        iIndex = iIndex > 0 ? txtEditor.Text.LastIndexOf("\n", iIndex - 1) : -1;
                    }
                }
                // Panels 1 and 0 are the column and line panels created by LoadStatusBarPanel.
                sbEditor.Panels[1].Text = "Col: " + iCol.ToString();
                sbEditor.Panels[0].Text = "Line: " + iLine.ToString();
            }
            catch (Exception) { }
        }
        //Warn for Save
        public bool WarnSave()
        {
            // Returns false when the user picks Cancel, or Yes and the text is not saved. Yes saves
            // first and No discards.
            bool hasValue = true;
            if (IsContentModified)
            {
                string Query = "The text in the " + this.Text + " has been changed.\n Do you want to Save Changes?";
                switch (MessageBox.Show(Query, "SuperPad", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        hasValue = DoSave();
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        hasValue = false;
                        break;
                }
            }
            return hasValue;
        }
        //All Deductio methods
        public void TpNNDeduction()
        {
            // Translates the text, gives the network the two matrices, then calls generating() and
            // TpFixedPoint() in that order before reading its output vector. Goals are answered
            // with 0.5 as both thresholds. A plain goal is True at 0.5 or above, and a goal
            // negated with ~ is True at 0.5 or below. A failed translation shows the collected
            // errors in a Result window instead.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = Translate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if(res)
            {
                // The constructor receives the same two counts that size the translated matrices.
                HK94.HKNW currentNetwork = new HK94.HKNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork .hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                currentNetwork.TpFixedPoint();
                showResults(Domains, Predicates, goals,currentNetwork.output,0.5,0.5);
              
            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }
        public void CILPNNDeduction()
        {
            // Follows the same sequence as TpNNDeduction with a different network type. The two
            // thresholds handed to showResults are the network's own Amin and Amax fields, read
            // after TpFixedPoint, instead of fixed numbers.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = Translate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if (res)
            {
                CILP.CILPNW currentNetwork = new CILP.CILPNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork.hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                currentNetwork.TpFixedPoint();
                showResults(Domains, Predicates, goals, currentNetwork.output, currentNetwork.Amin, currentNetwork.Amax);

            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }

        public void AdvancedTPNNDeduction()
        {
            // Uses AdvancedTranslate, which writes negation as ¬ and accepts negated heads and
            // facts, and answers goals through AdvancedshowResults with thresholds 0.5 and -0.5. A
            // plain goal is True when its output is at least 0.5, and a ¬ goal when its output is
            // at most -0.5. An output of 0 therefore answers No to both forms.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = AdvancedTranslate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if (res)
            {
                AdvancedTp.AdvancedTpNW currentNetwork = new AdvancedTp.AdvancedTpNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork.hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                currentNetwork.TpFixedPoint();
                AdvancedshowResults(Domains, Predicates, goals, currentNetwork.output, 0.5, -0.5);
            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }
        public void GenerateTP()
        {
            // Builds the same network as TpNNDeduction but stops after generating(). It then lists
            // the neuron counts, both weight matrices and both threshold sets in a Result window,
            // with empty strings as spacers between blocks. Nothing is evaluated, so no goals are
            // answered.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = Translate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if (res)
            {
                HK94.HKNW currentNetwork = new HK94.HKNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork.hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                // Each block's layout comes from the ToString of the object it prints.
                List<string> results = new List<string>();
                results.Add("input neurons " + currentNetwork.inputNumber);
                results.Add("hidden neurons " + currentNetwork.hidenNumber);
                results.Add("output neurons " + currentNetwork.outputNumber);
                results.Add("");
                results.Add("input-hidden weights:");
                results.Add(currentNetwork.input_hiden_weights.ToString());
                results.Add("");
                results.Add("hidden thresholds:");
                results.Add(currentNetwork.hiden_shresholds.ToString());
                results.Add("");
                results.Add("hidden-output weights :");
                results.Add(currentNetwork.hiden_output_weights.ToString());
                results.Add("");
                results.Add("output thresholds: ");
                results.Add(currentNetwork.output_shreholds.ToString());
                Result window = new Result(results);
                window.Show();
            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }

        public void GenerateCILP()
        {
            // Lists the parameters of the network built from Translate's matrices, in the same
            // block order as GenerateTP.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = Translate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if (res)
            {
                CILP.CILPNW currentNetwork = new CILP.CILPNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork.hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                List<string> results = new List<string>();
                results.Add("input neurons " + currentNetwork.inputNumber);
                results.Add("hidden neurons " + currentNetwork.hidenNumber);
                results.Add("output neurons " + currentNetwork.outputNumber);
                results.Add("");
                results.Add("input-hidden weights:");
                results.Add(currentNetwork.input_hiden_weights.ToString());
                results.Add("");
                results.Add("hidden thresholds:");
                results.Add(currentNetwork.hiden_shresholds.ToString());
                results.Add("");
                results.Add("hidden-output weights :");
                results.Add(currentNetwork.hiden_output_weights.ToString());
                results.Add("");
                results.Add("output thresholds: ");
                results.Add(currentNetwork.output_shreholds.ToString());
                Result window = new Result(results);
                window.Show();
            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }
        public void GenerateNewTP()
        {
            // Lists the network built from AdvancedTranslate's matrices. That translator writes -1
            // hidden-output entries for negated heads and facts.
            int literalsNum, clausesNum;
            LinearAlgebraLibrary.RMatrix input_hidden_weights, hidden_output_weights;
            Dictionary<string, List<string>> Domains, Predicates;
            List<string> goals, errors;
            bool res = AdvancedTranslate(out literalsNum, out clausesNum, out input_hidden_weights, out hidden_output_weights, out Domains, out Predicates, out goals, out errors);
            if (res)
            {
                AdvancedTp.AdvancedTpNW currentNetwork = new AdvancedTp.AdvancedTpNW(literalsNum, clausesNum);
                currentNetwork.input_hiden_weights = input_hidden_weights;
                currentNetwork.hiden_output_weights = hidden_output_weights;
                currentNetwork.generating();
                List<string> results = new List<string>();
                results.Add("input neurons " + currentNetwork.inputNumber);
                results.Add("hidden neurons " + currentNetwork.hidenNumber);
                results.Add("output neurons " + currentNetwork.outputNumber);
                results.Add("");
                results.Add("input-hidden weights:");
                results.Add(currentNetwork.input_hiden_weights.ToString());
                results.Add("");
                results.Add("hidden thresholds:");
                results.Add(currentNetwork.hiden_shresholds.ToString());
                results.Add("");
                results.Add("hidden-output weights :");
                results.Add(currentNetwork.hiden_output_weights.ToString());
                results.Add("");
                results.Add("output thresholds: ");
                results.Add(currentNetwork.output_shreholds.ToString());
                Result window = new Result(results);
                window.Show();
            }
            else
            {
                Result window = new Result(errors);
                window.Show();
            }
        }
        //Translate Logic Programs into Neural Networks
        public bool Translate(out int literalsNum, out int clausesNum, out LinearAlgebraLibrary.RMatrix input_hidden_weights, out LinearAlgebraLibrary.RMatrix hidden_output_weights, out Dictionary<string, List<string>> Domains, out Dictionary<string, List<string>> Predicates, out List<string> goals, out List<string> errors)
        {
            // Parses the editor text as a logic program. It returns true with both matrices only
            // when no line produced an error; otherwise it returns false, and errors holds one
            // message per problem prefixed with its 1-based line number. DoSave runs first and may
            // show a Save As dialog for an untitled document. Its result isn't checked, so
            // translation continues even when nothing was saved.
            DoSave();
            // Every out parameter gets a value up front so each return path is legal. The matrices
            // keep RMatrix's default value unless the whole program is correct.
            literalsNum = 0;
            clausesNum = 0;
            input_hidden_weights = default(LinearAlgebraLibrary.RMatrix);
            hidden_output_weights = default(LinearAlgebraLibrary.RMatrix);
            errors = new List<string>();
            Domains = new Dictionary<string, List<string>>();
            Predicates = new Dictionary<string, List<string>>();
            goals = new List<string>();
            //If no syntax error.
            bool Correct = true;
            // The most recent section header seen. Statement lines are interpreted according to
            // it, and a statement before any header reaches the default case as an error.
            string CurrentState = "";
            //Store the indexes for literals and clauses
            Dictionary<string, int> indexInitial = new Dictionary<string, int>();
            // indexInitial holds each predicate's block size, the product of its argument domain
            // sizes. indexATom holds the first literal index of that block. A ground atom's
            // literal number is its block start plus its position inside the block.
            Dictionary<string, int> indexATom = new Dictionary<string, int>();
            // Connections are collected as (prior, next, value) triples while clauses are read,
            // because the matrix sizes are known only after the last clause. They become matrix
            // entries at the end.
            List<connection> input_hidden_con = new List<connection>();
            List<connection> hidden_output_con = new List<connection>();
            bool isEmptyFile = true;
            // This first pass only decides whether any line has visible text. isEmptyFile stays
            // true only when every line is blank, and then the file is reported as empty without
            // parsing.
            for (int lineNum = 0; lineNum < txtEditor.Lines.Length; lineNum++)
            {
                string lineContent = txtEditor.Lines[lineNum];
                string tmp = lineContent.Replace(" ", "");
                tmp = tmp.Replace("\t", "");
                if (tmp != "")
                    isEmptyFile = false;
            }
            if (isEmptyFile)
            {
                errors.Add("Empty File!");
                return false;
            }
            // Second pass. Each line loses all spaces and tabs before parsing, so "p ( a ) ." and
            // "p(a)." read the same, while error messages quote the original line.
            for (int lineNum = 0; lineNum < txtEditor.Lines.Length; lineNum++)
            {
                string lineContent = txtEditor.Lines[lineNum];
                string tmp = lineContent.Replace(" ", "");
                tmp = tmp.Replace("\t", "");
                // Only lines longer than two characters after whitespace removal that start with
                // // are skipped as comments.
                if (tmp.Length > 2 && tmp.ElementAt(0) == '/' && tmp.ElementAt(1) == '/')//注释行
                {
                    continue;
                }
                // A line with a period anywhere is a statement and must end with it. Lines with no
                // period at all are handled as section headers further down.
                if (tmp.Contains('.'))//判断程序段最后是否存在‘  .’
                {
                    if (tmp.ElementAt(tmp.Length - 1) != '.')
                    {
                        // Anything after the period, such as trailing text, makes the whole line
                        // an error.
                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                        Correct = false;
                    }
                    else
                    {
                        tmp = tmp.Remove(tmp.Length - 1);
                        switch (CurrentState)
                        {
                            // Domain lines take the form Name={v1,v2,...}, with each value made of
                            // letters and digits only. A value's position in this list becomes its
                            // digit in every literal index computed later, so the order matters.
                            case "Domains":
                                #region
                                if (!tmp.Contains('='))//等于号检测
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                // Text before the first = is the name and text after it is the
                                // content, so "Color={r,g}" gives the name Color and the content
                                // {r,g}.
                                string DomainName = tmp.Substring(0, tmp.IndexOf('='));
                                string DomainContent = tmp.Substring(tmp.IndexOf('=') + 1);
                                if (Domains.ContainsKey(DomainName))//是否重复定义Domain 
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + DomainName + " is defined before.");
                                    Correct = false;
                                    break;
                                }
                                List<string> Arguments = new List<string>();
                                tmp = DomainContent;

                                // FirstOrDefault and LastOrDefault return '\0' on an empty string,
                                // so empty content fails this check instead of throwing.
                                if (!((tmp.FirstOrDefault() == '{') && (tmp.LastOrDefault() == '}')))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                tmp = tmp.Remove(0, 1);
                                DomainContent = tmp;
                                // With commas, each bad value is reported and the good ones are
                                // kept; "{a,}" keeps a and reports the empty second entry. The
                                // domain is then still added, although Correct is already false. A
                                // single value that fails the pattern rejects the whole domain
                                // with the "cannot be empty" message.
                                if (DomainContent.Contains(','))//参数是否多于1
                                {
                                    string[] args = DomainContent.Split(',');
                                    foreach (var arg in args)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(arg, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(arg);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(DomainContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(DomainContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + DomainName + " cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                // Stored in definition order. A Predicates line can only refer to
                                // domains added before it.
                                Domains.Add(DomainName, Arguments);
                                break;
                                #endregion
                            // Predicate lines take the form name=(Domain1,Domain2,...), each
                            // argument naming a domain defined earlier. The = just before the
                            // opening parenthesis is required and is stripped, so
                            // "lives=(Person,City)" declares lives with two arguments.
                            case "Predicates":
                                #region
                                if (!(tmp.LastOrDefault() == ')'))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                if (!tmp.Contains('('))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                string PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                if (!(PredicateName.LastOrDefault() == '='))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                PredicateName = PredicateName.Remove(PredicateName.Length - 1);
                                string PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                if (Predicates.ContainsKey(PredicateName))//是否重复定义Predicate 
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " is defined before.");
                                    Correct = false;
                                    break;
                                }
                                // Arguments, PredicateName and PredicateContent were declared in
                                // earlier case sections. All sections of a switch share one scope,
                                // so later cases assign these variables instead of declaring new
                                // ones.
                                Arguments = new List<string>();
                                tmp = PredicateContent;
                                if (PredicateContent.Contains(','))//参数是否多于1
                                {
                                    string[] Vars = PredicateContent.Split(',');
                                    foreach (var Var in Vars)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(Var);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(PredicateContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + PredicateName + " cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                foreach (var ArgName in Arguments)
                                {
                                    // Unknown domains are reported, but the predicate is still
                                    // added. Later lines are then checked against it, while
                                    // Correct is already false; a constant in an unknown domain
                                    // is not looked up.
                                    if (!Domains.ContainsKey(ArgName))//参数对应domain是否定义检查
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + ArgName + " doesn't exist.");
                                        Correct = false;
                                    }
                                }
                                // The list of domain names fixes both the arity that goals and
                                // clauses are checked against and the digit order of the literal
                                // index.
                                Predicates.Add(PredicateName, Arguments);
                                break;
                                #endregion
                            // Goal lines take the form ?name(arg,...), optionally with ~ before
                            // the name to ask about the negation. A single uppercase letter is a
                            // variable; any other argument is a constant that must belong to the
                            // predicate's domain at that position.
                            case "Goals":
                                #region
                                if (!(tmp.FirstOrDefault() == '?'))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Substring(1);
                                if (!(tmp.LastOrDefault() == ')'))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                if (!tmp.Contains('('))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                PredicateName = tmp.Substring(0, tmp.IndexOf("("));
                                PredicateContent = tmp.Substring(tmp.IndexOf("(") + 1);
                                Arguments = new List<string>();

                                if (PredicateContent.Contains(','))//是否分别定义
                                {
                                    string[] Vars = PredicateContent.Split(',');
                                    foreach (var Var in Vars)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(Var);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(PredicateContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                // The ~ is stripped only for this lookup. The stored goal keeps
                                // it, and showResults reads it from the stored text.
                                if (PredicateName.FirstOrDefault() == '~')
                                    PredicateName = PredicateName.Remove(0, 1);
                                // Maps each variable to the domain it ranges over. A variable used
                                // again at a position with a different domain is an error.
                                Dictionary<string, string> ArgPredic = new Dictionary<string, string>();
                                if (!Predicates.ContainsKey(PredicateName))
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                    Correct = false;
                                    break;
                                }
                                // The goal must supply exactly as many arguments as the predicate
                                // declares; a mismatch stops checking this goal.
                                if (Predicates[PredicateName].Count != Arguments.Count)
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has " + Predicates[PredicateName].Count + " variable(s).");
                                    Correct = false;
                                    break;
                                }
                                for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                {
                                    // The variable test requires exactly one character that is an
                                    // uppercase A to Z letter. So X is a variable, while x, X1 and
                                    // Ab are constants.
                                    if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                    {
                                        if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                            ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                        else
                                        {
                                            if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                Correct = false;
                                            }
                                        }

                                    }
                                    else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                        Correct = false;
                                    }

                                }
                                // The whole line without whitespace is kept, for example
                                // "?lives(X,y).". showResults depends on this shape: it strips the
                                // leading ? and the final two characters ").".
                                goals.Add(lineContent.Replace(" ", "").Replace("\t", ""));
                                break;
                                #endregion
                            // Clause lines are either rules, head:-b1;b2;..., or facts made of one
                            // atom. Every ground instance becomes one hidden neuron numbered by
                            // clausesNum. Its body literals connect into that neuron, and the
                            // neuron connects out to its head literal.
                            case "Clauses":
                                #region
                                // The literal layout is fixed when the first clause line is
                                // reached with no earlier errors, so all domains and predicates
                                // must be declared before the Clauses section. Example:
                                // Person={a,b,c}, City={x,y}, lives=(Person,City) and
                                // person=(Person), in that dictionary order, give lives a block of
                                // 6 at offset 0, person a block of 3 at offset 6, and literalsNum
                                // 9.
                                if (Correct && clausesNum == 0)//记录每一个谓词的初始编号
                                {
                                    for (int PreIndex = 0; PreIndex < Predicates.Count; PreIndex++)
                                    {
                                        int tmpCounter = 1;
                                        for (int ArgIndex = 0; ArgIndex < Predicates.ElementAt(PreIndex).Value.Count; ArgIndex++)
                                            tmpCounter = tmpCounter * Domains[Predicates.ElementAt(PreIndex).Value.ElementAt(ArgIndex)].Count;
                                        indexInitial.Add(Predicates.ElementAt(PreIndex).Key, tmpCounter);
                                        indexATom.Add(Predicates.ElementAt(PreIndex).Key, literalsNum);
                                        literalsNum += tmpCounter;
                                    }

                                }
                                if (tmp.Contains(":-"))//包含‘：-’
                                {
                                    // Text before the first :- is the head; the rest is the body,
                                    // whose atoms are separated by semicolons.
                                    string head = tmp.Substring(0, tmp.IndexOf(":-"));
                                    string body = tmp.Substring(tmp.IndexOf(":-") + 2);
                                    List<string> atoms = new List<string>();
                                    // A body without ; is a single atom. An empty body, as in
                                    // "p(a):-.", is an error.
                                    if (body.Contains(';'))
                                    {
                                        string[] Vars = body.Split(';');
                                        foreach (var Var in Vars)
                                            atoms.Add(Var);
                                    }
                                    else if (body != "")
                                        atoms.Add(body);
                                    else
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " grounds cannot be empty.");
                                        Correct = false;
                                        break;
                                    }
                                    // The head is appended after the body atoms, so the last atom
                                    // is always the head. Later loops rely on this to send only
                                    // the last atom to the hidden-output side.
                                    atoms.Add(head);
                                    // One variable map covers the whole clause, so a variable must
                                    // range over the same domain in the head and in every body
                                    // atom.
                                    ArgPredic = new Dictionary<string, string>();
                                    foreach (var atom in atoms)
                                    {
                                        if (!(atom.LastOrDefault() == ')'))//语法检核
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                            Correct = false;
                                            continue;
                                        }
                                        // tmp now holds the atom text without its closing
                                        // parenthesis.
                                        tmp = atom.Remove(atom.Length - 1);
                                        if (!tmp.Contains('('))//语法检核
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                            Correct = false;
                                            continue;
                                        }
                                        PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                        PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                        Arguments = new List<string>();

                                        if (PredicateContent.Contains(','))//是否分别定义
                                        {
                                            string[] Vars = PredicateContent.Split(',');
                                            foreach (var Var in Vars)
                                            {
                                                if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                                    Arguments.Add(Var);
                                                else
                                                {
                                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                                    Correct = false;
                                                }
                                            }
                                        }
                                        else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(PredicateContent);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                            Correct = false;
                                            continue;
                                        }
                                        // Body atoms may carry ~ to get a negative connection; a
                                        // head carrying ~ is rejected.
                                        if (atom != head)
                                        {
                                            if (PredicateName.FirstOrDefault() == '~')
                                                PredicateName = PredicateName.Remove(0, 1);
                                        }
                                        else
                                        {
                                            if (PredicateName.FirstOrDefault() == '~')
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " head cannot be negated atom.");
                                                Correct = false;
                                                continue;
                                            }
                                        }
                                        // Each atom must use a declared predicate with the
                                        // declared arity. A failing atom is reported and checking
                                        // moves on to the next atom, so one clause can report
                                        // several errors.
                                        if (!Predicates.ContainsKey(PredicateName))
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                            Correct = false;
                                            continue;
                                        }
                                        if (Predicates[PredicateName].Count != Arguments.Count)
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has exact" + Predicates[PredicateName].Count + " variable(s).");
                                            Correct = false;
                                            continue;
                                        }
                                        for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                        {
                                            // Same variable test as for goals. Because ArgPredic
                                            // is shared, a variable used with two different
                                            // domains anywhere in the clause is caught.
                                            if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                            {
                                                if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                                    ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                                else
                                                {
                                                    if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                                    {
                                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " domain " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                        Correct = false;
                                                    }
                                                }

                                            }
                                            else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                                Correct = false;
                                            }

                                        }
                                    }
                                    // Nothing is generated for a clause with any error. Correct
                                    // never becomes true again, so no later clause is generated
                                    // either, and index arithmetic only ever runs when the offsets
                                    // above exist.
                                    if (!Correct)
                                        break;
                                    // A clause with no variables is already ground and yields
                                    // exactly one hidden neuron.
                                    if (ArgPredic.Count == 0)
                                    {
                                        for (int atomIndex = 0; atomIndex < atoms.Count; atomIndex++)
                                        {
                                            // The atoms are parsed again here without checks,
                                            // because the loop above has already validated each
                                            // one.
                                            tmp = atoms.ElementAt(atomIndex).Remove(atoms.ElementAt(atomIndex).Length - 1);
                                            PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                            PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                            Arguments = new List<string>();
                                            if (PredicateContent.Contains(','))
                                            {
                                                string[] Vars = PredicateContent.Split(',');
                                                foreach (var Var in Vars)
                                                    Arguments.Add(Var);
                                            }
                                            else
                                                Arguments.Add(PredicateContent);
                                            bool Negation = false;
                                            if (PredicateName.ElementAt(0) == '~')
                                            {
                                                PredicateName = PredicateName.Remove(0, 1);
                                                Negation = true;
                                            }
                                            // The index inside a predicate's block is mixed-radix,
                                            // with the first argument most significant. For
                                            // lives=(Person,City), sizes 3 and 2 and block 6:
                                            // lives(b,y) adds (6/3)*1 = 2 for b and (6/6)*1 = 1
                                            // for y, giving 3. The order is therefore (a,x)=0,
                                            // (a,y)=1, (b,x)=2, (b,y)=3.
                                            int index = 0;
                                            int roof = 1;
                                            for (int j = 0; j < Arguments.Count; j++)
                                            {
                                                roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                            }
                                            // A body atom becomes an input-to-hidden connection
                                            // with weight 1, or -1 when negated. The head becomes
                                            // a hidden-to-output connection with weight 1.
                                            if (atomIndex != atoms.Count - 1)
                                            {
                                                if (!Negation)
                                                    input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = 1 });
                                                else
                                                    input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = -1 });
                                            }
                                            else
                                                hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                        }
                                        // One ground clause, one hidden neuron. Its number served
                                        // as the column for all of the connections above.
                                        clausesNum++;
                                    }
                                    else
                                    {
                                        // A rule with variables is grounded over every combination
                                        // of their values. counter works as an odometer:
                                        // counter[k+1] selects the value of the k-th variable, and
                                        // counter[0] only absorbs the final carry. size is the
                                        // number of combinations; X over 3 persons and Y over 2
                                        // cities give 6 hidden neurons.
                                        int[] counter = new int[ArgPredic.Count + 1];
                                        int size = 1;
                                        for (int domainIndex = 0; domainIndex < ArgPredic.Count; domainIndex++)
                                            size *= Domains[ArgPredic.ElementAt(domainIndex).Value].Count;
                                        for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                                        {
                                            // tmpDic binds each variable to its value in the
                                            // current combination.
                                            Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                                            for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                                                tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                                            for (int atomIndex = 0; atomIndex < atoms.Count; atomIndex++)
                                            {
                                                tmp = atoms.ElementAt(atomIndex).Remove(atoms.ElementAt(atomIndex).Length - 1);
                                                PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                                PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                                Arguments = new List<string>();
                                                if (PredicateContent.Contains(','))
                                                {
                                                    string[] Vars = PredicateContent.Split(',');
                                                    foreach (var Var in Vars)
                                                        Arguments.Add(Var);
                                                }
                                                else
                                                    Arguments.Add(PredicateContent);
                                                bool Negation = false;
                                                if (PredicateName.ElementAt(0) == '~')
                                                {
                                                    PredicateName = PredicateName.Remove(0, 1);
                                                    Negation = true;
                                                }
                                                int index = 0;
                                                int roof = 1;
                                                for (int j = 0; j < Arguments.Count; j++)
                                                {
                                                    roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                    // Inside a grounded rule, a variable contributes the
                                                    // position of its bound value and a constant the
                                                    // position of its own name.
                                                    if (Arguments.ElementAt(j).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(j), @"[A-Z]").Count > 0)
                                                        index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(tmpDic[Arguments.ElementAt(j)]));
                                                    else
                                                        index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                                }
                                                if (atomIndex != atoms.Count - 1)
                                                {
                                                    if (!Negation)
                                                        input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = 1 });
                                                    else
                                                        input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = -1 });
                                                }
                                                else
                                                    hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                            }
                                            // Each combination is its own hidden neuron, so this
                                            // rule increases clausesNum by size.
                                            clausesNum++;
                                            // Advances the last variable and carries leftward
                                            // whenever a counter reaches its domain size, so the
                                            // first variable changes slowest: (a,x), (a,y), (b,x),
                                            // and so on.
                                            counter[ArgPredic.Count]++;
                                            for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                                            {
                                                if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                                                {
                                                    counter[carryIndex] = 0;
                                                    counter[carryIndex - 1]++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else//不包含
                                {
                                    // A fact is a single atom that may not be negated. Its hidden
                                    // neurons get no input connections, only a weight-1 connection
                                    // to the fact's literal.
                                    if (!(tmp.LastOrDefault() == ')'))//语法检核
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                        Correct = false;
                                        break;
                                    }
                                    tmp = tmp.Remove(tmp.Length - 1);
                                    if (!tmp.Contains('('))//语法检核
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                        Correct = false;
                                        break;
                                    }
                                    PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                    PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                    Arguments = new List<string>();

                                    if (PredicateContent.Contains(','))//是否分别定义
                                    {
                                        string[] Vars = PredicateContent.Split(',');
                                        foreach (var Var in Vars)
                                        {
                                            if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                                Arguments.Add(Var);
                                            else
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                                Correct = false;
                                            }
                                        }
                                    }
                                    else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                        Arguments.Add(PredicateContent);
                                    else
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                        Correct = false;
                                        break;
                                    }
                                    if (PredicateName.FirstOrDefault() == '~')
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " fact cannot be negated atom.");
                                        Correct = false;
                                        break;
                                    }
                                    ArgPredic = new Dictionary<string, string>();
                                    if (!Predicates.ContainsKey(PredicateName))
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                        Correct = false;
                                        break;
                                    }
                                    if (Predicates[PredicateName].Count != Arguments.Count)
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has " + Predicates[PredicateName].Count + " variable(s).");
                                        Correct = false;
                                        break;
                                    }
                                    for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                    {
                                        if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                        {
                                            if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                                ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                            else
                                            {
                                                if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                                {
                                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " domains " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                    Correct = false;
                                                }
                                            }

                                        }
                                        else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                            Correct = false;
                                        }

                                    }
                                    if (!Correct)
                                        break;
                                    // A ground fact gets one hidden neuron. A fact with variables,
                                    // such as person(X), gets one neuron per value through the
                                    // same odometer as rules.
                                    if (ArgPredic.Count == 0)
                                    {
                                        int index = 0;
                                        int roof = 1;
                                        for (int j = 0; j < Arguments.Count; j++)
                                        {
                                            roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                            index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                        }
                                        // The fact's neuron has only this outgoing weight.
                                        hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                        clausesNum++;
                                    }
                                    else
                                    {
                                        int[] counter = new int[ArgPredic.Count + 1];
                                        int size = 1;
                                        for (int domainIndex = 0; domainIndex < ArgPredic.Count; domainIndex++)
                                            size *= Domains[ArgPredic.ElementAt(domainIndex).Value].Count;
                                        for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                                        {
                                            Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                                            for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                                                tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                                            int index = 0;
                                            int roof = 1;
                                            for (int j = 0; j < Arguments.Count; j++)
                                            {
                                                roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                if (Arguments.ElementAt(j).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(j), @"[A-Z]").Count > 0)
                                                    index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(tmpDic[Arguments.ElementAt(j)]));
                                                else
                                                    index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                            }
                                            hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                            clausesNum++;
                                            counter[ArgPredic.Count]++;
                                            for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                                            {
                                                if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                                                {
                                                    counter[carryIndex] = 0;
                                                    counter[carryIndex - 1]++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            #endregion
                            // Reached by any statement line that appears before the first section
                            // header.
                            default:
                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                Correct = false;
                                break;
                        }
                    }
                }
                else//不含字符，肯定为某段语句的声明:PredicateName
                {
                    // Lines without a period switch the current section. Blank lines are ignored.
                    switch (tmp)
                    {
                        case "Domains":
                            {
                                CurrentState = "Domains";
                                break;
                            }
                        case "Predicates":
                            {
                                CurrentState = "Predicates";
                                break;
                            }
                        case "Goals":
                            {
                                CurrentState = "Goals";
                                break;
                            }
                        case "Clauses":
                            {
                                CurrentState = "Clauses";
                                break;
                            }
                        case "":
                            break;
                        // Header names are matched case-sensitively, so "domains", or a statement
                        // whose period was left off, is reported here.
                        default:
                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                            Correct = false;
                            break;
                    }
                }
            }
            // Any error discards the collected connections; matrices are built only for a fully
            // correct program.
            if (!Correct)
            {
                return false;
            }
            else
            {

                // input_hidden_weights has one row per literal and one column per hidden neuron,
                // and hidden_output_weights has the transposed shape. Entries are assigned rather
                // than summed, so a connection repeated for the same pair keeps the value written
                // last.
                input_hidden_weights = new LinearAlgebraLibrary.RMatrix(literalsNum, clausesNum);
                for (int eleIndex = 0; eleIndex < input_hidden_con.Count; eleIndex++)
                {
                    input_hidden_weights[input_hidden_con.ElementAt(eleIndex).prior, input_hidden_con.ElementAt(eleIndex).next] = input_hidden_con.ElementAt(eleIndex).value;
                }
                hidden_output_weights = new LinearAlgebraLibrary.RMatrix(clausesNum, literalsNum);
                for (int eleIndex = 0; eleIndex < hidden_output_con.Count; eleIndex++)
                {
                    hidden_output_weights[hidden_output_con.ElementAt(eleIndex).prior, hidden_output_con.ElementAt(eleIndex).next] = hidden_output_con.ElementAt(eleIndex).value;
                }
                return true;
            }
        }
        /// <summary>
        /// Answers each stored goal from the network's output vector and shows all answers in one
        /// Result window. The literal layout is rebuilt from the same dictionaries with the same
        /// arithmetic as Translate, so each goal reads the output slot of the literal it names. A
        /// plain goal passes at or above upThreadhold; a negated goal passes at or below
        /// downThreadhold.
        /// </summary>
        public void showResults(Dictionary<string, List<string>> Domains, Dictionary<string, List<string>> Predicates, List<string> goals, LinearAlgebraLibrary.RVector output,double upThreadhold,double downThreadhold)
        {
            Dictionary<string, int> indexInit = new Dictionary<string, int>();
            Dictionary<string, int> indexAtom = new Dictionary<string, int>();
            int indexTmp = 0;
            // Block sizes and offsets follow the dictionaries' enumeration order, the same order
            // Translate used.
            for (int i = 0; i < Predicates.Count; i++)
            {
                int da = 1;
                for (int j = 0; j < Predicates.ElementAt(i).Value.Count; j++)
                    da *= Domains[Predicates.ElementAt(i).Value.ElementAt(j)].Count;
                indexInit.Add(Predicates.ElementAt(i).Key, da);
                indexAtom.Add(Predicates.ElementAt(i).Key, indexTmp);
                indexTmp += da;
            }
            List<string> results = new List<string>();
            results.Add("Logic Program is successfully translated.");
            foreach (var goal in goals)
            {
                results.Add("goal: " + goal);
                // Removing the final two characters and the leading ? leaves "name(args", so
                // "?~lives(X,y)." becomes "~lives(X,y".
                string predName = goal.Remove(goal.Length - 2);
                predName = predName.Substring(1);
                string predSc = predName.Substring(0, predName.IndexOf("("));
                string predContent = predName.Substring(predName.IndexOf("(") + 1);
                List<string> predA = new List<string>();
                if (predContent.Contains(','))
                {
                    string[] args = predContent.Split(',');
                    foreach (var arg in args)
                        predA.Add(arg);
                }
                else
                    predA.Add(predContent);
                bool Negation = false;
                // Only the first character is tested for ~, matching how Translate stripped it.
                if (predSc.ElementAt(0) == '~')
                {
                    predSc = predSc.Remove(0, 1);
                    Negation = true;
                }
                // Collects the goal's variables in order of first appearance, each mapped to its
                // domain. This order sets both the enumeration order and the order of the printed
                // bindings.
                Dictionary<string, string> ArgPredic = new Dictionary<string, string>();
                for (int i = 0; i < Predicates[predSc].Count; i++)
                    if (predA.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(predA.ElementAt(i), @"[A-Z]").Count > 0)
                        if (!ArgPredic.ContainsKey(predA.ElementAt(i)))
                            ArgPredic.Add(predA.ElementAt(i), Predicates[predSc].ElementAt(i));

                // A goal without variables names a single literal, and its answer is printed as
                // True or No.
                if (ArgPredic.Count == 0)//Ground Query
                {
                    int index = 0;
                    int Mul = 1;
                    for (int k = 0; k < predA.Count; k++)
                    {
                        Mul = Mul * Domains[Predicates[predSc].ElementAt(k)].Count;
                        // Same mixed-radix index as Translate, with the first argument most
                        // significant.
                        index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(k)].IndexOf(predA.ElementAt(k)));
                    }
                    if (!Negation)
                    {
                        // The output vector is indexed by literal number: block offset plus index
                        // inside the block.
                        if (output[(indexAtom[predSc] + index)] >= upThreadhold)
                            results.Add("True");
                        else
                            results.Add("No");
                    }
                    else
                    {
                        if (output[(indexAtom[predSc] + index)] <= downThreadhold)
                            results.Add("True");
                        else
                            results.Add("No");
                    }
                }
                else
                {
                    // With variables, every combination of values is tried using the same odometer
                    // as Translate. Each combination whose literal passes the threshold is printed
                    // as bindings such as "X=a  Y=y  ". When none passes, "No item fits" is
                    // printed instead.
                    int[] counter = new int[ArgPredic.Count + 1];
                    int size = 1;
                    for (int i = 0; i < ArgPredic.Count; i++)
                        size *= Domains[ArgPredic.ElementAt(i).Value].Count;
                    int fits = 0;
                    for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                    {
                        Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                        for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                            tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                        int index = 0;
                        int Mul = 1;
                        for (int i = 0; i < predA.Count; i++)
                        {
                            Mul = Mul * Domains[Predicates[predSc].ElementAt(i)].Count;
                            if (predA.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(predA.ElementAt(i), @"[A-Z]").Count > 0)
                                index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(i)].IndexOf(tmpDic[predA.ElementAt(i)]));
                            else
                                index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(i)].IndexOf(predA.ElementAt(i)));
                        }

                        if (!Negation)
                        {
                            if (output[(indexAtom[predSc] + index)] >= upThreadhold)
                            {
                                System.Text.StringBuilder res = new System.Text.StringBuilder();
                                for (int i = 0; i < ArgPredic.Count; i++)
                                {
                                    // tmpDic was filled by iterating ArgPredic, so entry i of each
                                    // dictionary refers to the same variable.
                                    res.Append(ArgPredic.ElementAt(i).Key + "=" + tmpDic.ElementAt(i).Value + "  ");
                                }
                                results.Add(res.ToString());
                                fits++;
                            }
                        }
                        else
                        {
                            if (output[(indexAtom[predSc] + index)] <= downThreadhold)
                            {
                                System.Text.StringBuilder res = new System.Text.StringBuilder();
                                for (int i = 0; i < ArgPredic.Count; i++)
                                {
                                    res.Append(ArgPredic.ElementAt(i).Key + "=" + tmpDic.ElementAt(i).Value + "  ");
                                }
                                results.Add(res.ToString());
                                fits++;
                            }
                        }


                        counter[ArgPredic.Count]++;
                        for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                        {
                            if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                            {
                                counter[carryIndex] = 0;
                                counter[carryIndex - 1]++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    if (fits == 0)
                        results.Add("No item fits");
                }
            }
            // All goals share one window, and its first line confirms that the translation
            // succeeded.
            Result window = new Result(results);
            window.Show();
        }
        /// <summary>
        /// Uses the same grammar, layout and outputs as Translate, with two differences. Negation
        /// is written ¬ instead of ~, and negated atoms are allowed as rule heads and as facts. A
        /// negated head or fact gets a hidden-to-output weight of -1 instead of 1.
        /// </summary>
        public bool AdvancedTranslate(out int literalsNum, out int clausesNum, out LinearAlgebraLibrary.RMatrix input_hidden_weights, out LinearAlgebraLibrary.RMatrix hidden_output_weights, out Dictionary<string, List<string>> Domains, out Dictionary<string, List<string>> Predicates, out List<string> goals, out List<string> errors)
        {
            DoSave();
            literalsNum = 0;
            clausesNum = 0;
            input_hidden_weights = default(LinearAlgebraLibrary.RMatrix);
            hidden_output_weights = default(LinearAlgebraLibrary.RMatrix);
            errors = new List<string>();
            Domains = new Dictionary<string, List<string>>();
            Predicates = new Dictionary<string, List<string>>();
            goals = new List<string>();
            //If no syntax error.
            bool Correct = true;
            string CurrentState = "";
            //Store the indexes for literals and clauses
            Dictionary<string, int> indexInitial = new Dictionary<string, int>();
            Dictionary<string, int> indexATom = new Dictionary<string, int>();
            List<connection> input_hidden_con = new List<connection>();
            List<connection> hidden_output_con = new List<connection>();
            // Same first pass as Translate: an all-blank text is reported as empty before any
            // parsing.
            bool isEmptyFile = true;
            for (int lineNum = 0; lineNum < txtEditor.Lines.Length; lineNum++)
            {
                string lineContent = txtEditor.Lines[lineNum];
                string tmp = lineContent.Replace(" ", "");
                tmp = tmp.Replace("\t", "");
                if (tmp != "")
                    isEmptyFile = false;
            }
            if (isEmptyFile)
            {
                errors.Add("Empty File!");
                return false;
            }
            for (int lineNum = 0; lineNum < txtEditor.Lines.Length; lineNum++)
            {
                string lineContent = txtEditor.Lines[lineNum];
                string tmp = lineContent.Replace(" ", "");
                tmp = tmp.Replace("\t", "");
                // Comment lines, the period rule and section headers are handled exactly as in
                // Translate.
                if (tmp.Length > 2 && tmp.ElementAt(0) == '/' && tmp.ElementAt(1) == '/')//注释行
                {
                    continue;
                }
                if (tmp.Contains('.'))//判断程序段最后是否存在‘  .’
                {
                    if (tmp.ElementAt(tmp.Length - 1) != '.')
                    {
                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                        Correct = false;
                    }
                    else
                    {
                        tmp = tmp.Remove(tmp.Length - 1);
                        switch (CurrentState)
                        {
                            // Domain and predicate lines are checked exactly as in Translate.
                            case "Domains":
                                #region
                                if (!tmp.Contains('='))//等于号检测
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                string DomainName = tmp.Substring(0, tmp.IndexOf('='));
                                string DomainContent = tmp.Substring(tmp.IndexOf('=') + 1);
                                if (Domains.ContainsKey(DomainName))//是否重复定义Domain 
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + DomainName + " is defined before.");
                                    Correct = false;
                                    break;
                                }
                                List<string> Arguments = new List<string>();
                                tmp = DomainContent;

                                if (!((tmp.FirstOrDefault() == '{') && (tmp.LastOrDefault() == '}')))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                tmp = tmp.Remove(0, 1);
                                DomainContent = tmp;
                                if (DomainContent.Contains(','))//参数是否多于1
                                {
                                    string[] args = DomainContent.Split(',');
                                    foreach (var arg in args)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(arg, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(arg);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(DomainContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(DomainContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + DomainName + " cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                Domains.Add(DomainName, Arguments);
                                break;
                                #endregion
                            // Predicates use the same name=(Domain,...) form, and every argument
                            // must name a domain already defined.
                            case "Predicates":
                                #region
                                if (!(tmp.LastOrDefault() == ')'))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                if (!tmp.Contains('('))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                string PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                if (!(PredicateName.LastOrDefault() == '='))//语法检则
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                PredicateName = PredicateName.Remove(PredicateName.Length - 1);
                                string PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                if (Predicates.ContainsKey(PredicateName))//是否重复定义Predicate 
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " is defined before.");
                                    Correct = false;
                                    break;
                                }
                                Arguments = new List<string>();
                                tmp = PredicateContent;
                                if (PredicateContent.Contains(','))//参数是否多于1
                                {
                                    string[] Vars = PredicateContent.Split(',');
                                    foreach (var Var in Vars)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(Var);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(PredicateContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + PredicateName + " cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                foreach (var ArgName in Arguments)
                                {
                                    if (!Domains.ContainsKey(ArgName))//参数对应domain是否定义检查
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + ArgName + " doesn't exist.");
                                        Correct = false;
                                    }
                                }
                                Predicates.Add(PredicateName, Arguments);
                                break;
                                #endregion
                            // Goals use ?name(args) with an optional ¬ before the name.
                            case "Goals":
                                #region
                                if (!(tmp.FirstOrDefault() == '?'))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Substring(1);
                                if (!(tmp.LastOrDefault() == ')'))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                tmp = tmp.Remove(tmp.Length - 1);
                                if (!tmp.Contains('('))//语法检核
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                    Correct = false;
                                    break;
                                }
                                PredicateName = tmp.Substring(0, tmp.IndexOf("("));
                                PredicateContent = tmp.Substring(tmp.IndexOf("(") + 1);
                                Arguments = new List<string>();

                                if (PredicateContent.Contains(','))//是否分别定义
                                {
                                    string[] Vars = PredicateContent.Split(',');
                                    foreach (var Var in Vars)
                                    {
                                        if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(Var);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                            Correct = false;
                                        }
                                    }
                                }
                                else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                    Arguments.Add(PredicateContent);
                                else
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                    Correct = false;
                                    break;
                                }
                                // Only ¬ is stripped here. A goal written with ~ keeps the ~ as
                                // part of the name and is reported as an unknown predicate.
                                if (PredicateName.FirstOrDefault() == '¬')
                                    PredicateName = PredicateName.Remove(0, 1);
                                Dictionary<string, string> ArgPredic = new Dictionary<string, string>();
                                if (!Predicates.ContainsKey(PredicateName))
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                    Correct = false;
                                    break;
                                }
                                if (Predicates[PredicateName].Count != Arguments.Count)
                                {
                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has " + Predicates[PredicateName].Count + " variable(s).");
                                    Correct = false;
                                    break;
                                }
                                for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                {
                                    if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                    {
                                        if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                            ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                        else
                                        {
                                            if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                Correct = false;
                                            }
                                        }

                                    }
                                    else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                        Correct = false;
                                    }

                                }
                                goals.Add(lineContent.Replace(" ", "").Replace("\t", ""));
                                break;
                                #endregion
                            case "Clauses":
                                #region
                                // Literal offsets are computed once, as in Translate, on the first
                                // clause line reached with no errors.
                                if (Correct && clausesNum == 0)//记录每一个谓词的初始编号
                                {
                                    for (int PreIndex = 0; PreIndex < Predicates.Count; PreIndex++)
                                    {
                                        int tmpCounter = 1;
                                        for (int ArgIndex = 0; ArgIndex < Predicates.ElementAt(PreIndex).Value.Count; ArgIndex++)
                                            tmpCounter = tmpCounter * Domains[Predicates.ElementAt(PreIndex).Value.ElementAt(ArgIndex)].Count;
                                        indexInitial.Add(Predicates.ElementAt(PreIndex).Key, tmpCounter);
                                        indexATom.Add(Predicates.ElementAt(PreIndex).Key, literalsNum);
                                        literalsNum += tmpCounter;
                                    }

                                }
                                // Rules are split at the first :- and on ; exactly as in
                                // Translate.
                                if (tmp.Contains(":-"))//包含‘：-’
                                {
                                    string head = tmp.Substring(0, tmp.IndexOf(":-"));
                                    string body = tmp.Substring(tmp.IndexOf(":-") + 2);
                                    List<string> atoms = new List<string>();
                                    if (body.Contains(';'))
                                    {
                                        string[] Vars = body.Split(';');
                                        foreach (var Var in Vars)
                                            atoms.Add(Var);
                                    }
                                    else if (body != "")
                                        atoms.Add(body);
                                    else
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " grounds cannot be empty.");
                                        Correct = false;
                                        break;
                                    }
                                    atoms.Add(head);
                                    // One variable map per clause, shared by the head and all body
                                    // atoms.
                                    ArgPredic = new Dictionary<string, string>();
                                    foreach (var atom in atoms)
                                    {
                                        if (!(atom.LastOrDefault() == ')'))//语法检核
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                            Correct = false;
                                            continue;
                                        }
                                        tmp = atom.Remove(atom.Length - 1);
                                        if (!tmp.Contains('('))//语法检核
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                            Correct = false;
                                            continue;
                                        }
                                        PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                        PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                        Arguments = new List<string>();

                                        if (PredicateContent.Contains(','))//是否分别定义
                                        {
                                            string[] Vars = PredicateContent.Split(',');
                                            foreach (var Var in Vars)
                                            {
                                                if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                                    Arguments.Add(Var);
                                                else
                                                {
                                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                                    Correct = false;
                                                }
                                            }
                                        }
                                        else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                            Arguments.Add(PredicateContent);
                                        else
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                            Correct = false;
                                            continue;
                                        }
                                        // Here ¬ is stripped from every atom, the head included,
                                        // so a negated head passes validation. Translate rejects a
                                        // head that carries ~.
                                        if (PredicateName.FirstOrDefault() == '¬')
                                            PredicateName = PredicateName.Remove(0, 1);
                                        if (!Predicates.ContainsKey(PredicateName))
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                            Correct = false;
                                            continue;
                                        }
                                        if (Predicates[PredicateName].Count != Arguments.Count)
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has exact" + Predicates[PredicateName].Count + " variable(s).");
                                            Correct = false;
                                            continue;
                                        }
                                        for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                        {
                                            if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                            {
                                                if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                                    ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                                else
                                                {
                                                    if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                                    {
                                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " domain " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                        Correct = false;
                                                    }
                                                }

                                            }
                                            else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                                Correct = false;
                                            }

                                        }
                                    }
                                    if (!Correct)
                                        break;
                                    // A ground rule yields one hidden neuron; negated body atoms
                                    // still get input weights of -1.
                                    if (ArgPredic.Count == 0)
                                    {
                                        for (int atomIndex = 0; atomIndex < atoms.Count; atomIndex++)
                                        {
                                            tmp = atoms.ElementAt(atomIndex).Remove(atoms.ElementAt(atomIndex).Length - 1);
                                            PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                            PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                            Arguments = new List<string>();
                                            if (PredicateContent.Contains(','))
                                            {
                                                string[] Vars = PredicateContent.Split(',');
                                                foreach (var Var in Vars)
                                                    Arguments.Add(Var);
                                            }
                                            else
                                                Arguments.Add(PredicateContent);
                                            bool Negation = false;
                                            if (PredicateName.ElementAt(0) == '¬')
                                            {
                                                PredicateName = PredicateName.Remove(0, 1);
                                                Negation = true;
                                            }
                                            int index = 0;
                                            int roof = 1;
                                            for (int j = 0; j < Arguments.Count; j++)
                                            {
                                                roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                            }
                                            if (atomIndex != atoms.Count - 1)
                                            {
                                                if (!Negation)
                                                    input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = 1 });
                                                else
                                                    input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = -1 });
                                            }
                                            else
                                            {
                                                // The head weight carries the head's sign: -1 for a
                                                // ¬ head, 1 otherwise.
                                                if (!Negation)
                                                    hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                                else
                                                    hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = -1 });
                                            }
                                        }
                                        clausesNum++;
                                    }
                                    else
                                    {
                                        // Grounding over the variable values uses the same
                                        // odometer as Translate, with the last variable changing
                                        // fastest.
                                        int[] counter = new int[ArgPredic.Count + 1];
                                        int size = 1;
                                        for (int domainIndex = 0; domainIndex < ArgPredic.Count; domainIndex++)
                                            size *= Domains[ArgPredic.ElementAt(domainIndex).Value].Count;
                                        for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                                        {
                                            Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                                            for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                                                tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                                            for (int atomIndex = 0; atomIndex < atoms.Count; atomIndex++)
                                            {
                                                tmp = atoms.ElementAt(atomIndex).Remove(atoms.ElementAt(atomIndex).Length - 1);
                                                PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                                PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                                Arguments = new List<string>();
                                                if (PredicateContent.Contains(','))
                                                {
                                                    string[] Vars = PredicateContent.Split(',');
                                                    foreach (var Var in Vars)
                                                        Arguments.Add(Var);
                                                }
                                                else
                                                    Arguments.Add(PredicateContent);
                                                bool Negation = false;
                                                if (PredicateName.ElementAt(0) == '¬')
                                                {
                                                    PredicateName = PredicateName.Remove(0, 1);
                                                    Negation = true;
                                                }
                                                int index = 0;
                                                int roof = 1;
                                                for (int j = 0; j < Arguments.Count; j++)
                                                {
                                                    roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                    if (Arguments.ElementAt(j).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(j), @"[A-Z]").Count > 0)
                                                        index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(tmpDic[Arguments.ElementAt(j)]));
                                                    else
                                                        index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                                }
                                                if (atomIndex != atoms.Count - 1)
                                                {
                                                    if (!Negation)
                                                        input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = 1 });
                                                    else
                                                        input_hidden_con.Add(new connection { prior = indexATom[PredicateName] + index, next = clausesNum, value = -1 });
                                                }
                                                else
                                                {
                                                    if (!Negation)
                                                        hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                                    else
                                                        hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = -1 });
                                                }
                                            }
                                            clausesNum++;
                                            counter[ArgPredic.Count]++;
                                            for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                                            {
                                                if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                                                {
                                                    counter[carryIndex] = 0;
                                                    counter[carryIndex - 1]++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else//不包含
                                {
                                    // Facts go through the same atom checks as in Translate,
                                    // except that ¬ is accepted rather than rejected.
                                    if (!(tmp.LastOrDefault() == ')'))//语法检核
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                        Correct = false;
                                        break;
                                    }
                                    tmp = tmp.Remove(tmp.Length - 1);
                                    if (!tmp.Contains('('))//语法检核
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                        Correct = false;
                                        break;
                                    }
                                    PredicateName = tmp.Substring(0, tmp.IndexOf('('));
                                    PredicateContent = tmp.Substring(tmp.IndexOf('(') + 1);
                                    Arguments = new List<string>();

                                    if (PredicateContent.Contains(','))//是否分别定义
                                    {
                                        string[] Vars = PredicateContent.Split(',');
                                        foreach (var Var in Vars)
                                        {
                                            if (System.Text.RegularExpressions.Regex.Matches(Var, @"^[0-9a-zA-Z]+$").Count > 0)
                                                Arguments.Add(Var);
                                            else
                                            {
                                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Variable Naming Error!");
                                                Correct = false;
                                            }
                                        }
                                    }
                                    else if (System.Text.RegularExpressions.Regex.Matches(PredicateContent, @"^[0-9a-zA-Z]+$").Count > 0)
                                        Arguments.Add(PredicateContent);
                                    else
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Atoms cannot be empty.");
                                        Correct = false;
                                        break;
                                    }
                                    // A fact may be negated here. The sign is remembered and
                                    // applied to the fact's hidden-to-output weights.
                                    bool Negation = false;
                                    if (PredicateName.FirstOrDefault() == '¬')
                                    {
                                        PredicateName = PredicateName.Remove(0, 1);
                                        Negation = true;
                                    }
                                    ArgPredic = new Dictionary<string, string>();
                                    if (!Predicates.ContainsKey(PredicateName))
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " doesn't exist.");
                                        Correct = false;
                                        break;
                                    }
                                    if (Predicates[PredicateName].Count != Arguments.Count)
                                    {
                                        errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Predicate " + PredicateName + " has " + Predicates[PredicateName].Count + " variable(s).");
                                        Correct = false;
                                        break;
                                    }
                                    for (int i = 0; i < Predicates[PredicateName].Count; i++)
                                    {
                                        if (Arguments.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(i), @"[A-Z]").Count > 0)//domainName
                                        {
                                            if (!ArgPredic.ContainsKey(Arguments.ElementAt(i)))
                                                ArgPredic.Add(Arguments.ElementAt(i), Predicates[PredicateName].ElementAt(i));
                                            else
                                            {
                                                if (ArgPredic[Arguments.ElementAt(i)] != Predicates[PredicateName].ElementAt(i))
                                                {
                                                    errors.Add("line " + (lineNum + 1) + ":" + lineContent + " domains " + Arguments.ElementAt(i) + " doesn't keep consistent  .");
                                                    Correct = false;
                                                }
                                            }

                                        }
                                        else if (Domains.ContainsKey(Predicates[PredicateName].ElementAt(i)) && !Domains[Predicates[PredicateName].ElementAt(i)].Contains(Arguments.ElementAt(i)))
                                        {
                                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Domain " + Predicates[PredicateName].ElementAt(i) + " doesn't contain " + Arguments.ElementAt(i) + " .");
                                            Correct = false;
                                        }

                                    }
                                    if (!Correct)
                                        break;
                                    // A ground fact yields one hidden neuron with a single signed
                                    // outgoing weight.
                                    if (ArgPredic.Count == 0)
                                    {
                                        int index = 0;
                                        int roof = 1;
                                        for (int j = 0; j < Arguments.Count; j++)
                                        {
                                            roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                            index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                        }
                                        if (!Negation)
                                            hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                        else
                                            hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = -1 });
                                        clausesNum++;
                                    }
                                    else
                                    {
                                        int[] counter = new int[ArgPredic.Count + 1];
                                        int size = 1;
                                        for (int domainIndex = 0; domainIndex < ArgPredic.Count; domainIndex++)
                                            size *= Domains[ArgPredic.ElementAt(domainIndex).Value].Count;
                                        for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                                        {
                                            Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                                            for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                                                tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                                            int index = 0;
                                            int roof = 1;
                                            for (int j = 0; j < Arguments.Count; j++)
                                            {
                                                roof = roof * Domains[Predicates[PredicateName].ElementAt(j)].Count;
                                                if (Arguments.ElementAt(j).Length == 1 && System.Text.RegularExpressions.Regex.Matches(Arguments.ElementAt(j), @"[A-Z]").Count > 0)
                                                    index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(tmpDic[Arguments.ElementAt(j)]));
                                                else
                                                    index = index + (indexInitial[PredicateName] / roof) * (Domains[Predicates[PredicateName].ElementAt(j)].IndexOf(Arguments.ElementAt(j)));
                                            }
                                            // Each grounded instance of a negated fact gets weight
                                            // -1 on its literal.
                                            if (!Negation)
                                                hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = 1 });
                                            else
                                                hidden_output_con.Add(new connection { prior = clausesNum, next = indexATom[PredicateName] + index, value = -1 });
                                            clausesNum++;
                                            counter[ArgPredic.Count]++;
                                            for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                                            {
                                                if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                                                {
                                                    counter[carryIndex] = 0;
                                                    counter[carryIndex - 1]++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            #endregion
                            // Reached by any statement line that appears before the first section
                            // header.
                            default:
                                errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                                Correct = false;
                                break;
                        }
                    }
                }
                else//不含字符，肯定为某段语句的声明:PredicateName
                {
                    // Section headers switch the current section exactly as in Translate.
                    switch (tmp)
                    {
                        case "Domains":
                            {
                                CurrentState = "Domains";
                                break;
                            }
                        case "Predicates":
                            {
                                CurrentState = "Predicates";
                                break;
                            }
                        case "Goals":
                            {
                                CurrentState = "Goals";
                                break;
                            }
                        case "Clauses":
                            {
                                CurrentState = "Clauses";
                                break;
                            }
                        case "":
                            break;
                        default:
                            errors.Add("line " + (lineNum + 1) + ":" + lineContent + " Sematic Error!");
                            Correct = false;
                            break;
                    }
                }
            }
            // As in Translate, matrices are built only when no line reported an error.
            if (!Correct)
            {
                return false;
            }
            else
            {

                // The shapes follow Translate: literals by hidden neurons, then hidden neurons by
                // literals.
                input_hidden_weights = new LinearAlgebraLibrary.RMatrix(literalsNum, clausesNum);
                for (int eleIndex = 0; eleIndex < input_hidden_con.Count; eleIndex++)
                {
                    input_hidden_weights[input_hidden_con.ElementAt(eleIndex).prior, input_hidden_con.ElementAt(eleIndex).next] = input_hidden_con.ElementAt(eleIndex).value;
                }
                hidden_output_weights = new LinearAlgebraLibrary.RMatrix(clausesNum, literalsNum);
                for (int eleIndex = 0; eleIndex < hidden_output_con.Count; eleIndex++)
                {
                    hidden_output_weights[hidden_output_con.ElementAt(eleIndex).prior, hidden_output_con.ElementAt(eleIndex).next] = hidden_output_con.ElementAt(eleIndex).value;
                }
                return true;
            }
        }

        /// <summary>
        /// Uses the same answering logic as showResults, except that a goal is negated when its
        /// name starts with ¬. With the thresholds 0.5 and -0.5 from AdvancedTPNNDeduction, a plain
        /// goal needs an output of at least 0.5 and a ¬ goal an output of at most -0.5.
        /// </summary>
        public void AdvancedshowResults(Dictionary<string, List<string>> Domains, Dictionary<string, List<string>> Predicates, List<string> goals, LinearAlgebraLibrary.RVector output, double upThreadhold, double downThreadhold)
        {
            // Rebuilds the literal offsets in the same enumeration order AdvancedTranslate used.
            Dictionary<string, int> indexInit = new Dictionary<string, int>();
            Dictionary<string, int> indexAtom = new Dictionary<string, int>();
            int indexTmp = 0;
            for (int i = 0; i < Predicates.Count; i++)
            {
                int da = 1;
                for (int j = 0; j < Predicates.ElementAt(i).Value.Count; j++)
                    da *= Domains[Predicates.ElementAt(i).Value.ElementAt(j)].Count;
                indexInit.Add(Predicates.ElementAt(i).Key, da);
                indexAtom.Add(Predicates.ElementAt(i).Key, indexTmp);
                indexTmp += da;
            }
            List<string> results = new List<string>();
            results.Add("Logic Program is successfully translated.");
            foreach (var goal in goals)
            {
                results.Add("goal: " + goal);
                // "?¬p(a)." becomes "¬p(a" once the last two characters and the ? are removed.
                string predName = goal.Remove(goal.Length - 2);
                predName = predName.Substring(1);
                string predSc = predName.Substring(0, predName.IndexOf("("));
                string predContent = predName.Substring(predName.IndexOf("(") + 1);
                List<string> predA = new List<string>();
                if (predContent.Contains(','))
                {
                    string[] args = predContent.Split(',');
                    foreach (var arg in args)
                        predA.Add(arg);
                }
                else
                    predA.Add(predContent);
                bool Negation = false;
                if (predSc.ElementAt(0) == '¬')
                {
                    predSc = predSc.Remove(0, 1);
                    Negation = true;
                }
                // Variables are recorded in order of first appearance, each with the domain at its
                // position.
                Dictionary<string, string> ArgPredic = new Dictionary<string, string>();
                for (int i = 0; i < Predicates[predSc].Count; i++)
                    if (predA.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(predA.ElementAt(i), @"[A-Z]").Count > 0)
                        if (!ArgPredic.ContainsKey(predA.ElementAt(i)))
                            ArgPredic.Add(predA.ElementAt(i), Predicates[predSc].ElementAt(i));

                // A goal without variables reads one output slot and prints True or No.
                if (ArgPredic.Count == 0)//Ground Query
                {
                    int index = 0;
                    int Mul = 1;
                    for (int k = 0; k < predA.Count; k++)
                    {
                        Mul = Mul * Domains[Predicates[predSc].ElementAt(k)].Count;
                        index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(k)].IndexOf(predA.ElementAt(k)));
                    }
                    if (!Negation)
                    {
                        if (output[(indexAtom[predSc] + index)] >= upThreadhold)
                            results.Add("True");
                        else
                            results.Add("No");
                    }
                    else
                    {
                        if (output[(indexAtom[predSc] + index)] <= downThreadhold)
                            results.Add("True");
                        else
                            results.Add("No");
                    }
                }
                else
                {
                    // A goal with variables is tried for every combination of values, last
                    // variable fastest, and the bindings that pass are printed.
                    int[] counter = new int[ArgPredic.Count + 1];
                    int size = 1;
                    for (int i = 0; i < ArgPredic.Count; i++)
                        size *= Domains[ArgPredic.ElementAt(i).Value].Count;
                    int fits = 0;
                    for (int sizeIndex = 0; sizeIndex < size; sizeIndex++)
                    {
                        Dictionary<string, string> tmpDic = new Dictionary<string, string>();
                        for (int dicIndex = 0; dicIndex < ArgPredic.Count; dicIndex++)
                            tmpDic.Add(ArgPredic.ElementAt(dicIndex).Key, Domains[ArgPredic.ElementAt(dicIndex).Value].ElementAt(counter[dicIndex + 1]));
                        int index = 0;
                        int Mul = 1;
                        for (int i = 0; i < predA.Count; i++)
                        {
                            Mul = Mul * Domains[Predicates[predSc].ElementAt(i)].Count;
                            if (predA.ElementAt(i).Length == 1 && System.Text.RegularExpressions.Regex.Matches(predA.ElementAt(i), @"[A-Z]").Count > 0)
                                index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(i)].IndexOf(tmpDic[predA.ElementAt(i)]));
                            else
                                index = index + (indexInit[predSc] / Mul) * (Domains[Predicates[predSc].ElementAt(i)].IndexOf(predA.ElementAt(i)));
                        }

                        if (!Negation)
                        {
                            if (output[(indexAtom[predSc] + index)] >= upThreadhold)
                            {
                                System.Text.StringBuilder res = new System.Text.StringBuilder();
                                for (int i = 0; i < ArgPredic.Count; i++)
                                {
                                    res.Append(ArgPredic.ElementAt(i).Key + "=" + tmpDic.ElementAt(i).Value + "  ");
                                }
                                results.Add(res.ToString());
                                fits++;
                            }
                        }
                        else
                        {
                            if (output[(indexAtom[predSc] + index)] <= downThreadhold)
                            {
                                System.Text.StringBuilder res = new System.Text.StringBuilder();
                                for (int i = 0; i < ArgPredic.Count; i++)
                                {
                                    res.Append(ArgPredic.ElementAt(i).Key + "=" + tmpDic.ElementAt(i).Value + "  ");
                                }
                                results.Add(res.ToString());
                                fits++;
                            }
                        }


                        counter[ArgPredic.Count]++;
                        for (int carryIndex = ArgPredic.Count; carryIndex > 0; carryIndex--)
                        {
                            if (!(counter[carryIndex] < Domains[ArgPredic.ElementAt(carryIndex - 1).Value].Count))
                            {
                                counter[carryIndex] = 0;
                                counter[carryIndex - 1]++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    // "No item fits" appears only when no combination met the threshold.
                    if (fits == 0)
                        results.Add("No item fits");
                }
            }
            Result window = new Result(results);
            window.Show();
        }
        #endregion
        #region "Form Main Code"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when there is one, then lets the Form base class
            // release the window and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 273);
            this.Name = "Editor";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// One weight waiting to be placed in a matrix. For input-to-hidden entries, prior is a
        /// literal index and next a hidden neuron; for hidden-to-output entries, prior is the
        /// hidden neuron and next the literal. value is 1 or -1.
        /// </summary>
        struct connection
        {
            public int prior;
            public int next;
            public int value;
        }
        #endregion
    }
}
